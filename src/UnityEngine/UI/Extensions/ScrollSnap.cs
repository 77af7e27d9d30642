/*
 * Steps to a neighbouring page by writing the ScrollRect's normalized horizontal position
 * directly, with no tween, then tells listeners the new page. The page count is the content's
 * child count, so adding or removing children changes where every page sits.
 */
using System;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// The project's copy of the UI Extensions scroll snap: pages a horizontal ScrollRect one
    /// content child at a time. The page is read back from the scroll position.
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollSnap : MonoBehaviour
    {
        /// <summary>
        /// Raised with the 0-based page only after NextScreen or PreviousScreen moves; dragging by
        /// hand does not raise it.
        /// </summary>
        public event Action<int> onPageChange;

        private ScrollRect _scrollRect;

        private ScrollRect ScrollRect
        {
            get
            {
                if (_scrollRect == null)
                {
                    _scrollRect = GetComponent<ScrollRect>();
                }

                return _scrollRect;
            }
        }

        private int Pages
        {
            get
            {
                return ScrollRect.content != null ? ScrollRect.content.childCount : 0;
            }
        }

        private int CurrentPage
        {
            get
            {
                // With 5 pages and a position of 0.6, 0.6 × 4 = 2.4 rounds to page 2; with one
                // page or none it is 0, avoiding a zero span.
                return Pages > 1 ? Mathf.RoundToInt(ScrollRect.horizontalNormalizedPosition * (Pages - 1)) : 0;
            }
        }

        public void NextScreen()
        {
            GoToScreen(CurrentPage + 1);
        }

        public void PreviousScreen()
        {
            GoToScreen(CurrentPage - 1);
        }

        private void GoToScreen(int page)
        {
            // A step before the first or past the last page is dropped, and no event fires.
            if (page < 0 || page >= Pages)
            {
                return;
            }

            // Page 2 of 5 maps to 2 / 4 = 0.5.
            ScrollRect.horizontalNormalizedPosition = Pages > 1 ? (float)page / (Pages - 1) : 0f;

            if (onPageChange != null)
            {
                onPageChange(page);
            }
        }
    }
}
