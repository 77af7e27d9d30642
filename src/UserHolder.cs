using com.renredex.goxlib.model.rummyboard;
using DG.Tweening;
using RektTransform;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One seat at the table: the player's picture, name, money and item, the turn timer, chat bubble,
/// points window, last discard, melds and bet. A seat with no profile is empty, or a robot when
/// IsRobot is set. A click raises ON_USER_HOLDER_CLICK with the 1-based seat number (CelIndex).
/// </summary>
public class UserHolder : MonoBehaviour, IPointerClickHandler {

    public Image ProfileImage;
    public TextMeshProUGUI UserNameDisplay;
    public TextMeshProUGUI MoneyDisplay;
    public Image ItemImage;
    public Image TurnTimerImage;
    public Image WinnerBorder;
    public TextMeshProUGUI ExpDisplay;

    public ChatBubble ChatBubble;
    public PointsWindow FinalPointsWindow;
    public SeatDiscard SeatDiscard;
    public MeldZone MeldZone;
    public BetSum UserBetS;

    private RectTransform _rectTransform;
    private CUserProfilePublicS _userProfile;
    private string _userName = string.Empty;
    private long _userBet;
    private long _userFunds;
    private int _seatPoints;
    private int _remainingPieces = -1;

    private bool _timerRunning;
    private float _timerDuration;
    private float _timerLeft;
    private Vector3 _expStartPosition;
    private Sequence _expSequence;

    #region Properties

    public RectTransform RectTransform {
        get {
            if ( _rectTransform == null ) {
                _rectTransform = GetComponent<RectTransform> ();
            }
            return _rectTransform;
        }
    }

    /// <summary>
    /// The 1-based seat number the click reports.
    /// </summary>
    public int CelIndex { get; set; }

    public string ChatColorHex { get; set; }

    public bool IsMe { get; set; }

    public bool IsRobot { get; set; }

    public bool IsCurrentlyPlaying { get; set; }

    public long UserCredit { get; set; }

    public int UserGames { get; set; }

    /// <summary>
    /// Setting a profile shows its name, picture and item; null clears them. The money shown stays
    /// the table's (UserBet, UserFunds). The pictures are cached in Overlord.AssetDictionary
    /// (PROFILE_KEY + uid, ITEM_KEY + icon), where the win screen also looks for the winner's picture.
    /// </summary>
    public CUserProfilePublicS UserProfile {
        get { return _userProfile; }
        set {
            _userProfile = value;
            ProfileImage.sprite = Overlord.SpriteData.Popups_DefaultUserAvatarSprite;
            ItemImage.sprite = Overlord.SpriteData.DefaultItemSprite;

            if ( _userProfile == null ) {
                UserName = string.Empty;
                return;
            }

            IsRobot = false;
            UserName = _userProfile.username;

            if ( !string.IsNullOrEmpty ( _userProfile.avatar ) ) {
                GetSprite ( _userProfile.avatar, DataValues.PROFILE_KEY + _userProfile.uid, ProfileImage );
            }

            // Icons without the PNG extension keep the default item, as on the profile screen.
            if ( !string.IsNullOrEmpty ( _userProfile.shop_icon ) && _userProfile.shop_icon.Contains ( DataValues.PNG_EXT ) ) {
                GetSprite ( DataValues.ITEM_URL + _userProfile.shop_icon, DataValues.ITEM_KEY + _userProfile.shop_icon, ItemImage );
            }
        }
    }

    public string UserName {
        get { return _userName; }
        set {
            _userName = value ?? string.Empty;
            UserNameDisplay.text = _userName;
        }
    }

    /// <summary>
    /// The player's money at the table, from the server's message. UserFunds, set from the money
    /// updates, shows in the same place; the later one wins.
    /// </summary>
    public long UserBet {
        get { return _userBet; }
        set {
            _userBet = value;
            ShowMoney ( _userBet );
        }
    }

