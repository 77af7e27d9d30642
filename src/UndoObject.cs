/*
 * One undoable player action. It holds the action kind (trump, steal, break, meld or discard), the
 * pieces, pickups and board moves involved, a steal record, an ID, a game state, an optional
 * temporary meld line, and a callback.
 */
using System;
using System.Collections.Generic;
using com.renredex.goxlib.model.rummyboard;

public class UndoObject
{
	public enum UndoType
	{
		UNDO_TRUMP, UNDO_STEAL, UNDO_BREAK, UNDO_MELD, UNDO_DISCARD
	}

	public UndoType				Type;
	public PieceScript			DiscardPiece;
	public PieceScript			BreakPrimaryPiece;
	public List<PieceScript>	Meld;
	public List<PieceScript>	Pickups;
	/// <summary>
	/// Pickups and their board duplicates are kept as two separate lists.
	/// </summary>
	public List<PieceScript>	PickupsBoardDuplicates;
	public CStealS				Steal;
	public List<BoardPieceMove>	BoardPieceMoves;
	public string				ID;

	private InGameStateHandler.InGameState _gameState;

	/// <summary>
	/// The callback receives the UndoObject itself, so a single handler can serve many records.
	/// </summary>
	public Action<UndoObject>	UndoAction;

	private MeldLine _tempMeldLine;

	public InGameStateHandler.InGameState GameState
	{
		get
		{
			return _gameState;
		}
		set
		{
			_gameState = value;
		}
	}

	public MeldLine TempMeldLine
	{
		get
		{
			return _tempMeldLine;
		}
		set
		{
			_tempMeldLine = value;
		}
	}
}
