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
		transform.DOKill();
		transform.localScale = Vector3.zero;
		transform.DOScale(Vector3.one, DataValues.SCREEN_ANIM_DELAY).SetEase(Ease.InOutBack);
	}

	public void Hide()
	{
		transform.DOKill();
		gameObject.SetActive(false);
	}
}
