/*
 * A horizontally scrolling reorderable list that shows one meld's pieces and keeps a PieceScript
 * list alongside the children of Content. Awake gathers components, runs base.Awake, then hooks
 * dropped elements and the in-game state event. Pieces arrive by drop, by Populate, or by
 * AddPieceToMeldGroup, which places a piece at either end, resizes the line and sorts the list.
 * The line receives raycasts only in the client's DISCARD state after a successful meld, and
 * temporary lines are exempt from this.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using System.Collections.Generic;
using UnityEngine.Events;

/* Design Doc:
A region the player can Scroll Left and Right through.*/

public class MeldLine : ReorderableList
{
    #region Variables

    //Components

    public LayoutElement MeldLineLE;

    private ScrollRect _scrollRect;
    private List<PieceScript> _pieces;
    
    private UserHolder _UserHolder;
    private Image _imageComponent;

    #endregion

    #region Properties

    public UserHolder UserHolder
    {
        get => _UserHolder;
        set => _UserHolder = value;
    }

    public Image ImageComponent
    {
        get
        {
            if (_imageComponent == null)
            {
                _imageComponent = GetComponent<Image>();
            }

            return _imageComponent;
        }

        set => _imageComponent = value;
    }

    public List<PieceScript> Pieces
    {
        get
        {
            return _pieces;
        }
        set
        {
            _pieces = value;
        }
    }

    public bool IsTemp { get; set; } = false;
    #endregion

    #region MonoCallbacks

    public override void Awake()
    {
        IsTemp = false;
        
        _scrollRect = GetComponent<ScrollRect>();
        MeldLineLE = GetComponent<LayoutElement>();
        // Pieces is created here, before any drop, Populate or AddPieceToMeldGroup call can add to
        // it.
        Pieces = new List<PieceScript>();
        
        base.Awake();

        OnElementDropped.AddListener(OnAddElement);
        
        EventManager.AddEventListener(EventManager.IN_GAME_STATE, OnInGameStateChanged);
    }

    private void OnInGameStateChanged(object arg0)
    {
        // A temporary line keeps whatever raycast setting it has when the state changes.
        if (IsTemp)
        {
            return;
        }
        
        // The line becomes a drop target only while it is the discard phase and the client already
        // has successful melds.
        ImageComponent.raycastTarget = GameGUI.Instance.CurrentInGameState == InGameStateHandler.InGameState.DISCARD && Overlord.Instance.MatchData.ClientHasSuccessfulMelds;
    }

    private void OnAddElement(ReorderableListEventStruct arg0)
    {
        // Width = (child count of FromList, this line, the dropped piece included, + 1) × piece
        // width; for example, 3 children at 60 each give 240.
        MeldLineLE.preferredWidth = (arg0.FromList.Content.childCount + 1) * arg0.PieceScript.LayoutElement.preferredWidth;
        // The dropped piece stops receiving pointer events while it sits in this line.
        arg0.PieceScript.ImageComponent.raycastTarget = false;
        Pieces.Add(arg0.PieceScript);
    }


    #endregion

    public void Resize()
    {
        // The line is one slot wider than its pieces: for example, 3 pieces give 4 × PIECE_WIDTH.
        MeldLineLE.preferredWidth = (Pieces.Count + 1) * (DataValues.PIECE_WIDTH);
    }

    public void Populate(int pieceCode)
    {
        GameObject GO = Instantiate(Overlord.PrefabData.PiecePrefab);
        GO.transform.SetParent(Content);
        GO.transform.localScale = Vector2.one;
        GO.GetComponent<Image>().raycastTarget = false;
        
        PieceScript piece = GO.GetComponent<PieceScript>();
        // Unlike AddPieceToMeldGroup, Populate does not resize, sort or set MeldLineParent.
        piece.ReorderableListElementComponent.Init(this);
        piece.SetFontSize(DataValues.FONT_SIZE_MELD_PIECE);
        piece.IsDraggable = false;
        piece.PieceCode = pieceCode;
        Pieces.Add(piece);
    }



    public void AddPieceToMeldGroup(int card, int direction)
    {
        GameObject GO = Instantiate(Overlord.PrefabData.PiecePrefab);
        GO.transform.SetParent(Content);

        // A positive direction appends the piece at the end and scrolls to 0. Zero or a negative
        // value puts it first and scrolls to 1.
        if (direction > 0)
        {
            _scrollRect.horizontalNormalizedPosition = 0;
            GO.transform.SetAsLastSibling();
        }
        else
        {
            _scrollRect.horizontalNormalizedPosition = 1;
            GO.transform.SetAsFirstSibling();
        }


        GO.transform.localScale = Vector2.one;
        GO.GetComponent<Image>().raycastTarget = false;

        PieceScript piece = GO.GetComponent<PieceScript>();
        piece.SetFontSize(DataValues.FONT_SIZE_MELD_PIECE);
        piece.IsDraggable = false;
        piece.ReorderableListElementComponent.Init(this);
        piece.MeldLineParent = this;
        piece.PieceCode = card;
        piece.Steal = PieceScript.StealType.OPPONENT;
        Pieces.Add(piece);
        // Resize counts the new piece because it was added to Pieces just before.
        Resize();
        Util.BubbleSort(Pieces);
    }

    public void RemovePiece(PieceScript piece)
    {
        // A piece not in the list is ignored, and the piece's GameObject is neither destroyed nor
        // detached here.
        if(Pieces.Contains(piece))
        {
            Pieces.Remove(piece);
        }
    }
}
