using System;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// The project's copy of the UI Extensions re-orderable list: a list of pieces that a piece
    /// dragged from the board can be dropped into. MeldLine derives from it.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    [DisallowMultipleComponent]
    public class ReorderableList : MonoBehaviour
    {
        [Serializable]
        public class ReorderableListHandler : UnityEvent<ReorderableListEventStruct>
        {
        }

        /// <summary>
        /// What a list or board row event is about. FromList is the list raising the event (on a
        /// drop the piece is already in its Content); it is null on a board row's events.
        /// </summary>
        public struct ReorderableListEventStruct
        {
            public ReorderableList FromList;
            public PieceScript PieceScript;
        }

        [Tooltip("Child container with re-orderable items in a layout group")]
        public RectTransform ContentLayout;

        [Header("UI Re-orderable Events")]
        public ReorderableListHandler OnElementDropped = new ReorderableListHandler();

        public RectTransform Content
        {
            get
            {
                return ContentLayout;
            }
        }

        public virtual void Awake()
        {
            if (ContentLayout == null)
            {
                Debug.LogError("You need to have a child LayoutGroup content set for the list: " + name, gameObject);
            }
        }
    }
}
