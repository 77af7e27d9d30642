using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The discard pile in the middle of the table. Its pieces are the PieceScript children of
/// ImagesContainer, oldest (the bottom of the pile) first. A tap on one reaches whatever its
/// PickUpDiscarded.OnClick is set to; taking discards is the table's own action (GameGUI).
/// </summary>
public class DiscardsZone : MonoBehaviour {

    public RectTransform ImagesContainer;

    private Vector2 _startPosition;

    private void Awake () {
        // Stored before anything moves the container, so it is the position from the scene.
        _startPosition = ImagesContainer.anchoredPosition;
    }

    public void Show () {
        Util.ShowObject ( gameObject );
    }

    public void Hide () {
        Util.HideObject ( gameObject );
    }

    public void ResetToStartPosition () {
        ImagesContainer.anchoredPosition = _startPosition;
    }

    /// <summary>
    /// Puts the piece on top of the pile. Discards are not dragged.
    /// </summary>
    public void AddPiece ( PieceScript piece ) {
        piece.SetParent ( ImagesContainer );
        piece.transform.SetAsLastSibling ();
        piece.RectTransform.localScale = Vector3.one;
        piece.IsDraggable = false;
    }

    public void ClearDiscards () {
        RemovePieces ( 0 );
    }

    /// <summary>
    /// Leaves only the bottom piece of the pile.
    /// </summary>
    public void ClearExceptFirst () {
        RemovePieces ( 1 );
    }

    /// <summary>
    /// Destroys the pile's pieces from position keep on. They are taken out of the container at
    /// once, so pieces added in the same frame already count from the right place.
    /// </summary>
    private void RemovePieces ( int keep ) {
        List<PieceScript> pieces = new List<PieceScript> ();
        for ( int i = 0 ; i < ImagesContainer.childCount ; i++ ) {
            PieceScript piece = ImagesContainer.GetChild ( i ).GetComponent<PieceScript> ();
            if ( piece != null ) {
                pieces.Add ( piece );
            }
        }

        for ( int i = keep ; i < pieces.Count ; i++ ) {
            pieces[ i ].transform.SetParent ( null );
            Destroy ( pieces[ i ].gameObject );
        }
    }
}
