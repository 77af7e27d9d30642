/*
 * Drives one game piece in a Unity UI, shown as an Image with either a number text or a joker
 * image. Assigning PieceCode decodes it through Util into a value and a colour, switches between
 * the text and the joker image, and renames the GameObject. Component references are looked up on
 * first use and then cached. A click on the piece goes to the OnDiscardClick callback, and OnMeld
 * hands MeldGroup to OnMeldClick. Setting WasBroken subscribes to or unsubscribes from a global
 * reset event, which clears the flag.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using JetBrains.Annotations;
using SRF;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Random = UnityEngine.Random;

[RequireComponent(typeof(RectTransform))]
[DisallowMultipleComponent]
[RequireComponent(typeof(Image))]
public class PieceScript : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Marks who owns a stolen piece: OPPONENT and CLIENT show the StealOwnership overlay with
    /// different sprites, and NONE hides it.
    /// </summary>
    public enum StealType
    {
        OPPONENT = 0,
        CLIENT = 1,
        NONE = 2
    }

    public Image StealOwnership;

    private StealType _stealType;

    public Image JollyImage;
    private Image _imageComponent;
    private int _pieceValue;
    TextMeshProUGUI _textDisplay;
    private LayoutElement _layoutElement;
    private bool _isDraggable;
    private BoardRow _boardParent;
    private MeldLine _meldLineParent;
    public float _fontSize;
    public TextMeshProUGUI TextDisplay;
    private List<PieceScript> _meldGroup;
    private Vector3 _lastPosition;
    public int PieceValueInt = -1;

    /// <summary>
    /// Setting WasBroken to false also removes this listener, so the handler runs once for each
    /// time the piece is marked broken.
    /// </summary>
    private void OnResetBrokenStatus(object arg0)
    {
        WasBroken = false;
    }

    /// <summary>
    /// Steal is set to NONE so the ownership overlay starts hidden. SetFontSize writes to
    /// TextDisplay, so TextDisplay must already be assigned when Awake runs.
    /// </summary>
    private void Awake()
    {
        Steal = StealType.NONE;
        SetFontSize(DataValues.FONT_SIZE_DEFAULT_PIECE);
        SoundSetup();
    }

    private void SoundSetup()
    {
    }

    public int PieceValue { 
        get
        {
            return _pieceValue;
        }
        set
        {
            _pieceValue = value;
            // A value of 0 leaves the text untouched, so after setting 5 and then 0 the piece
            // still shows "5".
            if (_pieceValue != 0)
            {
                TextDisplay.SetText("{0}", _pieceValue);
            }
        }
    }

    public Action<List<PieceScript>> OnMeldClick;
    [CanBeNull] private RectTransform _rectTransform;
    private ReorderableListElement _reorderableListElement;
    public int Index;

    public ReorderableListElement ReorderableListElementComponent
    {
        get
        {
            // GetComponentOrAdd creates the component when it is missing, so this getter does not
            // return null.
            if (_reorderableListElement == null)
            {
                _reorderableListElement = gameObject.GetComponentOrAdd<ReorderableListElement>();
            }

            return _reorderableListElement;
        }
        set => _reorderableListElement = value;
    }

    public Vector3 _tempScale = Vector3.one;

    public RectTransform RectTransform
    {
        get
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            return _rectTransform;
        }
        set => _rectTransform = value;
    }

    private int _pieceColor = 0;

    public int PieceColor
    {
        get
        {
            return _pieceColor;
        }
        set
        {
            _pieceColor = value;
            // The text colour follows the colour code, so setting PieceColor restyles the number
            // at once.
            TextDisplay.color = Util.GetColorFromCardColorCode(_pieceColor);
        }
    }

    private int _pieceCode;
    public int PieceCode
    {
        get
        {
            return _pieceCode;
        }
        set
        {
            _pieceCode = value;
            // For a joker, PieceValue and PieceColor are not assigned and keep whatever values
            // they had before.
            if (Util.CardIsJolly(_pieceCode))
            {
                TextDisplay.gameObject.SetActive(false);
                JollyImage.gameObject.SetActive(true);
                gameObject.name = "Piece J";
            }
            else
            {
                TextDisplay.gameObject.SetActive(true);
                JollyImage.gameObject.SetActive(false);
                // Value and colour are set before the name because the name uses both. For
                // example, value 7 and colour 2 give "Piece 7 2".
                PieceValue = Util.GetCardNumber(_pieceCode);
                PieceColor = Util.GetCardColor(_pieceCode);
                gameObject.name = "Piece " + PieceValue + " " + PieceColor;
            }
        }
    }

    public Image ImageComponent
    {
        get
        {
            if (_imageComponent == null)
            {
                _imageComponent = gameObject.GetComponent<Image>();
            }

            return _imageComponent;
        }
        set => _imageComponent = value;
    }

    public LayoutElement LayoutElement
    {
        get
        {
            if (_layoutElement == null)
            {
                _layoutElement = gameObject.GetComponent<LayoutElement>();
            }

            return _layoutElement;
        }
        set => _layoutElement = value;
    }

    public Vector3 LastPosition
    {
        get => _lastPosition;
        set => _lastPosition = value;
    }

    public List<PieceScript> MeldGroup
    {
        get => _meldGroup;
        set => _meldGroup = value;
    }

    public bool IsDraggable
    {
        get => _isDraggable;
        // The getter turns dragging on or off by enabling or disabling the ReorderableListElement,
        // and reading ReorderableListElementComponent adds that element if it is absent.
        set
        {
            _isDraggable = value;
            if (ReorderableListElementComponent != null)
            {
                ReorderableListElementComponent.enabled = value;
            }
        }
    }

    public BoardRow BoardParent
    {
        get => _boardParent;
        set => _boardParent = value;
    }

    public MeldLine MeldLineParent
    {
        get => _meldLineParent;
        set => _meldLineParent = value;
    }

    public StealType Steal
    {
        get => _stealType;

        set
        {
            _stealType = value;
            switch (value)
            {
                case StealType.OPPONENT:
                    // Both owner cases show the overlay first and then choose the sprite from
                    // Overlord.SpriteData.
                    Util.ShowObject(StealOwnership.gameObject);
                    StealOwnership.sprite = GetOpponentOwnerSprite();
                    break;
                case StealType.CLIENT:
                    Util.ShowObject(StealOwnership.gameObject);
                    StealOwnership.sprite = GetClientOwnerSprite();
                    break;
                case StealType.NONE:
                    Util.HideObject(StealOwnership.gameObject);
                    break;
                default:
                    // Only reachable when a value outside the declared members is cast to
                    // StealType.
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }

    private Sprite GetOpponentOwnerSprite()
    {
        return Overlord.SpriteData.PieceOwnerOpponentSprite;
    }

    private Sprite GetClientOwnerSprite()
    {
        return Overlord.SpriteData.PieceOwnerClientSprite;
    }

    private PickUpDiscarded _pickUpDiscarded;

    public PickUpDiscarded PickUpDiscarded
    {
        get
        {
            if (_pickUpDiscarded == null)
            {
                _pickUpDiscarded = GetComponent<PickUpDiscarded>();
                // The PieceScript back-reference is set only when this getter creates the
                // component. A PickUpDiscarded that already exists is returned as it is.
                if (_pickUpDiscarded == null)
                {
                    _pickUpDiscarded = (PickUpDiscarded)gameObject.AddComponent(typeof(PickUpDiscarded));
                    _pickUpDiscarded.PieceScript = this;
                }
            }
            return _pickUpDiscarded;
        }
        set => _pickUpDiscarded = value;
    }

    private bool _wasBroken;

    public bool WasBroken
    {
        get => _wasBroken;
        // True subscribes OnResetBrokenStatus to RESET_BROKEN_STATUS, and false unsubscribes it.
        // When the event fires, the handler sets the flag back to false.
        set
        {
            _wasBroken = value;
            if (_wasBroken)
            {
                EventManager.AddEventListener(EventManager.RESET_BROKEN_STATUS, OnResetBrokenStatus);
            }
            else
            {
                EventManager.RemoveEventListener(EventManager.RESET_BROKEN_STATUS, OnResetBrokenStatus);
            }
        }
    }

    public float FontSize
    {
        get => _fontSize;
        set
        {
            _fontSize = value;
            TextDisplay.fontSize = _fontSize;
        }
    }

    public bool HasMeldGroup
    {
        // A group counts only if it holds at least two pieces, so a null list, an empty list or a
        // single piece all give false.
        get => MeldGroup != null && !(MeldGroup.Count < 2);
    }

    private bool alteredScale = false;

    public Action ResetBrokenStatus;
    public Action OnDiscardClick;

    /// <summary>
    /// Returns the horizontal distance between the two local positions, not an ordering sign. For
    /// example, x values of 30 and 80 give 50. A null argument gives 1, and an object that is not a
    /// PieceScript gives 0.
    /// </summary>
    public float CompareTo(object comparableType)
    {
        if (comparableType == null)
        {
            return 1f;
        }

        var otherPieceScript = comparableType as PieceScript;
        if (otherPieceScript != null)
        {
            return Mathf.Abs(transform.localPosition.x - otherPieceScript.transform.localPosition.x);
        }

        return 0f;
    }

    public void Swap(int exchangePiece)
    {
        Util.Log("Exchange: " + Util.LogCardNumberAndColor(PieceCode, true) + " - " + Util.LogCardNumberAndColor(exchangePiece, true));
        // The new code goes through the PieceCode setter, so the text, colour, joker image and
        // name all update.
        PieceCode = exchangePiece;
    }

    /// <summary>
    /// Valid and invalid meld pieces are locked against dragging and tinted green or red.
    /// ResetColorPiece undoes both.
    /// </summary>
    public void ValidMeldPiece()
    {
        IsDraggable = false;
        ImageComponent.color = Color.green;
    }

    public void InValidMeldPiece()
    {
        IsDraggable = false;
        ImageComponent.color = Color.red;
    }

    public void ResetColorPiece()
    {
        IsDraggable = true;
        ImageComponent.color = Color.white;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Every click on the piece is treated as a discard request, with no check of the button or
        // the click count.
        OnDiscard();
    }

    private void OnDiscard()
    {
        if (OnDiscardClick != null)
        {
            this.OnDiscardClick.Invoke();
        }
    }

    public void OnMeld()
    {
        // The callback fires only when the group qualifies under HasMeldGroup and a handler is
        // assigned.
        if (HasMeldGroup)
        {
            if (OnMeldClick != null)
            {
                this.OnMeldClick.Invoke(MeldGroup);
            }
        }
    }

    [ContextMenu("Hide")]
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    [ContextMenu("Show")]
    public void Show()
    {
        this.gameObject.SetActive(true);
        // Resets the tint to white, which clears any green, red or transparent tint set earlier.
        ImageComponent.color = Color.white;
    }

    public void SetColorTransparent()
    {
        ImageComponent.color = new Color(1, 1, 1, 0.6f);
    }

    /// <summary>
    /// Only the visibility of the text and joker image is restored here. PieceCode, PieceValue and
    /// PieceColor stay as they were.
    /// </summary>
    public void ResetValue()
    {
        TextDisplay.gameObject.SetActive(true);
        this.JollyImage.gameObject.SetActive(false);
    }

    public void NearInvisible()
    {
        ImageComponent.color = new Color(1, 1, 1, 0.2f);
    }

    public void ScaleDown()
    {
        // The current scale is saved before shrinking to 40%, so ResetScale can restore it.
        this._tempScale = RectTransform.localScale;
        RectTransform.localScale = Vector3.one * 0.4f;
        alteredScale = true;
    }

    public void ResetScale()
    {
        // The flag makes ResetScale do nothing unless ScaleDown ran since the last reset.
        if (alteredScale)
        {
            alteredScale = false;
            RectTransform.localScale = _tempScale;
        }
    }

    public void SetFontSize(float size)
    {
        FontSize = size;
    }

    public void SetParent(Transform parentToSet)
    {
        // Uses the one-argument overload, which keeps the piece's world position when it moves to
        // the new parent.
        RectTransform.SetParent(parentToSet);
    }

    public void SetLocalPosition(Vector3 vector3)
    {
        RectTransform.localPosition = vector3;
    }

    public Vector3 GetLocalPosition()
    {
        return RectTransform.localPosition;
    }
}
