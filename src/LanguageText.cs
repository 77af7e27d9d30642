/*
 * Fills a TextMeshPro label with the entry for TextTag from the current language dictionary, and
 * fills it again on each language-change event. Only labels that have a tag when Start runs
 * subscribe to the event.
 */
using UnityEngine;

using TMPro;

// ======================================== //
// SyneVo Language Text (LanguageText.cs)
// -------------------------------------------
// LanguageText - asset for changing text
// is dependent on TMPro &
// Overlord.CurrentLanguageDictionary
// ======================================== //
public class LanguageText : MonoBehaviour {

	private TextMeshProUGUI _textDisplay;

	public string _textTag = string.Empty;

	public string TextTag {
		get {
			return _textTag;
		}
		set {
			_textTag = value;
			// Setting the tag refreshes the text at once, but it does not subscribe to language
			// changes if Start skipped that step.
			UpdateText ();
		}
	}

	public TextMeshProUGUI TextDisplay {
		get { 
			if (_textDisplay == null) {
				_textDisplay = GetComponent<TextMeshProUGUI> ();
			}
			return _textDisplay;
		}
		set {
			_textDisplay = value;
		}
	}

	private void Awake(){
		_textDisplay = GetComponent<TextMeshProUGUI>();
	}

	// Use this for initialization
	private void Start () {
		if (!string.IsNullOrEmpty (TextTag)) {
			EventManager.AddEventListener(EventManager.CHANGE_LANGUAGE, OnLanguageChange);
			UpdateText ();
		}
	}

	private void UpdateText(){
		string tempS = string.Empty;
		// A missing tag leaves the existing text unchanged rather than clearing it.
		if (Overlord.CurrentLanguageDictionary.TryGetValue (TextTag, out tempS)) {
			TextDisplay.text = tempS;
		}

	}

	private void OnLanguageChange(object arg0){
		UpdateText ();
	}
}
