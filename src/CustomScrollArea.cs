using System.Collections;
using DG.Tweening;
using RektTransform;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A horizontal scroll of buttons (the lobby's menu buttons, or the room rows). TweenableButtons are
/// the scripts on those buttons, TweenedScrollButton or TweenedRoomScrollButton.
/// </summary>
public class CustomScrollArea : MonoBehaviour
{
	public ScrollRect ScrollRect;
	public MonoBehaviour[] TweenableButtons;

	/// <summary>
	/// The shown buttons pop in one after the other; hidden ones stay hidden.
	/// </summary>
	public void AnimateIn()
	{
		for (int i = 0; i < TweenableButtons.Length; i++)
		{
			Transform button = TweenableButtons[i].transform;
			if (!button.gameObject.activeSelf)
			{
				continue;
			}
			TweenedScrollButton.PopIn(button).SetDelay(i * DataValues.COROUTINE_PARSE_INTERVAL);
		}
	}

	/// <summary>
	/// Scrolls so that the second button sits in the middle of the view, after waiting the given
	/// number of frames for the layout.
	/// </summary>
	public IEnumerator CenterSecondScrollItemEnumerator(int framesToWait)
	{
		for (int i = 0; i < framesToWait; i++)
		{
			yield return null;
		}

		if (TweenableButtons.Length < 2)
		{
			yield break;
		}

		float viewWidth = ((RectTransform)ScrollRect.transform).GetWidth();
		float scrollWidth = ScrollRect.content.GetWidth() - viewWidth;
		if (scrollWidth <= 0f)
		{
			yield break;
		}

		float itemCenter = TweenableButtons[1].transform.localPosition.x;
		ScrollRect.horizontalNormalizedPosition = Mathf.Clamp01((itemCenter - viewWidth / 2f) / scrollWidth);
	}
}
