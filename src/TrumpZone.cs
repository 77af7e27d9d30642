using UnityEngine;

/// <summary>
/// The trump piece turned up for the hand (MatchData.TrumpCardCode). On the client's turn a tap on
/// it asks the server to pick the trump up.
/// </summary>
public class TrumpZone : MonoBehaviour {

    public PieceScript TrumpPiece;

    private void Awake () {
        TrumpPiece.IsDraggable = false;
        TrumpPiece.OnDiscardClick = OnTrumpClick;
    }

    /// <summary>
    /// Shows the current trump; with none (a code of 0 or less) the zone shows empty.
    /// </summary>
    public void Show () {
        Util.ShowObject ( gameObject );

        int trumpCardCode = Overlord.Instance.MatchData.TrumpCardCode;
        if ( trumpCardCode > 0 ) {
            TrumpPiece.PieceCode = trumpCardCode;
            TrumpPiece.Show ();
        } else {
            TrumpPiece.Hide ();
        }
    }

    public void Hide () {
        Util.HideObject ( gameObject );
    }

    /// <summary>
    /// Ignored outside the client's turn and while a piece is grabbed; the server checks the rest.
    /// </summary>
    private void OnTrumpClick () {
        if ( GameGUI.Instance.GrabbedPiece != null || !GameGUI.Instance.ConfirmClientTurn () ) {
            return;
        }

        Overlord.Instance.SendRequestPickUpTrump ();
        LocalEventDispatcher.DispatchEvent_PlayOneShotSound ( Overlord.AudioData.Tap_SoundKey );
    }
}
