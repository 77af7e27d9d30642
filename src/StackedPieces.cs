using UnityEngine;

/// <summary>
/// The pile of pieces shown while the discards are stacked back into the draw pile
/// (PrefabData.StackedPiecesPile). AnimationManager keeps them and destroys them on reset.
/// </summary>
public class StackedPieces : MonoBehaviour {

    /// <summary>
    /// Safe to call again on a pile already destroyed.
    /// </summary>
    public void DestroyItself () {
        if ( this ) {
            Destroy ( gameObject );
        }
    }
}
