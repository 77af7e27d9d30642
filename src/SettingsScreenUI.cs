/*
 * Wires the settings controls for logout, language, sound, music and vibration, and mirrors their
 * state into Overlord flags. Start restores the sliders from PlayerPrefs, with sound and vibration
 * defaulting to on and music to off, and highlights the saved language button. Entering the
 * viewport refreshes that highlight and shows FacebookLoginButton only for guest users. Each
 * slider handler treats a value of 1 or more as on and anything lower as off, then plays a tap
 * sound. A language can be picked by button code or by dropdown option text, and both are mapped
 * to one of six codes before SetLanguage is called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettingsScreenUI : ScreenUI
{
	public Button LogoutButton;

	public Button FacebookLoginButton;

	public Dropdown LanguageDropDown;

	public Slider SoundSlider;

	public Slider MusicSlider;

	public Slider VibrationsSlider;

	public LanguageButton[] LanguageButtons;

	protected override void Awake()
	{
		base.Awake();
		LogoutButton.onClick.AddListener(OnLogout);
		for (int i = 0; i < LanguageButtons.Length; i++)
		{
			// Each LanguageButton calls LanguageSelect with its own code string.
			LanguageButtons[i].SetLanguageCallback += LanguageSelect;
		}
		SoundSlider.onValueChanged.AddListener(OnSoundSliderValueChanged);
		MusicSlider.onValueChanged.AddListener(OnMusicSliderValueChanged);
		VibrationsSlider.onValueChanged.AddListener(OnVibrationsSliderValueChanged);
		// The Facebook button's click handling comes from a ButtonScript added at runtime, not
		// from an onClick listener set here.
		FacebookLoginButton.gameObject.AddComponent<ButtonScript>().ButtonType = ButtonScript.ButtonCallbacks.FACEBOOK_CONNECT;
		LanguageDropDown.onValueChanged.AddListener(OnLanguageValueChanged);
	}

	/// <summary>
	/// The input is matched case-insensitively; an unrecognized code leaves languageCode empty, so
	/// SetLanguage is skipped while the buttons are still refreshed against the empty code.
	/// </summary>
	public void LanguageSelect(string languageString)
	{
		string languageCode = string.Empty;
		switch (languageString.ToUpper())
		{
		case "EN":
			languageCode = "EN";
			break;
		case "TR":
			languageCode = "TR";
			break;
		case "ES":
			languageCode = "ES";
			break;
		case "RO":
			languageCode = "RO";
			break;
		case "RU":
			languageCode = "RU";
			break;
		case "DE":
			languageCode = "DE";
			break;
		}
		if (!string.IsNullOrEmpty(languageCode))
		{
			Overlord.Instance.SetLanguage(languageCode);
		}
		SetActiveButton(languageCode);
	}

	/// <summary>
	/// Compares each button's upper-cased LanguageIso with languageIso exactly as given, so the
	/// argument must already be upper case; for example, "tr" highlights no button.
	/// </summary>
	private void SetActiveButton(string languageIso)
	{
		Util.Log("SetActiveButton... " + languageIso);
		for (int i = 0; i < LanguageButtons.Length; i++)
		{
			if (LanguageButtons[i].LanguageIso.ToUpper() == languageIso)
			{
				LanguageButtons[i].SetActiveSprite();
			}
			else
			{
				LanguageButtons[i].SetInactiveSprite();
			}
		}
	}

	protected override void SoundSetup()
	{
		base.SoundSetup();
		AnimateIn_SoundKey = Overlord.AudioData.SettingsScreen_AnimateIn_SoundKey;
		AnimateOut_SoundKey = Overlord.AudioData.SettingsScreen_AnimateOut_SoundKey;
	}

	private void Start()
	{
		GetSavedLanguagePref();
		GetSavedSoundsPref();
		GetSavedVibrationsPref();
	}

	private void OnFacebookLogin()
	{
		LocalEventDispatcher.DispatchEvent_UserLogoutFacebook();
	}

	private void GetSavedSoundsPref()
	{
		if (PlayerPrefs.HasKey(DataValues.SOUNDS_PPREF_KEY))
		{
			SoundSlider.value = PlayerPrefs.GetFloat(DataValues.SOUNDS_PPREF_KEY);
			// The flag is on only for a stored value of 1 or more, so slider values between 0 and
			// 1 read as off.
			Overlord.SoundsToggle = PlayerPrefs.GetFloat(DataValues.SOUNDS_PPREF_KEY) >= 1f;
		}
		else
		{
			SoundSlider.value = 1f;
			Overlord.SoundsToggle = true;
		}
		if (PlayerPrefs.HasKey(DataValues.MUSIC_PPREF_KEY))
		{
			MusicSlider.value = PlayerPrefs.GetFloat(DataValues.MUSIC_PPREF_KEY);
			Overlord.MusicToggle = PlayerPrefs.GetFloat(DataValues.MUSIC_PPREF_KEY) >= 1f;
		}
		else
		{
			// With no saved music preference, music starts off.
			MusicSlider.value = 0f;
			Overlord.MusicToggle = false;
		}
	}

	private void GetSavedVibrationsPref()
	{
		if (PlayerPrefs.HasKey(DataValues.VIBRATIONS_PPREF_KEY))
		{
			// Vibration is read as an int, while sound and music are read as floats.
			VibrationsSlider.value = PlayerPrefs.GetInt(DataValues.VIBRATIONS_PPREF_KEY);
			Overlord.VibrationsToggle = PlayerPrefs.GetInt(DataValues.VIBRATIONS_PPREF_KEY) >= 1;
		}
		else
		{
			VibrationsSlider.value = 1f;
			Overlord.VibrationsToggle = true;
		}
	}

	/// <summary>
	/// The ISO code comes from Overlord and is compared against each button's code.
	/// </summary>
	private void GetSavedLanguagePref()
	{
		SetActiveButton(Overlord.GetSavedLanguagePrefISO());
	}

	/// <summary>
	/// Editor context-menu entry; it resets the dropdown to its first option, which fires
	/// OnLanguageValueChanged when the value actually changes.
	/// </summary>
	[ContextMenu("SetLanguagePref")]
	public void SetLanguagePref()
	{
		LanguageDropDown.value = 0;
	}

	private void OnMusicSliderValueChanged(float arg0)
	{
		if (arg0 >= 1f)
		{
			Overlord.MusicToggle = true;
			// Turning music on restarts the loop sound; turning it off only clears the flag here.
			LocalEventDispatcher.DispatchEvent_PlayLoopSound(null);
		}
		else
		{
			Overlord.MusicToggle = false;
		}
		LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.Tap_SoundKey);
	}

	private void OnSoundSliderValueChanged(float arg0)
	{
		if (arg0 >= 1f)
		{
			Overlord.SoundsToggle = true;
		}
		else
		{
			Overlord.SoundsToggle = false;
		}
		LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.Tap_SoundKey);
	}

	private void OnVibrationsSliderValueChanged(float arg0)
	{
		if (arg0 >= 1f)
		{
			Overlord.VibrationsToggle = true;
		}
		else
		{
			Overlord.VibrationsToggle = false;
		}
		LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.Tap_SoundKey);
	}

	private void OnLanguageValueChanged(int arg0)
	{
		string languageCode = string.Empty;
		// The mapping uses the option's displayed text, not its index, so an option whose text
		// matches none of these cases leaves the language unchanged.
		switch (LanguageDropDown.options[LanguageDropDown.value].text)
		{
		case "English":
			languageCode = "EN";
			break;
		case "Türk":
			languageCode = "TR";
			break;
		case "Español":
			languageCode = "ES";
			break;
		case "Română":
			languageCode = "RO";
			break;
		case "Russian":
			languageCode = "RU";
			break;
		case "German":
			languageCode = "DE";
			break;
		}
		if (!string.IsNullOrEmpty(languageCode))
		{
			Overlord.Instance.SetLanguage(languageCode);
		}
		// The caption is rewritten with the selected option's text after every change.
		LanguageDropDown.captionText.text = LanguageDropDown.options[LanguageDropDown.value].text;
	}

	private void OnLogout()
	{
		LocalEventDispatcher.DispatchEvent_UserLogout(Overlord.LogoutType.ON_DEMAND);
	}

	public override void EnterViewport(Action completeAction = null)
	{
		base.EnterViewport(completeAction);
		GetSavedLanguagePref();
		// When there is no local user data, the button's visibility is left as it was.
		if (LocalUserData.IsNotNull)
		{
			if (LocalUserData.IsGuest)
			{
				FacebookLoginButton.gameObject.SetActive(true);
			}
			else
			{
				FacebookLoginButton.gameObject.SetActive(false);
			}
		}
	}
}
