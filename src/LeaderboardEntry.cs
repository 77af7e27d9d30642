/*
 * Shows one leaderboard row: rank, name, rating, avatar and country flag, all filled from a
 * CLeaderS record assigned to Data. The property setters update their labels straight away, and
 * the two images come from Overlord's asset dictionary, loaded through AssetLoader when they are
 * missing. The entry whose uid matches a signed-in, non-guest local user gets its background
 * highlight switched on.
 */
using UnityEngine;
using UnityEngine.UI;
using com.renredex.goxlib.model.rummyboard;

using TMPro;

// ======================================== //
// SyneVo Leaderboard Entry (LeaderboardEntry.cs)
// -------------------------------------------
// Each Entry in the Leaderboard
// (Obj) Avatar Sprite
// (Int) Spot
// (Str) Username
// (Str) Rating in Dollars
// ======================================== //
public class LeaderboardEntry : MonoBehaviour {

	public TextMeshProUGUI SpotDisplay;
	public TextMeshProUGUI UserNameDisplay;
	public TextMeshProUGUI RatingDisplay;
	public Image AvatarImage;
	public Image CountryImage;

	CLeaderS _data;

	private int _spot;
	private string _uid;
	private string _avatarUrl;
	private string _countryUrl;
	private string _userName;
	private long _rating;

	private RectTransform _rectTransform;
	private LayoutElement _layoutElement;

	private string cacheKey;

	public Image BackgroundImage;

	private string _countryCode;

	public CLeaderS Data {
		get {
			return _data;
		}

		set {
			_data = value;
			// The record's spot counts from zero, so a spot of 0 is shown as "1.".
			Spot = _data.spot+1;
			// UID must be set before AvatarURL, because the avatar cache key is built from UID.
			UID = _data.uid;
			// An empty name gets a random label from Guest0 to Guest9998, so it can change each
			// time Data is set.
			UserName = string.IsNullOrEmpty(_data.name)? "Guest"+Random.Range(0,9999) : _data.name;
			AvatarURL =  _data.avatar;
			// CountryCode must be set before CountryUrl, whose setter looks up the flag sprite by
			// CountryCode.
			CountryCode = _data.country.ToLower ();
			CountryUrl = _data.country.ToLower ();
			Rating = _data.rating;

		}
	}

	public string CountryCode {
		get {
			return _countryCode;
		}

		set {
			_countryCode = value;
		}
	}



	public long Rating {
		get {
			return _rating;
		}

		set {
			_rating = value;
			RatingDisplay.text = DataValues.DOLLAR_SYMBOL+Util.NumeralSubstitution(_rating,2);
		}
	}

	public string UserName {
		get {
			return _userName;
		}

		set {
			if (_userName != value) {
				_userName = value;
				UserNameDisplay.text = _userName;
			}
		}
	}

	public string AvatarURL {
		get {
			return _avatarUrl;
		}

		set {
			// An unchanged URL skips the reload, so the cache key and the sprite keep their
			// earlier values.
			if (_avatarUrl != value) {
				_avatarUrl = value;
				cacheKey = DataValues.PROFILE_KEY + UID;
				GetSpriteFromURL ();
			}
		}
	}

	void SetImageSprite ()
	{
		// Unity's overloaded bool test is false once this component is destroyed, so a loader
		// callback that runs after that leaves the images alone.
		if (this) {
			Sprite newSprite = null;
			if (Overlord.AssetDictionary.TryGetValue (cacheKey, out newSprite)) {
				AvatarImage.sprite = newSprite;
			}
		}
	}

	private void GetSpriteFromURL(){
		AssetLoader.RequestLocalFile (AvatarURL, cacheKey, OnAvatarError, SetImageSprite);
	}

	void OnAvatarError ()
	{
		if (this) {
			Util.Log ("OnAvatarError...\n" + name);
			AvatarImage.sprite = Overlord.SpriteData.Popups_DefaultUserAvatarSprite;
		}
	}

	public string UID {
		get {
			return _uid;
		}

		set {
			_uid = value;
			if (LocalUserData.IsNotNull) {
				// The uid is compared as text, using the string form of the local profile's
				// numeric uid.
				if (LocalUserData.IsGuest == false && _uid == LocalUserData.UserPublicProfile.uid.ToString ()) {
					BackgroundImage.gameObject.SetActive (true);
				} else {
					BackgroundImage.gameObject.SetActive (false);
				}
			} else {
				BackgroundImage.gameObject.SetActive (false);
			}
		}
	}

	public int Spot {
		get {
			return _spot;
		}

		set {
			_spot = value;
			SpotDisplay.text = _spot+".";
		}
	}

	public RectTransform RectTransform {
		get { 
			if (_rectTransform == null) {
				_rectTransform = GetComponent<RectTransform> ();
			}
			return _rectTransform;
		}
		set {
			_rectTransform = value;
		}
	}

	public string CountryUrl {
		get {
			return _countryUrl;
		}

		set {
			// The stored value is the full flag URL built around the code passed in, so reading
			// this property does not return the plain country code.
			_countryUrl = DataValues.COUNTRY_URL+value+DataValues.PNG_EXT;
			SetCountrySprite();
		}
	}

	private void SetCountrySprite ()
	{
		if (this) {
			Sprite newSprite = null;
			if (Overlord.AssetDictionary.TryGetValue (DataValues.COUNTRY_KEY+CountryCode, out newSprite)) {
				CountryImage.sprite = newSprite;
			} else {
				// This method is its own success callback, so after loading it runs again and
				// finds the sprite in the dictionary under the same key.
				AssetLoader.RequestLocalFile(_countryUrl, DataValues.COUNTRY_KEY+CountryCode, OnCountryError, SetCountrySprite);
			}
		}
	}

	void OnCountryError ()
	{
		if (this) {
			CountryImage.sprite = Overlord.SpriteData.Popups_DefaultCountrySprite;
		}
	}

	public LayoutElement LayoutElement {
		get { 
			if (_layoutElement == null) {
				_layoutElement = gameObject.GetComponent<LayoutElement> ();
			}
			return _layoutElement;
		}

		set {
			_layoutElement = value;
		}
	}

	private void Awake(){
		LayoutElement = gameObject.GetComponent<LayoutElement> ();
	}

	// Update is called once per frame
	private void Update () {
	
	}
}
