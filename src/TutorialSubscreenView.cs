/*
 * Shows one tutorial page whose content is driven entirely by setting TutorialType: a localized
 * title term, a sprite, and a text prefab instantiated under TextsContainer. The sprite is looked
 * up in Overlord.AssetDictionary under cacheKey, which is built from TutorialConfig.CACHE_PREFIX
 * and the type name. On a cache miss, the file is requested through AssetLoader from
 * TUTORIALS_URL, and a completed request checks the cache again. Unity's destroyed-object bool
 * check guards the request and the completion callback.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TutorialSubscreenView : SectionUI
{
	public Image SubscreenImage;

	public RectTransform TextsContainer;

	public TextMeshProUGUI SubscreenTitleDisplay;

	private Localize _subscreenTitleLocalize;

	private RectTransform _container;

	private string cacheKey;

	public Button NextSlideButton;

	public Button PreviousSlideButton;

	/// <summary>
	/// Assigning this field directly loads nothing; only the TutorialType setter triggers content
	/// loading.
	/// </summary>
	private TutorialScreenUI.Tutorials _tutorialType = TutorialScreenUI.Tutorials.Exchanges;

	public TutorialTextIstructions TutorialTexts { get; private set; }

	public TutorialScreenUI.Tutorials TutorialType
	{
		get
		{
			return _tutorialType;
		}
		// The order matters: cacheKey must be set before GetCachedSprite reads it. Every
		// assignment instantiates another text prefab, so setting the type twice adds two prefabs.
		set
		{
			_tutorialType = value;
			SetTitle();
			// For example, type Melds gives CACHE_PREFIX followed by "Melds".
			cacheKey = TutorialConfig.CACHE_PREFIX + TutorialType;
			GetCachedSprite();
			SetTextsPrefab();
		}
	}

	private void SetTextsPrefab()
	{
		switch (TutorialType)
		{
		case TutorialScreenUI.Tutorials.Welcome:
			CallInstantiate(Overlord.PrefabData.TutorialText_Welcome);
			break;
		case TutorialScreenUI.Tutorials.Combinations:
			CallInstantiate(Overlord.PrefabData.TutorialText_Combinations);
			break;
		case TutorialScreenUI.Tutorials.Melds:
			CallInstantiate(Overlord.PrefabData.TutorialText_Melds);
			break;
		case TutorialScreenUI.Tutorials.Breaks:
			CallInstantiate(Overlord.PrefabData.TutorialText_Breaks);
			break;
		case TutorialScreenUI.Tutorials.Exchanges:
			CallInstantiate(Overlord.PrefabData.TutorialText_Exchanges);
			break;
		case TutorialScreenUI.Tutorials.Points:
			CallInstantiate(Overlord.PrefabData.TutorialText_Points);
			break;
		case TutorialScreenUI.Tutorials.Steals:
			CallInstantiate(Overlord.PrefabData.TutorialText_Steals);
			break;
		case TutorialScreenUI.Tutorials.Closing:
			CallInstantiate(Overlord.PrefabData.TutorialText_Closing);
			break;
		// Throws for any value outside the eight enum members, such as a cast int.
		default:
			throw new ArgumentOutOfRangeException();
		}
	}

	private void CallInstantiate(GameObject prefab)
	{
		GameObject texts = SRInstantiate.Instantiate(prefab);
		texts.transform.SetParent(TextsContainer);
		texts.transform.localScale = Vector3.one;
		texts.name = prefab.name;
	}

	public Localize SubscreenTitleLocalize
	{
		get
		{
			if (_subscreenTitleLocalize == null)
			{
				_subscreenTitleLocalize = SubscreenTitleDisplay.GetComponent<Localize>();
			}
			return _subscreenTitleLocalize;
		}
		set
		{
			_subscreenTitleLocalize = value;
		}
	}

	protected override void Awake()
	{
		_container = GetComponent<RectTransform>();
	}

	private void GetSubscreenImage()
	{
		// The check is false once the Unity object is destroyed, so no request is issued for a
		// destroyed view.
		if (this)
		{
			// Gives a priority from 1 to 998, because Range's int upper bound is exclusive.
			int priority = UnityEngine.Random.Range(1, 999);
			Util.Log("GetSubscreenImage for type " + TutorialType);
			AssetLoader.RequestExternalFile(priority, DataValues.TUTORIALS_URL + cacheKey + TutorialConfig.EXTENSION, cacheKey, OnRequestError, OnRequestComplete, false);
		}
	}

	private void OnRequestComplete()
	{
		// The callback can arrive after the view has been destroyed, hence this second check.
		if (this)
		{
			Util.Log("OnRequestComplete...");
			GetCachedSprite();
		}
	}

	private void OnRequestError()
	{
		Util.Log("OnRequestError...");
	}

	private void GetCachedSprite()
	{
		Util.Log("GetCachedSprite... " + cacheKey);
		Sprite value = null;
		// On a miss, starts a request whose completion calls back into this method.
		if (Overlord.AssetDictionary.TryGetValue(cacheKey, out value))
		{
			Util.Log("Found sprite");
			SubscreenImage.sprite = value;
		}
		else
		{
			GetSubscreenImage();
		}
	}

	/// <summary>
	/// There is no default branch, so an unmatched value keeps the current title term.
	/// </summary>
	private void SetTitle()
	{
		switch (TutorialType)
		{
		case TutorialScreenUI.Tutorials.Welcome:
			SubscreenTitleLocalize.SetTerm(TutorialConfig.WELCOME_SUBSCREEN_TITLE);
			break;
		case TutorialScreenUI.Tutorials.Combinations:
			SubscreenTitleLocalize.SetTerm(TutorialConfig.COMBINATIONS_SUBSCREEN_TITLE);
			break;
		case TutorialScreenUI.Tutorials.Melds:
			SubscreenTitleLocalize.SetTerm(TutorialConfig.MELDS_SUBSCREEN_TITLE);
			break;
		case TutorialScreenUI.Tutorials.Breaks:
			SubscreenTitleLocalize.SetTerm(TutorialConfig.BREAKS_SUBSCREEN_TITLE);
			break;
		case TutorialScreenUI.Tutorials.Exchanges:
			SubscreenTitleLocalize.SetTerm(TutorialConfig.EXCHANGES_SUBSCREEN_TITLE);
			break;
		case TutorialScreenUI.Tutorials.Points:
			SubscreenTitleLocalize.SetTerm(TutorialConfig.POINTS_SUBSCREEN_TITLE);
			break;
		case TutorialScreenUI.Tutorials.Steals:
			SubscreenTitleLocalize.SetTerm(TutorialConfig.STEALS_SUBSCREEN_TITLE);
			break;
		case TutorialScreenUI.Tutorials.Closing:
			SubscreenTitleLocalize.SetTerm(TutorialConfig.CLOSING_SUBSCREEN_TITLE);
			break;
		}
	}

	/// <summary>
	/// Toggles only the image and the texts; the title and the buttons stay as they are.
	/// </summary>
	public void HideGraphics()
	{
		Util.HideObject(SubscreenImage.gameObject);
		Util.HideObject(TextsContainer.gameObject);
	}

	public void ShowGraphics()
	{
		Util.ShowObject(SubscreenImage.gameObject);
		Util.ShowObject(TextsContainer.gameObject);
	}
}
