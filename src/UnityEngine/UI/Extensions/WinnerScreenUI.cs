/*
 * Shows an end-of-match result panel, either a level-up window or a winner window, and animates it
 * in with DOTween. Callers first call SetWinnerData or SetLevelUpData, which raise flags.
 * AnimateIn reads those flags, giving level-up priority, hides the other window, restarts the
 * chosen one from zero scale and clears the flag it used. Reset and the sequence share one
 * tweenSequence field, and Hide resets both windows. The file also holds an Accordion settings
 * component and a tooltip item that keeps one static instance.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

using Sfs2X.Entities.Data;

public class WinnerScreenUI : ScreenUI
{
    public WindowContent WinnerWindow;
    public WindowContent LevelUpWindow;

    public Button OverlayButton;

    public Ease OverlayFadeTOEase = Ease.InOutQuint;
    public Ease OverlayFadeFROMEase = Ease.InOutQuint;

    public Ease MainWindowScaleTOEase = Ease.InOutQuint;
    public Ease MainWindowScaleFROMEase = Ease.InOutQuint;

    public Ease BackScaleTOEase = Ease.InOutQuint;
    public Ease BackScaleFROMEase = Ease.InOutQuint;

    private bool _hasLeveledUp = false;
    private bool _hasWinner = false;

    public WinnerScreenUI()
    {

    }

    // Unity Functions

    protected override void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        // AnimateIn clears the flag it used, so a click after the screen is shown takes
        // HandleBack's last branch unless a flag is still set.
        OverlayButton.onClick.AddListener(HandleBack);
    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void SoundSetup()
    {
        base.SoundSetup();

        AnimateIn_SoundKey = Overlord.AudioData.WinnerScreen_AnimateIn_SoundKey;
        AnimateOut_SoundKey = Overlord.AudioData.WinnerScreen_AnimateOut_SoundKey;
    }

    public override void AnimateIn(Action completeAction = null)
    {
        Util.Log("WinScreen Animatein !");
        Show();

        // The callback runs at once, before the tween sequence is even built, not when the
        // animation finishes.
        if (completeAction != null)
        {
            completeAction();
        }

        // If both flags are set, only _hasLeveledUp is cleared here, so the next AnimateIn shows
        // the winner window.
        if (_hasLeveledUp)
        {
            Util.Log("LevelUP!");

            // LEVEL UP
            Util.HideObject(WinnerWindow.gameObject);
            Reset(LevelUpWindow);
            DoSequence(LevelUpWindow.OverlayImage, LevelUpWindow.MainWindowRectTr, LevelUpWindow.Back_1_RectTr, LevelUpWindow.Back_2_RectTr, CallLevelUpSound);

            _hasLeveledUp = false;
        }
        else if (_hasWinner)
        {
            Util.Log("WINNER!");

            // WINNER
            Util.HideObject(LevelUpWindow.gameObject);
            Reset(WinnerWindow);
            DoSequence(WinnerWindow.OverlayImage, WinnerWindow.MainWindowRectTr, WinnerWindow.Back_1_RectTr, WinnerWindow.Back_2_RectTr, CallWinnerSound);

            _hasWinner = false;
        }
    }

    void CallWinnerSound()
    {
        LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.MatchWon_SoundKey);        
    }

    void CallLevelUpSound()
    {
        LocalEventDispatcher.DispatchEvent_PlayOneShotSound(Overlord.AudioData.LevelUp_SoundKey);
    }

    private Sequence tweenSequence;
    /// <summary>
    /// Timeline: the overlay fades to alpha 1 over 0.3s and back to 0 over 0.3s. At 0.6s "THUD" is
    /// dispatched and the main window scales up until 1.1s, then onSound runs. Both back images
    /// scale in over the same 0.6–1.1s span. Inserted at 0s, they also spin in opposite directions
    /// for 10s before handing off to RepeatRotate.
    /// </summary>
    void DoSequence(Image overlayImage, RectTransform mainWindowRectTr, RectTransform back1RectTr, RectTransform back2RectTr, Action onSound = null)
    {
        tweenSequence = DOTween.Sequence();

        tweenSequence
        .Append(overlayImage.DOColor(new Color(overlayImage.color.r, overlayImage.color.g, overlayImage.color.b, 1f), 0.3f).SetEase(OverlayFadeTOEase))
        .Append(overlayImage.DOColor(new Color(overlayImage.color.r, overlayImage.color.g, overlayImage.color.b, 0f), 0.3f).SetEase(OverlayFadeTOEase))
        .AppendCallback(() => 
        {
            LocalEventDispatcher.DispatchEvent_PlayOneShotSound("THUD"); 
        })
        .Append(mainWindowRectTr.DOScale(Vector3.one, 0.5f).SetEase(MainWindowScaleTOEase)
            .OnComplete(() =>
            {
                if (onSound != null)
                {
                    onSound();
                }
            })
        )
        .Insert(0.6f, back1RectTr.DOScale(Vector3.one, 0.5f).SetEase(BackScaleTOEase))
        .Insert(0.6f, back2RectTr.DOScale(Vector3.one, 0.5f).SetEase(BackScaleTOEase))
        .Insert(0f, back1RectTr.DOBlendableRotateBy(Vector3.back * 180f, 10f, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() => RepeatRotate(back1RectTr, 1f)))
        .Insert(0f, back2RectTr.DOBlendableRotateBy(Vector3.back * -180f, 10f, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() => RepeatRotate(back2RectTr, -1f)));
    }

    /// <summary>
    /// Each 10-second half turn starts the next one from its OnComplete, so the spin never ends on
    /// its own. Only the DOKill on the rect in Reset stops it, because these tweens are not part of
    /// tweenSequence.
    /// </summary>
    private void RepeatRotate(RectTransform rect, float rotateDirection = 1f)
    {
        rect.DOBlendableRotateBy(Vector3.back * 180f * rotateDirection, 10f, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() => RepeatRotate(rect, rotateDirection));
    }

    public override void OnComplete(Action completeAction)
    {
        base.OnComplete(completeAction);
    }

    /// <summary>
    /// No out animation is played: OnClose fires, then completeAction, then the screen hides
    /// immediately.
    /// </summary>
    public override void AnimateOut(Action completeAction = null)
    {
        if (OnClose != null)
        {
            OnClose();
        }

        if (completeAction != null)
        {
            completeAction();
        }

        Hide();
    }

    public override void Hide()
    {
        base.Hide();

        Reset(WinnerWindow);
        Reset(LevelUpWindow);
    }

    /// <summary>
    /// Running tweens are killed first so they cannot overwrite the zeroed scale and rotation. The
    /// overlay is set to opaque white because DoSequence reads this colour when building its fades,
    /// which therefore go from white at alpha 1 to white at alpha 0. The window is shown again at
    /// the end, so the caller must hide the one it does not want.
    /// </summary>
    void Reset(WindowContent window)
    {
        tweenSequence.Kill();
        window.Back_1_RectTr.DOKill();
        window.Back_2_RectTr.DOKill();

        window.MainWindowRectTr.localScale = Vector3.zero;
        window.Back_1_RectTr.localScale = Vector3.zero;
        window.Back_2_RectTr.localScale = Vector3.zero;
        window.Back_1_RectTr.eulerAngles = Vector3.zero;
        window.Back_2_RectTr.eulerAngles = Vector3.zero;
        window.OverlayImage.color = Color.white;

        Util.ShowObject(window.gameObject);
    }

    public override void Show()
    {
        base.Show();            
    }
        
    public event Action OnClose;

    /// <summary>
    /// With data pending, this hides the opposite window and calls EnterViewport. Otherwise it
    /// dispatches the interstitial-ad event and then the back-button event, in that order.
    /// </summary>
    public override void HandleBack()
    {
        if (_hasLeveledUp)
        {
            Util.HideObject(WinnerWindow.gameObject);
            EnterViewport(null);
        }
        else if (_hasWinner)
        {
            Util.HideObject(LevelUpWindow.gameObject);
            EnterViewport(null);
        }
        else
        {
            LocalEventDispatcher.DispatchEvent(EventManager.SHOW_INTERSTITIAL_AD_GAME, null);
            LocalEventDispatcher.DispatchEvent_BackButton(null);
        }
    }

    public void SetWinnerProfilePic(int uid)
    {
        Sprite sprite = null;

        // The key is PROFILE_KEY followed by the uid. If no sprite is stored under it, the picture
        // keeps its current sprite.
        if (Overlord.AssetDictionary.TryGetValue(DataValues.PROFILE_KEY + uid, out sprite))
        {
            WinnerWindow.ProfilePicture.sprite = sprite;
        }
    }

    public void SetWinnerData(UserHolder UserHolder)
    {
        _hasWinner = true;

        SetWinnerProfilePic(UserHolder.UserProfile.uid);

        // The winner path always hides the points display, so Points on WinnerWindow is not shown
        // here.
        Util.HideObject(WinnerWindow.PointsDisplay.gameObject);            
    }

    private void SetWinnerPoints(int points)
    {
        WinnerWindow.Points = points;
    }

    public void SetLevelUpData(int expLevel)
    {
        SetLevelUpLevel(expLevel);
    }

    private void SetLevelUpLevel(int expLevel)
    {
        _hasLeveledUp = true;

        // The level-up window reuses its Points field to display the new experience level.
        LevelUpWindow.Points = expLevel;
    }
}

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Holds only two serialized settings, exposed through the properties below. The transition
    /// duration defaults to 0.3 seconds.
    /// </summary>
    [RequireComponent(typeof(VerticalLayoutGroup))]
    [RequireComponent(typeof(ContentSizeFitter))]
    [RequireComponent(typeof(ToggleGroup))]
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
    public class Accordion : MonoBehaviour
    {
        [SerializeField]
        private Transition m_Transition;

        public enum Transition
        {
            Instant,
            Tween,
        }

        [SerializeField]
        private float m_TransitionDuration = 0.3f;

        public Transition transition { get { return m_Transition; } set { m_Transition = value; } }
        public float transitionDuration { get { return m_TransitionDuration; } set { m_TransitionDuration = value; } }
    }
}

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/Bound Tooltip/Tooltip Item")]
    public class BoundTooltipItem : MonoBehaviour
    {
        /// <summary>
        /// Every instance overwrites this in Awake, so the last one to wake becomes the shared
        /// Instance.
        /// </summary>
        static BoundTooltipItem instance;
        public Text TooltipText;
        public Vector3 ToolTipOffset;

        public bool IsActive
        {
            get { return gameObject.activeSelf; }
        }

        void Awake()
        {
            instance = this;

            if (!TooltipText)
                TooltipText = GetComponentInChildren<Text>();

            // The tooltip starts hidden, so IsActive is false until ShowTooltip is called.
            HideTooltip();
        }

        public void ShowTooltip(string text, Vector3 pos)
        {
            // Text is assigned only when it differs, so repeated calls with the same string leave
            // the Text component untouched.
            if (TooltipText.text != text)
                TooltipText.text = text;

            // The offset is added in world space, so the tooltip keeps the same displacement from
            // pos wherever it appears.
            transform.position = pos + ToolTipOffset;
            gameObject.SetActive(true);
        }

        public void HideTooltip()
        {
            gameObject.SetActive(false);
        }

        public static BoundTooltipItem Instance
        {
            get
            {
                // This falls back to a scene search when no instance has run Awake yet. It returns
                // null if none exists.
                if (instance == null)
                    instance = FindObjectOfType<BoundTooltipItem>();
                return instance;
            }
        }
    }
}
