/*
 * Routes a main-menu button click to one game action chosen by the ButtonType set in the
 * Inspector. A pointer click calls CallClick, which invokes ButtonDelegate; Start adds CallAction
 * as a listener, so every click runs CallAction plus any other listeners added to the delegate.
 * Awake does setup that depends on the type; only REPORT_USER subscribes to profile updates there.
 * Awake, Start and OnPointerClick are virtual, so a subclass that overrides Start must call the
 * base version or clicks never reach CallAction.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;

// ======================================== //
// SyneVo Main Menu Button (ButtonScript.cs)
// -------------------------------------------
// Main Menu Button Callbacks for (Buttons)
// ======================================== //

public class ButtonScript : MonoBehaviour, IPointerClickHandler {

	public enum ButtonCallbacks {
		PROFILE,
		CREDIT_SYNEVO,
		CREDIT_CHIPS,
		LEADERBOARDS,
		SETTINGS,
		ROOMS,
		CREDIT_OFFER,
		FACEBOOK_CONNECT,
		ITEMS,
		QUICK_PLAY,
		REPORT_USER,
		OFFER_WALL,
		REWARD_VIDEO,
		TUTORIAL,
		FB_INVITE_FRIENDS
	}

	/// <summary>
	/// Chosen per instance in the Inspector; Awake reads it for setup and CallAction reads it on
	/// each click.
	/// </summary>
	public ButtonCallbacks ButtonType;

	private RectTransform _rectTransform;

	[HideInInspector]
	public UnityEvent ButtonDelegate = new UnityEvent ();
	
	/// <summary>
	/// Looks up the component on first read and caches it; a value assigned through the setter
	/// replaces the cached lookup.
	/// </summary>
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

	// Use this for initialization
	public virtual void Awake () {
		// Only REPORT_USER does any setup here; every other case, and the default, leaves the
		// button as it is.
		switch (ButtonType) {
		case ButtonCallbacks.PROFILE:			
			break;
		case ButtonCallbacks.CREDIT_SYNEVO:			
			break;
		case ButtonCallbacks.CREDIT_CHIPS:			
			break;
		case ButtonCallbacks.LEADERBOARDS:			
			break;
		case ButtonCallbacks.SETTINGS:			
			break;
		case ButtonCallbacks.ROOMS:			
			break;
		case ButtonCallbacks.CREDIT_OFFER:
			break;
		case ButtonCallbacks.FACEBOOK_CONNECT:
			break;
		case ButtonCallbacks.ITEMS:
			break;
		case ButtonCallbacks.QUICK_PLAY:
			break;
		case ButtonCallbacks.REPORT_USER:
			EventManager.AddEventListener (EventManager.PROFILE_UPDATE, OnProfileUpdate);
			break;
		case ButtonCallbacks.OFFER_WALL:
			break;
		case ButtonCallbacks.TUTORIAL:
			break;
		case ButtonCallbacks.FB_INVITE_FRIENDS:
			break;
		case ButtonCallbacks.REWARD_VIDEO:
			break;
		default:			
			break;
		}
	}

	void OnProfileUpdate (object arg0)
	{
		// Keeps the report button visible only while a public profile exists with a uid above
		// zero; a null profile or a uid of 0 hides the whole GameObject.
		gameObject.SetActive (LocalUserData.UserPublicProfile != null && LocalUserData.UserPublicProfile.uid > 0);
	}

	// Use this for initialization
	public virtual void Start () {
		// Clicks before Start has run invoke an empty delegate, so they do nothing.
		ButtonDelegate.AddListener(CallAction);
	}

	void CallAction ()
	{
		Log ("CallAction " + ButtonType.ToString());
		switch (ButtonType) {
		case ButtonCallbacks.REPORT_USER:
			// Only the report action checks that its GUI singleton exists first; the other cases
			// use MainMenuGUI.Instance or Overlord.Instance directly.
			if(GameGUI.Instance)
			GameGUI.Instance.ReportUser ();			
			break;
		case ButtonCallbacks.PROFILE:
			MainMenuGUI.Instance.LobbyScreen.ChangeLobbyStateToProfileStats ();
			break;
		case ButtonCallbacks.CREDIT_SYNEVO:
			MainMenuGUI.Instance.LobbyScreen.ChangeLobbyStateToBuySYNEVO ();
			break;
		case ButtonCallbacks.CREDIT_CHIPS:
			MainMenuGUI.Instance.LobbyScreen.ChangeLobbyStateToBuyChips ();
			break;
		case ButtonCallbacks.LEADERBOARDS:
			MainMenuGUI.Instance.LobbyScreen.ChangeLobbyStateToLeaderboards ();
			break;
		case ButtonCallbacks.SETTINGS:
			MainMenuGUI.Instance.LobbyScreen.ChangeLobbyStateToSettings ();
			break;
		case ButtonCallbacks.ROOMS:
			MainMenuGUI.Instance.LobbyScreen.ChangeLobbyStateToRooms ();
			break;
		case ButtonCallbacks.CREDIT_OFFER:
			MainMenuGUI.Instance.LobbyScreen.OffersManager.PurchaseProduct ();
			break;
		case ButtonCallbacks.FACEBOOK_CONNECT:
			LocalEventDispatcher.DispatchEvent_UserLogoutFacebook ();
			break;
		case ButtonCallbacks.ITEMS:
			MainMenuGUI.Instance.LobbyScreen.ChangeLobbyStateToBuyItem ();
			break;
		case ButtonCallbacks.QUICK_PLAY:
			MainMenuGUI.Instance.QuickJoinRoom ();
			break;
		// OFFER_WALL is matched but has no action, so its click only writes the log line.
		case ButtonCallbacks.OFFER_WALL:
			break;
		case ButtonCallbacks.TUTORIAL:
			LocalEventDispatcher.DispatchEvent_Tutorial ();
			break;
		case ButtonCallbacks.REWARD_VIDEO:
			Overlord.Instance.ShowRewardedVideo(false, false, false);
			break;
		case ButtonCallbacks.FB_INVITE_FRIENDS:
			Overlord.Instance.Facebook_InviteFriends();
			break;
		default:
			break;
		}
	}

	void Log (string s)
	{
		Util.Log (name + " " + s);
	}

	void OnShowHideFBBtns (object arg0)
	{
		bool b = (bool)arg0;
		if (b) {
			Util.Log (gameObject.name + " Hide!");
			Util.HideObject (gameObject);
		} else {
			Util.Log (gameObject.name + " Show!");
			Util.ShowObject (gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
	}

	public void CallClick ()
	{
		// ButtonDelegate is created in its field initializer, but it is public and can be replaced
		// with null, so the check stays.
		if (ButtonDelegate != null) {
			ButtonDelegate.Invoke ();
		}
	}

	public virtual void OnPointerClick (PointerEventData eventData)
	{
		CallClick ();
	}

}
