using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The face-down draw pile. Its images drop away as the pile shrinks past the PIECES_STACK limits.
/// A tap while the client must draw asks the server for a new piece; the piece arrives with
/// MSG_INGAME_PICKUP_NEW.
/// </summary>
public class StackedPileZone : MonoBehaviour, IPointerClickHandler {

    /// <summary>
    /// Top first. Image i hides once the pile is at or under the i-th limit (70, 42, 28, 14); any
    /// image past the limits hides when the pile is empty.
    /// </summary>
    public Image[] PileImages;
    public TextMeshProUGUI RemainingPiecesDisplay;

    private static readonly int[] PileLimits = {
        DataValues.PIECES_STACK_1ST_LIMIT,
        DataValues.PIECES_STACK_2ND_LIMIT,
        DataValues.PIECES_STACK_3RD_LIMIT,
        DataValues.PIECES_STACK_4TH_LIMIT
    };

    private int _remainingPieces;
    private bool _pickUpRequested;

    /// <summary>
    /// Only hides images; ShowAllImages brings them back when the pile is restacked.
    /// </summary>
    public int RemainingPieces {
        get { return _remainingPieces; }
        set {
            _remainingPieces = value;
            RemainingPiecesDisplay.text = string.Empty + _remainingPieces;

            for ( int i = 0 ; i < PileImages.Length ; i++ ) {
                int limit = i < PileLimits.Length ? PileLimits[ i ] : 0;
                if ( _remainingPieces <= limit ) {
                    Util.HideObject ( PileImages[ i ].gameObject );
                }
            }
        }
    }

    private void Awake () {
        EventManager.AddEventListener ( EventManager.IN_GAME_STATE, ClearPickUpRequest );
        EventManager.AddEventListener ( EventManager.ERROR_EVENT, ClearPickUpRequest );
    }

    public void Show () {
        Util.ShowObject ( gameObject );
    }

    public void Hide () {
        Util.HideObject ( gameObject );
    }

    public void ShowAllImages () {
        for ( int i = 0 ; i < PileImages.Length ; i++ ) {
            Util.ShowObject ( PileImages[ i ].gameObject );
        }
    }

    /// <summary>
    /// Only the client's own DRAW state may draw, once: further taps wait for the next state or a
    /// server error.
    /// </summary>
    public void OnPointerClick ( PointerEventData eventData ) {
        if ( _pickUpRequested || GameGUI.Instance.GrabbedPiece != null ) {
            return;
        }
        if ( GameGUI.Instance.CurrentInGameState != InGameStateHandler.InGameState.DRAW || !GameGUI.Instance.ConfirmClientTurn () ) {
            return;
        }
        // A piece already taken this turn (from the discards) ends the draw.
        if ( Overlord.Instance.MatchData.ClientHasDrawnCard ) {
            return;
        }

        Util.Log ( "StackedPileZone: pick up new piece" );
        _pickUpRequested = true;
        Overlord.Instance.SendRequestPickUpNew ();
        LocalEventDispatcher.DispatchEvent_PlayOneShotSound ( Overlord.AudioData.Tap_SoundKey );
    }

    private void ClearPickUpRequest ( object arg0 ) {
        _pickUpRequested = false;
    }
}
