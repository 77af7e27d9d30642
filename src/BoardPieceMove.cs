/*
 * Holds one piece, the board row holding it, and its position; UndoObject keeps a list of these.
 */
using UnityEngine;

public class BoardPieceMove
{
	public PieceScript	Piece;
	public BoardRow		BoardParent;
	public Vector3		PiecePosition;
}
