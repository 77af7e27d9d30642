/*
 * Holds one row of game pieces, lays them out side by side when a piece is added, and pushes
 * pieces that no longer fit to LinkedRow. Awake subscribes to the scene-init and colour-reset
 * events and wires grab and drop to canvas-group toggles. On scene init, Init sizes the row to the
 * canvas width and attaches a ReorderableListContent to the content layout. AddPieceToRow
 * registers a piece and calls Reorder, which places that piece and shifts overlapping neighbours.
 * Pieces pushed past either end go through AddToLinkedRow into the linked row, which reorders in
 * turn and can pass pieces on again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using RektTransform;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
[DisallowMultipleComponent]
[AddComponentMenu("UI/Extensions/Re-orderable list")]
public class BoardRow : MonoBehaviour
{
    [Tooltip("Can items be dragged from the container?")]
    public bool IsDraggable = true;
    [Tooltip("Can new draggable items be dropped in to the container?")]
    public bool IsDropable = true;

    [Header("UI Re-orderable Events")]
    public ReorderableList.ReorderableListHandler OnElementDropped = new ReorderableList.ReorderableListHandler();
    public ReorderableList.ReorderableListHandler OnElementGrabbed = new ReorderableList.ReorderableListHandler();
    public ReorderableList.ReorderableListHandler OnElementRemoved = new ReorderableList.ReorderableListHandler();

    [Tooltip("Child container with re-orderable items in a layout group")]
    public RectTransform ContentLayout;
    [Tooltip("Parent area to draw the dragged element on top of containers. Defaults to the root Canvas")]
    public RectTransform DraggableArea;
    [Tooltip("Should the draggable components be removed or cloned?")]
    public bool CloneDraggedObject;

    public int OffsetY = -5;
    public int OffsetX = 5;

    protected RectTransform _content;
    protected ReorderableListContent _listContent;

    /// <summary>
    /// Backing list, created on first access through PieceList.
    /// </summary>
    private List<PieceScript> _pieceList;
    private float _rowWidth;

    /// <summary>
    /// Receives pieces pushed off either end of this row; AddToLinkedRow dereferences it, so it
    /// must be set before a row can overflow.
    /// </summary>
    public BoardRow LinkedRow;

    /// <summary>
    /// Working lists, rebuilt on every Reorder call.
    /// </summary>
    private List<PieceScript> leftPieces;
    private List<PieceScript> rightPieces;
    private List<PieceScript> transferingPieces;

    [Space(10)]
    public RectTransform DebugPanel;
    public TextMeshProUGUI DebugDisplay;

    private List<List<PieceScript>> _meldsLists;

    private RectTransform _rectTransform;
    private LayoutElement _layoutElement;
    
    public List<PieceScript> PieceList
    {
        get
        {
            if(_pieceList == null)
            {
                _pieceList = new List<PieceScript>();
            }

            return _pieceList;
        }
        set
        {
            _pieceList = value;
        }
    }

    /// <summary>
    /// Falls back to ContentLayout on each access until that is set; returns null while it is not.
    /// </summary>
    public RectTransform Content
    {
        get
        {
            if (_content == null)
                _content = ContentLayout;

            return _content;
        }
    }

    public RectTransform RectTransform
    {
        get
        {
            if(_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            return _rectTransform;
        }
        set
        {
            _rectTransform = value;
        }
    }

    public LayoutElement LayoutElement
    {
        get
        {
            if(_layoutElement == null)
            {
                _layoutElement = GetComponent<LayoutElement>();
            }

            return _layoutElement;
        }
        set
        {
            _layoutElement = value;
        }
    }

    /// <summary>
    /// The getter always reads the live RectTransform width; the setter writes only _rowWidth.
    /// </summary>
    public float RowWidth
    {
        get
        {
            return RectTransform.GetWidth();
        }
        set
        {
            _rowWidth = value;
        }
    }

    private StringBuilder HistoryStringBuilder;

    /// <summary>
    /// Listeners are registered here, so the scene-init event must fire after this Awake for Init
    /// to run. ResetHistory creates the builder GetHistory reads.
    /// </summary>
    public void Awake()
    {
        SetUpDebug();

        EventManager.AddEventListener(EventManager.INIT_GAME_SCENE, OnInitGameScene);
        EventManager.AddEventListener(EventManager.RESET_PIECE_COLOR, OnResetPieceColor);

        OnElementGrabbed.AddListener(PickUpPiece);
        OnElementDropped.AddListener(DropPiece);

        ResetHistory();
    }

    void SetUpDebug()
    {
        if (DebugDisplay != null && DebugPanel != null)
        {
            DebugDisplay.text = string.Empty;
            DebugPanel.gameObject.SetActive(false);
            DebugDisplay.gameObject.SetActive(false);
        }
    }

    void SetUpForPlatform()
    {
        // The row's layout width follows the canvas width; Init reads RowWidth after this.
        LayoutElement.preferredWidth = Overlord.CanvasWidth;
    }

    void OnResetPieceColor(object arg0)
    {
        Log("OnResetPieceColor...");
        // Meld click handlers are cleared before each piece's colour reset.
        for (int i = 0; i < PieceList.Count; i++)
        {
            PieceList[i].OnMeldClick = null;
            PieceList[i].ResetColorPiece();
        }
    }

    void OnInitGameScene(object arg0)
    {
        Init();
    }

    void Init()
    {
        SetUpForPlatform();

        RowWidth = RectTransform.GetWidth();

        // Init stops early on a missing content layout or Graphic, leaving _listContent unset.
        if (ContentLayout == null)
        {
            Debug.LogError("You need to have a child LayoutGroup content set for the list: " + name, gameObject);
            return;
        }

        if (DraggableArea == null)
        {
            DraggableArea = Overlord.Instance.MainGameCanvas.GetComponent<RectTransform>();
        }

        // A droppable row needs a Graphic on this object; without one Init logs and stops.
        if (IsDropable && !GetComponent<Graphic>())
        {
            Debug.LogError("You need to have a Graphic control (such as an Image) for the list [" + name + "] to be droppable", gameObject);
            return;
        }

        // A new ReorderableListContent is added each time Init runs.
        _listContent = ContentLayout.gameObject.AddComponent<ReorderableListContent>();
        _listContent.Init(this);
    }

	void Start ()
    {
	}

    public void PickUpPiece(ReorderableList.ReorderableListEventStruct eventStruct)
    {
        // Grab turns the canvas groups on; drop turns them off and hides the magnifying glass.
        LocalEventDispatcher.DispatchEvent_ToggleCanvasGroups(true);
    }

    public void DropPiece(ReorderableList.ReorderableListEventStruct eventStruct)
    {
        LocalEventDispatcher.DispatchEvent_ToggleCanvasGroups(false);
        LocalEventDispatcher.DispatchEvent_ToggleMagnifyingGlass(false);
    }

    public void AddPieceToRow(PieceScript pieceScript)
    {
        Log("Add: " + Util.LogCardNumberAndColor(pieceScript.PieceCode, true));

        // The element is tied to this row before the piece joins the list.
        pieceScript.ReorderableListElementComponent.Init(this);

        PieceList.Add(pieceScript);

        pieceScript.BoardParent = this;
        // Index is the list slot right after the append; the sort in Reorder does not update it.
        pieceScript.Index = PieceList.Count - 1;

        Reorder(pieceScript);
    }

    void Reorder(PieceScript draggingObject)
    {
        Util.BubbleSort(PieceList);

        leftPieces = new List<PieceScript>();
        rightPieces = new List<PieceScript>();

        transferingPieces = new List<PieceScript>();

        PieceScript temp;

        // PIECE LISTS
        for (int i = 0; i < PieceList.Count; i++)
        {
            // Split by x against the placed piece: strictly smaller goes left, equal or larger
            // goes right.
            if (draggingObject != PieceList[i])
            {
                if (PieceList[i].RectTransform.localPosition.x < draggingObject.RectTransform.localPosition.x)
                {
                    leftPieces.Add(PieceList[i]);
                }
                else
                {
                    rightPieces.Add(PieceList[i]);
                }
            }
        }

        // SORT LISTS FROM POSITION
        for (int i = 0; i < leftPieces.Count; i++)
        {
            // This exchange pass over every pair leaves leftPieces in descending x, so index 0 is
            // the nearest left neighbour; the right-side pass below gives ascending x, nearest
            // first.
            for (int j = 0; j < leftPieces.Count; j++)
            {
                if (i != j)
                {
                    if (leftPieces[i].RectTransform.localPosition.x > leftPieces[j].RectTransform.localPosition.x)
                    {
                        temp = leftPieces[j];
                        leftPieces[j] = leftPieces[i];
                        leftPieces[i] = temp;
                    }
                }
            }
        }

        temp = null;

        for (int i = 0; i < rightPieces.Count; i++)
        {
            for (int j = 0; j < rightPieces.Count; j++)
            {
                if (i != j)
                {
                    if (rightPieces[i].RectTransform.localPosition.x < rightPieces[j].RectTransform.localPosition.x)
                    {
                        temp = rightPieces[j];
                        rightPieces[j] = rightPieces[i];
                        rightPieces[i] = temp;
                    }
                }
            }
        }

        // x is at least leftPieces.Count piece widths plus the row offset, so left neighbours have
        // room, then clamped between the row offset and the last slot that fits. With width 50,
        // offset 5 and two left pieces, a drop at 60 gives max(105, 60) = 105. y is forced to the
        // row offset.
        draggingObject.RectTransform.localPosition = new Vector3(Mathf.Clamp(Mathf.Max(leftPieces.Count * DataValues.PIECE_WIDTH + DataValues.PIECE_ON_BOARD_ROW_OFFSET.x, draggingObject.RectTransform.localPosition.x), DataValues.PIECE_ON_BOARD_ROW_OFFSET.x, RowWidth - DataValues.PIECE_WIDTH - DataValues.PIECE_ON_BOARD_ROW_OFFSET.x), DataValues.PIECE_ON_BOARD_ROW_OFFSET.y);

        // LEFT PIECES
        for (int i = 0; i < leftPieces.Count; i++)
        {
            // The i-th left neighbour must sit at least i+1 widths left of the placed piece. If
            // closer, it is moved to exactly that spot when that x is above 0; otherwise it is
            // queued for transfer.
            if (draggingObject.RectTransform.localPosition.x - leftPieces[i].RectTransform.localPosition.x < DataValues.PIECE_WIDTH * (i + 1))
            {
                if (draggingObject.RectTransform.localPosition.x - DataValues.PIECE_WIDTH * (i + 1) > 0)
                {
                    leftPieces[i].RectTransform.localPosition = new Vector3(draggingObject.RectTransform.localPosition.x - DataValues.PIECE_WIDTH * (i + 1), DataValues.PIECE_ON_BOARD_ROW_OFFSET.y);
                }
                else
                {
                    transferingPieces.Add(leftPieces[i]);
                }
            }
        }

        // RIGHT PIECES
        for (int i = 0; i < rightPieces.Count; i++)
        {
            // Mirror of the left side: the i-th right neighbour is pushed to i+1 widths right,
            // unless that reaches the last slot that fits, in which case it is queued for
            // transfer.
            if (rightPieces[i].RectTransform.localPosition.x - draggingObject.RectTransform.localPosition.x < DataValues.PIECE_WIDTH * (i + 1))
            {
                if (draggingObject.RectTransform.localPosition.x + DataValues.PIECE_WIDTH * (i + 1) < RowWidth - DataValues.PIECE_WIDTH - DataValues.PIECE_ON_BOARD_ROW_OFFSET.x)
                {
                    rightPieces[i].RectTransform.localPosition = new Vector3(draggingObject.RectTransform.localPosition.x + DataValues.PIECE_WIDTH * (i + 1), DataValues.PIECE_ON_BOARD_ROW_OFFSET.y);
                }
                else
                {
                    transferingPieces.Add(rightPieces[i]);
                }
            }
        }

        leftPieces.Clear();
        rightPieces.Clear();

        // Transfers happen after all positions are set, since each one reorders the linked row. A
        // cascade back to this row replaces the field, so this call's list is kept apart.
        List<PieceScript> transfers = transferingPieces;
        if (transfers.Count != 0)
        {
            for (int i = 0; i < transfers.Count; i++)
            {
                AddToLinkedRow(transfers[i]);
            }
        }
    }

    void DebugPieces()
    {
    }

    /// <summary>
    /// Unlike AddToLinkedRow, this removes the piece without clearing meld handlers or recording
    /// LastPosition, and waits 0.01 seconds before moving it.
    /// </summary>
    IEnumerator AddToLinkedRowCoroutine(PieceScript child)
    {
        PieceList.Remove(child);
        yield return new WaitForSeconds(0.01f);
        child.RectTransform.SetParent(LinkedRow.transform);
        child.RectTransform.localPosition = DataValues.PIECE_ON_BOARD_ROW_OFFSET;
        LinkedRow.AddPieceToRow(child);
    }

    /// <summary>
    /// The piece is reparented and reset to the row offset, then added to LinkedRow, whose Reorder
    /// places it as the moved piece and may push others further.
    /// </summary>
    void AddToLinkedRow(PieceScript child)
    {
        RemovePieceFromList(child);
        child.RectTransform.SetParent(LinkedRow.transform);
        child.RectTransform.localPosition = DataValues.PIECE_ON_BOARD_ROW_OFFSET;
        LinkedRow.AddPieceToRow(child);
    }

    /// <summary>
    /// Does nothing for a piece not in the list. Otherwise clears the click handler of each
    /// non-null meld member and records the local position before removal.
    /// </summary>
    public void RemovePieceFromList(PieceScript piece)
    {
        if (PieceList.Contains(piece))
        {
            if (piece.MeldGroup != null)
            {
                for (int i = 0; i < piece.MeldGroup.Count; i++)
                {
                    if (piece.MeldGroup[i] != null)
                    {
                        piece.MeldGroup[i].OnMeldClick = null;
                    }
                }
            }

            piece.LastPosition = piece.transform.localPosition;
            PieceList.Remove(piece);
        }
    }

    /// <summary>
    /// Reads the builder created by ResetHistory; it holds whatever AddToHistory has appended.
    /// </summary>
    public string GetHistory()
    {
        return HistoryStringBuilder.ToString();
    }

    public void AddToHistory(string text)
    {
    }

    public void Log(object s)
    {
        // Prefixes each message with the row's name.
        Util.Log("| " + name + " - " + s);
    }

    public void DestroyPiece(PieceScript piece)
    {
        // A null piece is reported to Bugsnag as an exception instead of being thrown.
        if (piece != null)
        {
            Destroy(piece.gameObject);
        }
        else
        {
            Overlord.NotifyBugsnag(new System.Exception("DestroyPiece gameobject null!"));
        }
    }

    /// <summary>
    /// Only the list is emptied; the pieces' objects and their BoardParent stay as they are.
    /// </summary>
    public void ClearPieceList()
    {
        PieceList.Clear();
    }

    public void ResetHistory()
    {
        // A fresh builder replaces the old one, then the row's header is passed to AddToHistory.
        HistoryStringBuilder = new StringBuilder();
        AddToHistory("History for Row: " + name);
    }
}
