/// <summary>
/// The client's step within a hand. GameGUI.CurrentInGameState holds the current one and raises
/// IN_GAME_STATE with it on every change.
/// </summary>
public static class InGameStateHandler
{
    public enum InGameState
    {
        // The client's turn: a piece must be taken from the stack or the discards.
        DRAW,
        // The client has its piece: it may meld, then discarding a piece ends the turn.
        DISCARD,
        MELD,
        // Not the client's turn, or no hand running.
        IDLE
    }
}
