/*
 * Fills the Dropdown on the same object with the localization languages each time the component is
 * enabled, and sets LocalizationManager.CurrentLanguage when the user picks an entry. OnEnable
 * builds the options and preselects the current language, while OnValueChanged maps the chosen
 * index back to that option's text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/SetLanguage Dropdown")]
	public class SetLanguageDropdown : MonoBehaviour
	{
		#region Unity Functions

		void OnEnable()
		{
			var dropdown = GetComponent<Dropdown>();
			if (dropdown == null)
			{
				return;
			}
			// Captured before the options are rebuilt, so the selection can be restored to the
			// language in use.
			string currentLanguage = LocalizationManager.CurrentLanguage;
			// Sources are loaded on demand so that GetAllLanguages has entries to list when none
			// have been registered yet.
			if (LocalizationManager.Sources.Count == 0)
			{
				LocalizationManager.UpdateSources();
			}
			var languages = LocalizationManager.GetAllLanguages(true);
			dropdown.ClearOptions();
			dropdown.AddOptions(languages);
			dropdown.value = languages.IndexOf(currentLanguage);
			// Removing before adding keeps a single subscription when the component is disabled
			// and enabled again; without it each OnEnable would add one more listener.
			dropdown.onValueChanged.RemoveListener(OnValueChanged);
			dropdown.onValueChanged.AddListener(OnValueChanged);
		}

		void OnValueChanged(int index)
		{
			var dropdown = GetComponent<Dropdown>();
			// A negative index is forced to the first option before its text is used as the
			// language name.
			if (index < 0)
			{
				index = 0;
				dropdown.value = index;
			}
			LocalizationManager.CurrentLanguage = dropdown.options[index].text;
		}

		#endregion
	}
}