    public long UserFunds {
        get { return _userFunds; }
        set {
            _userFunds = value;
            ShowMoney ( _userFunds );
        }
    }

    /// <summary>
    /// Points from the melds this hand, shown in the final points window.
    /// </summary>
    public int SeatPoints {
        get { return _seatPoints; }
        set {
            _seatPoints = value;
            FinalPointsWindow.Points = _seatPoints;
        }
    }

    /// <summary>
    /// Pieces left in the player's hand; -1 means unknown and hides the count.
    /// </summary>
    public int RemainingPieces {
        get { return _remainingPieces; }
        set {
            _remainingPieces = value;
            FinalPointsWindow.RemainingPieces = _remainingPieces;
        }
    }

    #endregion

    #region MonoCallbacks

    private void Awake () {
        MeldZone.UserHolder = this;
        _expStartPosition = ExpDisplay.rectTransform.localPosition;

        // The seat's own bet shows only during the bets animation. Hidden here, so that
        // TableManager's search for the central BetSum does not find a seat's.
        UserBetS.Hide ();
        Util.HideObject ( ExpDisplay.gameObject );
        ResetTurnTimer ();
        HideWinnerBorder ();
    }

    private void Update () {
        if ( !_timerRunning ) {
            return;
        }

        _timerLeft -= Time.deltaTime;
        if ( _timerLeft <= 0f ) {
            _timerLeft = 0f;
            _timerRunning = false;
        }
        TurnTimerImage.fillAmount = _timerLeft / _timerDuration;
    }

    #endregion

    /// <summary>
    /// Robot seats have no profile to open and cannot be taken, so they ignore clicks.
    /// </summary>
    public void OnPointerClick ( PointerEventData eventData ) {
        if ( IsRobot ) {
            return;
        }
        LocalEventDispatcher.DispatchEvent ( EventManager.ON_USER_HOLDER_CLICK, CelIndex );
    }

    public void Show () {
        Util.ShowObject ( gameObject );
    }

    public void Hide () {
        Util.HideObject ( gameObject );
    }

    /// <summary>
    /// Empties the seat, or leaves a robot in it. A robot takes over a leaving player's game, so it
    /// keeps the money and playing flag and the seat stays in view; an empty seat loses them.
    /// </summary>
    public void ResetHolder ( bool isRobot ) {
        UserProfile = null;
        IsMe = false;
        IsRobot = isRobot;

        if ( isRobot ) {
            Show ();
        } else {
            IsCurrentlyPlaying = false;
            _userBet = 0;
            _userFunds = 0;
            MoneyDisplay.text = string.Empty;
            UserBetS.Hide ();
        }
    }

    #region Turn Timer

    /// <summary>
    /// The timer empties over MatchData.TimerSeconds.
    /// </summary>
    public void StartTurnTimer () {
        _timerDuration = ( float ) Overlord.Instance.MatchData.TimerSeconds;
        _timerLeft = _timerDuration;
        _timerRunning = _timerDuration > 0f;
        TurnTimerImage.fillAmount = 1f;
        Util.ShowObject ( TurnTimerImage.gameObject );
    }

    public void ResetTurnTimer () {
        _timerRunning = false;
        TurnTimerImage.fillAmount = 0f;
        Util.HideObject ( TurnTimerImage.gameObject );
    }

    /// <summary>
    /// For the client's seat: its timer stops as soon as the client's turn is over (IDLE), before
    /// the next turn arrives.
    /// </summary>
    public void AddTimerListeners () {
        RemoveTimerListeners ();
        EventManager.AddEventListener ( EventManager.IN_GAME_STATE, OnInGameStateChange );
    }

    public void RemoveTimerListeners () {
        EventManager.RemoveEventListener ( EventManager.IN_GAME_STATE, OnInGameStateChange );
    }

    private void OnInGameStateChange ( object arg0 ) {
        if ( ( InGameStateHandler.InGameState ) arg0 == InGameStateHandler.InGameState.IDLE ) {
            ResetTurnTimer ();
        }
    }

    #endregion

