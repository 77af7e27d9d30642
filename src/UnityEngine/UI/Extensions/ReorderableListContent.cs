namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// The project's copy of the UI Extensions list content: the pieces already in a board row's
    /// content are handed to that row.
    /// </summary>
    public class ReorderableListContent : MonoBehaviour
    {
        public void Init(BoardRow boardRow)
        {
            foreach (Transform child in transform)
            {
                PieceScript piece = child.GetComponent<PieceScript>();
                if (piece != null)
                {
                    piece.ReorderableListElementComponent.Init(boardRow);
                }
            }
        }
    }
}
