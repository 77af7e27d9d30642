using DG.Tweening;
using UnityEngine;

/// <summary>
/// A lobby button inside a CustomScrollArea that can be shown with a pop or taken out of the row.
/// </summary>
public class TweenedScrollButton : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
		PopIn(transform);
	}

	/// <summary>
	/// Scales the target from nothing up to full size (also the room rows and the shop tiles).
	/// </summary>
	public static Tweener PopIn(Transform target)
	{
		target.DOKill();
		target.localScale = Vector3.zero;
		return target.DOScale(Vector3.one, DataValues.SCREEN_ANIM_DELAY).SetEase(Ease.InOutBack);
	}

	public void Hide()
	{
		transform.DOKill();
		gameObject.SetActive(false);
	}
}
