/*
 * A serializable snapshot of a board check. It records whether a piece is broken, a closing result
 * code, and the lists of meld groups and pending melds.
 */
using System.Collections.Generic;

[System.Serializable]
public class BoardStatus
{
	public bool HasBrokenPiece;
	public PieceScript _brokenPiece;
	public PieceScript BrokenPiece
	{
		get
		{
			return _brokenPiece;
		}
		set
		{
			_brokenPiece = value;
			// Setting BrokenPiece keeps HasBrokenPiece in step, but a direct write to the public
			// _brokenPiece field does not update it.
			HasBrokenPiece = (_brokenPiece != null);
		}
	}
	
	public enum ClosingError
	{
		CLOSING_BAD_GROUPS_LENGTH, CLOSING_BAD_GROUPS_FORMAT, CLOSING_BAD_GROUPS_NO_CLOSING, CLOSING_OK
	}

	public ClosingError	Error;

	
	public List<List<PieceScript>> BoardMeldGroupsList;
	public List<List<PieceScript>> PendingMelds;

	public bool HasPendingMelds
	{
		get
		{
			return PendingMelds != null && PendingMelds.Count > 0;
		}
	}
}
