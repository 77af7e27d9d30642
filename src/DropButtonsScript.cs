/*
 * Slides a column of menu buttons in and out from a toggle button and fades a background panel at
 * the same time. Each click plays a tap sound and flips Expanded, which runs Expand or Retract.
 * Both set _lock, and while it is set any new value for Expanded is ignored, so a click in the
 * middle of an animation changes nothing. Start retracts the menu straight away and places it
 * vertically by whether the user is a guest.
 */
using UnityEngine;

using DG.Tweening;
using RektTransform;
using UnityEngine.UI;

// ======================================== //
// SyneVo Main Menu Buttons (DropButtonsScript.cs)
// -------------------------------------------
// Main Menu Buttons Drop-Down Expanding Menu
// (Contains: SYNEVO Credits and ChipsCredits
// Leaderboards, Settings and Rooms Buttons.)
// ======================================== //

public class DropButtonsScript : MonoBehaviour {
	
	public Button DropButtonsBtn;
	private RectTransform _dropBtnRectTransform;
	public Image DropBtnArrowImage;

	/// <summary>
	/// The order of this array sets the order of the slide-in: the button at index i starts 0.1
	/// seconds later than the one before it.
	/// </summary>
	public RectTransform[] Buttons;

	public RectTransform Content;
	public RectTransform ContentBackground;
	private Image _contentImageComponent;
	[Space(10)]
	public float BackgroundFadeCeiling = 0.5f;
	public float BackgroundFadeFloor;

	private bool _expanded, _lock;

	public Button ChatButton;
	
	public bool Expanded {
		get { return _expanded; }
		set { 
			// A blocked set returns before _expanded is written, so the state still matches the
			// last animation that actually ran.
			if (_lock)
				return;
			_expanded = value;
			if (_expanded) {
				Expand ();
			} else {
				Retract ();
			}
		}
	}

	private void Retract ()
	{
		_lock = true;
		ContentImageComponent.DOColor (new Color(ContentImageComponent.color.r, ContentImageComponent.color.g, ContentImageComponent.color.b, BackgroundFadeFloor), 0.5f).SetEase (Ease.OutQuad).OnComplete (delegate() {
			// The retract lock clears when the 0.5-second fade finishes, which is also when the
			// buttons finish sliding out.
			_lock = false;
		});
		// Moves the background right by its own width; Expand brings it back to x = 0.
		ContentBackground.DOAnchorPosX (ContentBackground.GetWidth (), 0.5f).SetEase (Ease.OutQuad);
		DropBtnRectTransform.DOAnchorPosX(180f, 0.5f).SetEase (Ease.OutQuad);
		for (int i = 0; i < Buttons.Length; i++) {
			// Copies the loop index so each completion callback hides its own button; the callback
			// would otherwise read the loop variable after the loop has changed it.
			int j = i;
			Buttons [i].DOAnchorPosX (Content.anchoredPosition.x + Content.GetWidth (), 0.5f).SetEase (Ease.OutQuad).OnComplete (delegate() {
				Util.HideObject (Buttons [j].gameObject);
			});
		}
		DropBtnArrowImage.rectTransform.DOLocalRotate (Vector3.zero, 0.5f).SetEase (Ease.OutQuad);
	}

	private void Expand ()
	{
		_lock = true;
		ContentImageComponent.DOColor (new Color(ContentImageComponent.color.r, ContentImageComponent.color.g, ContentImageComponent.color.b, BackgroundFadeCeiling), 0.5f).SetEase (Ease.OutQuad);
		ContentBackground.DOAnchorPosX (0, 0.5f).SetEase (Ease.OutQuad);
		DropBtnRectTransform.DOAnchorPosX(0f, 0.5f).SetEase (Ease.OutQuad);
		for (int i = 0; i < Buttons.Length; i++) {
			// A button must be active again before it slides in, because Retract deactivated it at
			// the end of the slide out.
			Util.ShowObject (Buttons [i].gameObject);
			// Staggered starts: with three buttons the slides begin at 0, 0.1 and 0.2 seconds, so
			// the last one ends at 0.7 seconds and the lock clears at that time.
			Buttons [i].DOAnchorPosX (0f, 0.5f).SetEase (Ease.OutQuad).SetDelay (i*0.1f);
		}
		DropBtnArrowImage.rectTransform.DOLocalRotate (Vector3.forward * 180f, 0.5f).SetEase (Ease.OutQuad);
		// The lock clears once the last, most delayed button has slid in.
		DOTween.Sequence ().AppendInterval (0.5f + Mathf.Max (0, Buttons.Length - 1) * 0.1f).AppendCallback (delegate() {
			_lock = false;
		});
	}

	public Image ContentImageComponent {
		get {
			if (_contentImageComponent == null) {
				_contentImageComponent = ContentBackground.gameObject.GetComponent<Image> ();
			}
			return _contentImageComponent;
		}

		set {
			_contentImageComponent = value;
		}
	}

	public RectTransform DropBtnRectTransform {
		get {
			if (_dropBtnRectTransform == null) {
				_dropBtnRectTransform = DropButtonsBtn.gameObject.GetComponent<RectTransform> ();
			}
			return _dropBtnRectTransform;
		}

		set {
			_dropBtnRectTransform = value;
		}
	}

	void Awake ()
	{

	}

	// Use this for initialization
	void Start ()
	{
		// Retract sets _lock, so clicks in the first half second after Start are ignored.
		Retract ();
		DropButtonsBtn.onClick.AddListener (OnDropButtons);
		SetDefaultPosition();
	}

	private void SetDefaultPosition(){
		// Guests get the toggle and the content both at y = -150; other users get the toggle at y
		// = -8 and the content at y = 0.
		if (LocalUserData.IsGuest) {
			DropBtnRectTransform.anchoredPosition = new Vector2 (DropBtnRectTransform.anchoredPosition.x, -150f);
			Content.anchoredPosition = new Vector2 (Content.anchoredPosition.x, -150f);
		} else {
			DropBtnRectTransform.anchoredPosition = new Vector2 (DropBtnRectTransform.anchoredPosition.x, -8f);
			Content.anchoredPosition = new Vector2 (Content.anchoredPosition.x, 0f);
		}
	}

	private void OnDropButtons ()
	{
		LocalEventDispatcher.DispatchEvent_PlayOneShotSound (Overlord.AudioData.Tap_SoundKey);
		if (Expanded) {
			Expanded = false;
		} else {
			Expanded = true;
		}
	}
}
