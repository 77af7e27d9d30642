/*
 * Shows one language choice as a flag image and reports its ISO code when clicked. A click passes
 * LanguageIso to SetLanguageCallback, and the code that owns the callback decides which buttons
 * then get the active or inactive sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;

// ======================================== //
// SyneVo Language Button (LanguageButton.cs)
// -------------------------------------------
// Language Change Selection Button
// ======================================== //
public class LanguageButton : MonoBehaviour, IPointerClickHandler {

	public Image ImageComponent;

	public string LanguageIso;
	bool isActive = false;

	/// <summary>
	/// Receives LanguageIso on each click; if no callback is set, the click does nothing.
	/// </summary>
	public System.Action<string> SetLanguageCallback;

	public void OnPointerClick (PointerEventData eventData)
	{
		CallSetLanguage ();
	}

	private void CallSetLanguage ()
	{
		if (SetLanguageCallback != null) {
			SetLanguageCallback (LanguageIso);
		}
	}

	public void SetInactiveSprite ()
	{

		// The code is upper-cased first, so "en" and "EN" both match; a code outside these six
		// cases leaves the current sprite as it is.
		switch (LanguageIso.ToUpper ()) {
		case "EN":
			ImageComponent.sprite = Overlord.SpriteData.EnglishSprite_InActive;
			break;
		case "TR":
			ImageComponent.sprite = Overlord.SpriteData.TurkishSprite_InActive;
			break;
		case "ES":
			ImageComponent.sprite = Overlord.SpriteData.SpanishSprite_InActive;
			break;
		case "DE":
			ImageComponent.sprite = Overlord.SpriteData.DeutchSprite_InActive;
			break;
		case "RU":
			ImageComponent.sprite = Overlord.SpriteData.RussianSprite_InActive;
			break;
		case "RO":
			ImageComponent.sprite = Overlord.SpriteData.RomanianSprite_InActive;
			break;
			
		}
		// The flag is set even when the code matched no case and the sprite did not change.
		isActive = false;
	}

	public void SetActiveSprite ()
	{
		switch (LanguageIso.ToUpper ()) {
		case "EN":
			ImageComponent.sprite = Overlord.SpriteData.EnglishSprite_Active;
			break;
		case "TR":
			ImageComponent.sprite = Overlord.SpriteData.TurkishSprite_Active;
			break;
		case "ES":
			ImageComponent.sprite = Overlord.SpriteData.SpanishSprite_Active;
			break;
		case "DE":
			ImageComponent.sprite = Overlord.SpriteData.DeutchSprite_Active;
			break;
		case "RU":
			ImageComponent.sprite = Overlord.SpriteData.RussianSprite_Active;
			break;
		case "RO":
			ImageComponent.sprite = Overlord.SpriteData.RomanianSprite_Active;
			break;	
		}
		isActive = true;
	}

}
