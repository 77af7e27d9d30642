using DG.Tweening;
using UnityEngine;

	/// <summary>
	/// Used to keep track of discarded pieces.
	/// </summary>
	public class SeatDiscard : MonoBehaviour
	{
        /// <summary>
        /// Cached on first access; the setter allows overriding it.
        /// </summary>
        private RectTransform _rectTransform;

        public RectTransform RectTransform
        {
            get
            {
                if (_rectTransform == null) _rectTransform = GetComponent<RectTransform>();
                return _rectTransform;
            }
            set
            {
                _rectTransform = value;
            }
        }

		public PieceScript DiscardPiece;

	    void Start()
	    {
	    }

	    void Update()
	    {
	    }

		/// <summary>
		/// Gets the piece holder position.
		/// </summary>
		/// <returns>The piece holder position.</returns>
		public Vector3 GetPieceHolderPosition()
		{
			// Needs DiscardPiece assigned; the position is in world space.
			return DiscardPiece.RectTransform.position;
		}

		/// <summary>
		/// Hide the DiscardPiece.
		/// </summary>
		public void Hide()
		{
			DiscardPiece.Hide();
		}
	}
