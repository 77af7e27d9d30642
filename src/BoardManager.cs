using System.Collections.Generic;
using DG.Tweening;
using RektTransform;
using UnityEngine;

/// <summary>
/// The client's board: rows of pieces (BoardRow) arranged by dragging. Each row is linked to the
/// next, so pieces pushed off one row go on to another. Shrunk, the board shows its first two rows;
/// expanded, it rises by the height of the others.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class BoardManager : MonoBehaviour
{
    private const int SHRUNK_VISIBLE_ROWS = 2;
    private const float EXPAND_ANIM_SPEED = 0.5f;

    /// <summary>
    /// Left empty, it is filled with the BoardRows that are direct children of the board.
    /// </summary>
    public List<BoardRow> BoardRows;

    private RectTransform _rectTransform;
    private Vector2 _startingPosition;
    private bool _expanded;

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
    }

    public bool Expanded
    {
        get { return _expanded; }
    }

    /// <summary>
    /// How far the board rises when expanded: the height of the rows hidden while shrunk.
    /// </summary>
    public float ExpandHeight
    {
        get
        {
            float height = 0;
            for (int i = SHRUNK_VISIBLE_ROWS; i < BoardRows.Count; i++)
            {
                height += BoardRows[i].RectTransform.GetHeight();
            }
            return height;
        }
    }

    private void Awake()
    {
        if (BoardRows == null)
        {
            BoardRows = new List<BoardRow>();
        }

        if (BoardRows.Count == 0)
        {
            foreach (Transform child in transform)
            {
                BoardRow row = child.GetComponent<BoardRow>();
                if (row != null)
                {
                    BoardRows.Add(row);
                }
            }
        }

        // A row whose linked row is not on this board passes its overflow to the next row, the
        // last one back to the first.
        for (int i = 0; i < BoardRows.Count; i++)
        {
            if (BoardRows[i].LinkedRow == null || !BoardRows.Contains(BoardRows[i].LinkedRow))
            {
                BoardRows[i].LinkedRow = BoardRows[(i + 1) % BoardRows.Count];
            }
        }

        _startingPosition = RectTransform.anchoredPosition;
    }

    /// <summary>
    /// The piece goes to the right of the row's last piece. A full row hands it on to the next one;
    /// the last row takes whatever is left. A tap on a board piece is GameGUI's to handle.
    /// </summary>
    public void AddPieceToBoard(PieceScript pieceScript, int rowIndex)
    {
        int index = Mathf.Clamp(rowIndex, 0, BoardRows.Count - 1);
        while (index < BoardRows.Count - 1 && BoardRows[index].PieceList.Count >= DataValues.MAX_PIECES_IN_ROW)
        {
            index++;
        }

        BoardRow row = BoardRows[index];
        float x = DataValues.PIECE_ON_BOARD_ROW_OFFSET.x;
        for (int i = 0; i < row.PieceList.Count; i++)
        {
            x = Mathf.Max(x, row.PieceList[i].RectTransform.localPosition.x + DataValues.PIECE_WIDTH);
        }

        pieceScript.SetParent(row.transform);
        pieceScript.RectTransform.localScale = Vector3.one;
        pieceScript.SetLocalPosition(new Vector3(x, DataValues.PIECE_ON_BOARD_ROW_OFFSET.y));
        pieceScript.gameObject.SetActive(true);
        pieceScript.IsDraggable = true;
        pieceScript.OnDiscardClick = () => GameGUI.Instance.OnBoardPieceClick(pieceScript);
        row.AddPieceToRow(pieceScript);
    }

    /// <summary>
    /// Puts a piece back where it was taken from, as the undo of a meld, a steal or a discard does.
    /// </summary>
    public void ReturnPieceToRow(PieceScript pieceScript, BoardRow row, Vector3 localPosition)
    {
        if (row == null)
        {
            AddPieceToBoard(pieceScript, 0);
            return;
        }

        pieceScript.SetParent(row.transform);
        pieceScript.RectTransform.localScale = Vector3.one;
        pieceScript.SetLocalPosition(localPosition);
        pieceScript.gameObject.SetActive(true);
        pieceScript.IsDraggable = true;
        row.AddPieceToRow(pieceScript);
    }

    public int GetNoOfPieces()
    {
        int count = 0;
        for (int i = 0; i < BoardRows.Count; i++)
        {
            count += BoardRows[i].PieceList.Count;
        }
        return count;
    }

    public PieceScript GetPiece(int pieceCode)
    {
        for (int i = 0; i < BoardRows.Count; i++)
        {
            for (int j = 0; j < BoardRows[i].PieceList.Count; j++)
            {
                if (BoardRows[i].PieceList[j] != null && BoardRows[i].PieceList[j].PieceCode == pieceCode)
                {
                    return BoardRows[i].PieceList[j];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The groups of neighbouring pieces on each row, left to right, as Util finds them.
    /// </summary>
    public List<List<PieceScript>> GetGroups()
    {
        List<List<PieceScript>> groups = new List<List<PieceScript>>();
        for (int i = 0; i < BoardRows.Count; i++)
        {
            Util.BubbleSort(BoardRows[i].PieceList);
            if (BoardRows[i].PieceList.Count > 0)
            {
                Util.CheckBoardForGroups(BoardRows[i].PieceList, groups);
            }
        }
        return groups;
    }

    /// <summary>
    /// Destroys every piece under the rows, the hidden ones kept for an undo included.
    /// </summary>
    public void ClearBoard()
    {
        for (int i = 0; i < BoardRows.Count; i++)
        {
            PieceScript[] pieces = BoardRows[i].GetComponentsInChildren<PieceScript>(true);
            for (int j = 0; j < pieces.Length; j++)
            {
                Destroy(pieces[j].gameObject);
            }
            BoardRows[i].ClearPieceList();
        }
    }

    public void Expand()
    {
        _expanded = true;
        RectTransform.DOAnchorPosY(_startingPosition.y + ExpandHeight, EXPAND_ANIM_SPEED).SetEase(Ease.InOutQuint);
    }

    public void Shrink()
    {
        _expanded = false;
        RectTransform.DOAnchorPosY(_startingPosition.y, EXPAND_ANIM_SPEED).SetEase(Ease.InOutQuint);
    }
}
