using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the pieces of the hand that won the match (MatchData.WinningHand) in the middle of the
/// table.
/// </summary>
public class WinningHandView : MonoBehaviour {

    public RectTransform PiecesContainer;

    private List<PieceScript> _pieces = new List<PieceScript> ();

    public void Show () {
        Util.ShowObject ( gameObject );
    }

    /// <summary>
    /// Empty and hidden, as between matches.
    /// </summary>
    public void SetDefault () {
        Clear ();
        Util.HideObject ( gameObject );
    }

    /// <summary>
    /// The hand is a list of card codes; a group given as a nested list is laid out in place.
    /// </summary>
    public void Populate ( ArrayList winningHand ) {
        Clear ();
        if ( winningHand == null ) {
            return;
        }

        for ( int i = 0 ; i < winningHand.Count ; i++ ) {
            IList group = winningHand[ i ] as IList;
            if ( group != null ) {
                for ( int j = 0 ; j < group.Count ; j++ ) {
                    AddPiece ( Convert.ToInt32 ( group[ j ] ) );
                }
            } else {
                AddPiece ( Convert.ToInt32 ( winningHand[ i ] ) );
            }
        }
    }

    private void AddPiece ( int pieceCode ) {
        PieceScript piece = Instantiate ( Overlord.PrefabData.PiecePrefab, PiecesContainer ).GetComponent<PieceScript> ();
        piece.transform.localScale = Vector3.one;
        piece.IsDraggable = false;
        piece.ImageComponent.raycastTarget = false;
        piece.PieceCode = pieceCode;
        _pieces.Add ( piece );
    }

    private void Clear () {
        for ( int i = 0 ; i < _pieces.Count ; i++ ) {
            if ( _pieces[ i ] ) {
                Destroy ( _pieces[ i ].gameObject );
            }
        }
        _pieces.Clear ();
    }
}
