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
    /// The hand is a list of card codes.
    /// </summary>
    public void Populate ( ArrayList winningHand ) {
        Clear ();
        if ( winningHand == null ) {
            return;
        }

        for ( int i = 0 ; i < winningHand.Count ; i++ ) {
            PieceScript piece = GameGUI.NewPiece ( Convert.ToInt32 ( winningHand[ i ] ), PiecesContainer );
            piece.ImageComponent.raycastTarget = false;
            _pieces.Add ( piece );
        }
    }

    private void Clear () {
        GameGUI.DestroyPieces ( _pieces );
        _pieces.Clear ();
    }
}
