using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// The project's copy of the UI Extensions list element: drags its piece out of a board row and
    /// drops it into a board row (placed by where it lands) or a meld line. A piece in a meld line
    /// is not dragged; disabling the component stops dragging too.
    /// </summary>
    public class ReorderableListElement : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private BoardRow _boardRow;
        private PieceScript _pieceScript;
        private bool _isDragging;

        private Transform _startParent;
        private int _startIndex;
        private Vector3 _startPosition;

        private PieceScript PieceScript
        {
            get
            {
                if (_pieceScript == null)
                {
                    _pieceScript = GetComponent<PieceScript>();
                }

                return _pieceScript;
            }
        }

        public void Init(BoardRow boardRow)
        {
            _boardRow = boardRow;
        }

        /// <summary>
        /// A piece in a list (a meld line) stays there: it is no longer dragged from a row.
        /// </summary>
        public void Init(ReorderableList list)
        {
            _boardRow = null;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            _isDragging = _boardRow != null && _boardRow.IsDraggable && PieceScript != null;
            if (!_isDragging)
            {
                return;
            }

            _startParent = transform.parent;
            _startIndex = transform.GetSiblingIndex();
            _startPosition = transform.localPosition;

            // Drawn above the rows while dragged.
            if (_boardRow.DraggableArea != null)
            {
                transform.SetParent(_boardRow.DraggableArea, true);
                transform.SetAsLastSibling();
            }

            GameGUI.Instance.GrabbedPiece = PieceScript;
            LocalEventDispatcher.DispatchEvent_ToggleMagnifyingGlass(true);
            _boardRow.OnElementGrabbed.Invoke(EventStruct(null));
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (_isDragging)
            {
                // The game canvas has one world unit per screen pixel.
                transform.position = eventData.position;
            }
        }

        /// <summary>
        /// The row the piece came from always gets OnElementDropped (ending the grab); the row or
        /// list it lands in gets it too, and the row it left gets OnElementRemoved.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            if (!_isDragging)
            {
                return;
            }

            _isDragging = false;
            BoardRow fromRow = _boardRow;
            Vector3 dropPosition = eventData.position;

            // Back in place first, so that the row records where the piece was.
            transform.SetParent(_startParent, false);
            transform.SetSiblingIndex(_startIndex);
            transform.localPosition = _startPosition;

            GameObject hit = HitUnderPointer(eventData);
            ReorderableList toList = hit != null ? hit.GetComponentInParent<ReorderableList>() : null;
            BoardRow toRow = hit != null && toList == null ? hit.GetComponentInParent<BoardRow>() : null;

            if (toList != null && toList.Content != null)
            {
                int index = IndexAt(toList.Content, dropPosition.x);
                fromRow.RemovePieceFromList(PieceScript);
                transform.SetParent(toList.Content, false);
                transform.SetSiblingIndex(index);
                transform.position = dropPosition;
                Init(toList);
            }
            else if (toRow != null && toRow.IsDropable)
            {
                // BoardRow places the piece by its x in the row and pushes its neighbours aside.
                fromRow.RemovePieceFromList(PieceScript);
                transform.SetParent(toRow.transform, false);
                transform.position = dropPosition;
                toRow.AddPieceToRow(PieceScript);
            }
            else
            {
                // No list takes it: it stays where it was picked up, still in its row's list.
                toList = null;
                toRow = fromRow;
            }

            GameGUI.Instance.GrabbedPiece = null;

            if (toList != null)
            {
                toList.OnElementDropped.Invoke(EventStruct(toList));
            }
            else if (toRow != fromRow)
            {
                toRow.OnElementDropped.Invoke(EventStruct(null));
            }

            if (toRow != fromRow)
            {
                fromRow.OnElementRemoved.Invoke(EventStruct(null));
            }

            fromRow.OnElementDropped.Invoke(EventStruct(null));
        }

        private ReorderableList.ReorderableListEventStruct EventStruct(ReorderableList list)
        {
            return new ReorderableList.ReorderableListEventStruct { FromList = list, PieceScript = PieceScript };
        }

        /// <summary>
        /// The front object under the pointer that Unity's raycaster would hit: a graphic that is a
        /// raycast target, other than the dragged piece.
        /// </summary>
        private GameObject HitUnderPointer(PointerEventData eventData)
        {
            List<RaycastResult> hits = new List<RaycastResult>();
            if (EventSystem.current != null)
            {
                EventSystem.current.RaycastAll(eventData, hits);
            }
            else
            {
                hits.Add(eventData.pointerCurrentRaycast);
            }

            foreach (RaycastResult hit in hits)
            {
                if (hit.gameObject == null || hit.gameObject.transform.IsChildOf(transform))
                {
                    continue;
                }

                Graphic graphic = hit.gameObject.GetComponent<Graphic>();
                if (graphic != null && graphic.raycastTarget)
                {
                    return hit.gameObject;
                }
            }

            return null;
        }

        /// <summary>
        /// The sibling index for a drop at x: after every child lying at or left of it.
        /// </summary>
        private int IndexAt(Transform content, float x)
        {
            int index = 0;
            foreach (Transform child in content)
            {
                if (child != transform && child.position.x <= x)
                {
                    index++;
                }
            }

            return index;
        }
    }
}
