using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The declare phase at the start of a hand: the client's doubles, each declared with a tap, the
/// button to refuse the hand, and the table's count of declared big and small doubles.
/// </summary>
public class DoublesZone : MonoBehaviour {

    public RectTransform PiecesContainer;
    public Button RefuseButton;
    public TextMeshProUGUI DoublesBigDisplay;
    public TextMeshProUGUI DoublesSmallDisplay;

    private List<PieceScript> _pieces = new List<PieceScript> ();

    private void Awake () {
        RefuseButton.onClick.AddListener ( OnRefuseClick );
    }

    public void Hide () {
        Util.HideObject ( gameObject );
    }

    /// <summary>
    /// Opens the declare phase: shows the zone with one piece per card code the client may declare
    /// (none is fine) and the refuse button.
    /// </summary>
    public void UpdatePlayerDoublesPieces ( ArrayList clientDoubles ) {
        ClearDoubles ();
        Util.ShowObject ( gameObject );
        Util.ShowObject ( RefuseButton.gameObject );

        if ( clientDoubles == null ) {
            return;
        }

        for ( int i = 0 ; i < clientDoubles.Count ; i++ ) {
            PieceScript piece = GameGUI.NewPiece ( Convert.ToInt32 ( clientDoubles[ i ] ), PiecesContainer );
            piece.OnDiscardClick = () => OnDoubleClick ( piece );
            _pieces.Add ( piece );
        }
    }

    public void UpdatePlayerDoublesCount ( int totalDoublesBig, int totalDoublesSmall ) {
        DoublesBigDisplay.text = string.Empty + totalDoublesBig;
        DoublesSmallDisplay.text = string.Empty + totalDoublesSmall;
    }

    public void ClearDoubles () {
        GameGUI.DestroyPieces ( _pieces );
        _pieces.Clear ();
    }

    public void DeActivateRefuseButton () {
        Util.HideObject ( RefuseButton.gameObject );
    }

    /// <summary>
    /// Each double is declared once; the piece then fades and ignores further taps.
    /// </summary>
    private void OnDoubleClick ( PieceScript piece ) {
        Overlord.Instance.SendRequestDeclareDoubles ( piece );
        piece.OnDiscardClick = null;
        piece.SetColorTransparent ();
        LocalEventDispatcher.DispatchEvent_PlayOneShotSound ( Overlord.AudioData.Tap_SoundKey );
    }

    private void OnRefuseClick () {
        Overlord.Instance.SendRequestRefuseGame ();
        DeActivateRefuseButton ();
        LocalEventDispatcher.DispatchEvent_PlayOneShotSound ( Overlord.AudioData.Tap_SoundKey );
    }
}