    #region Items

    /// <summary>
    /// Shows the cached sprite under key at once; otherwise loads url into the cache and shows it
    /// when it arrives. On a failed load the image keeps what it had.
    /// </summary>
    public void GetSprite ( string url, string key, Image target ) {
        Sprite sprite = null;
        if ( Overlord.AssetDictionary.TryGetValue ( key, out sprite ) ) {
            target.sprite = sprite;
            return;
        }

        AssetLoader.RequestLocalFile ( url, key, () => Log ( "Sprite request failed: " + url ), () => {
            // The seat may be gone by the time the download ends.
            if ( this && target && Overlord.AssetDictionary.TryGetValue ( key, out sprite ) ) {
                target.sprite = sprite;
            }
        } );
    }

    public void SetItemSprite ( Sprite spr ) {
        ItemImage.sprite = spr;
        Util.ShowObject ( ItemImage.gameObject );
    }

    /// <summary>
    /// Records the seat player's selected item icon in its profile.
    /// </summary>
    public void SetIconURL ( string iconSmall ) {
        if ( UserProfile != null ) {
            UserProfile.shop_icon = iconSmall;
        }
    }

    #endregion

    public void ShowChatBubble ( string message ) {
        ChatBubble.UpdateMessage ( message );
    }

    public void HideDiscardPiece () {
        SeatDiscard.Hide ();
    }

    #region Animations

    /// <summary>
    /// The experience gained floats up from the seat and fades out.
    /// </summary>
    public void AnimateExp ( long expGained ) {
        if ( _expSequence != null ) {
            _expSequence.Kill ();
        }
        ExpDisplay.DOKill ();
        ExpDisplay.rectTransform.DOKill ();
        ExpDisplay.rectTransform.localPosition = _expStartPosition;
        ExpDisplay.text = DataValues.EXP_INCREASE_STR + expGained;
        Util.ShowObject ( ExpDisplay.gameObject );

        _expSequence = DOTween.Sequence ();
        _expSequence
            .Append ( Util.FadeColor ( ExpDisplay, 1f, DataValues.DEFAULT_ANIM_DURATION ) )
            .Append ( ExpDisplay.rectTransform.DOBlendableLocalMoveBy ( Vector3.up * ExpDisplay.rectTransform.GetHeight (), DataValues.DEFAULT_ANIM_DURATION * 2f ) )
            .Append ( ExpDisplay.DOColor ( new Color ( ExpDisplay.color.r, ExpDisplay.color.g, ExpDisplay.color.b, 0f ), DataValues.DEFAULT_ANIM_DURATION ) )
            .AppendCallback ( () => Util.HideObject ( ExpDisplay.gameObject ) );
    }

    public void AnimateWinner () {
        Util.ShowObject ( WinnerBorder.gameObject );
        FinalPointsWindow.AnimateWinner ();
    }

    /// <summary>
    /// Also puts the points window's title back from the winner's.
    /// </summary>
    public void HideWinnerBorder () {
        Util.HideObject ( WinnerBorder.gameObject );
        FinalPointsWindow.Reset ();
    }

    public void AnimateOut () {
        RectTransform.DOKill ();
        RectTransform.DOScale ( Vector3.zero, DataValues.DEFAULT_ANIM_DURATION ).SetEase ( Ease.InOutQuint );
    }

    public void AnimateReset () {
        RectTransform.DOKill ();
        RectTransform.DOScale ( Vector3.one, DataValues.DEFAULT_ANIM_DURATION ).SetEase ( Ease.InOutQuint );
    }

    public void ResetScale () {
        RectTransform.DOKill ();
        RectTransform.localScale = Vector3.one;
    }

    #endregion

    private void ShowMoney ( long money ) {
        MoneyDisplay.text = DataValues.DOLLAR_SYMBOL + Util.NumeralCommaSplit ( money );
    }

    private void Log ( object s ) {
        Util.Log ( "UserHolder " + CelIndex + " " + s );
    }
}
