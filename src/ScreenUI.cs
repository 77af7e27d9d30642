using System;
using System.Text;
using DG.Tweening;
using RektTransform;
using UnityEngine;

/// <summary>
/// Base of the menu and table screens. Entering the viewport shows the screen and slides its
/// Container in from the right with the screen's sound; leaving slides it back out, then hides it.
/// Showing and hiding act on the Container, so a screen with its own "Container" child stays
/// active, and can be found, while hidden.
/// </summary>
public class ScreenUI : MonoBehaviour
{
	protected string AnimateIn_SoundKey = string.Empty;
	protected string AnimateOut_SoundKey = string.Empty;

	protected StringBuilder LocalStringBuilder;

	private RectTransform _container;

	/// <summary>
	/// The part that moves and hides: the child named "Container", or the screen itself.
	/// </summary>
	public RectTransform Container
	{
		get
		{
			if (_container == null)
			{
				_container = transform.Find("Container") as RectTransform;
			}
			if (_container == null)
			{
				_container = GetComponent<RectTransform>();
			}
			return _container;
		}
	}

	protected virtual void Awake()
	{
		SoundSetup();
	}

	protected virtual void SoundSetup()
	{
		AnimateIn_SoundKey = string.Empty;
		AnimateOut_SoundKey = string.Empty;
	}

	public virtual void EnterViewport(Action completeAction = null)
	{
		PlaySound(AnimateIn_SoundKey);
		AnimateIn(completeAction);
	}

	/// <summary>
	/// A screen that is already hidden only runs completeAction, without sound or movement.
	/// </summary>
	public virtual void ExitViewport(Action completeAction = null)
	{
		if (!Container.gameObject.activeSelf)
		{
			OnComplete(completeAction);
			return;
		}

		PlaySound(AnimateOut_SoundKey);
		AnimateOut(completeAction);
	}

	public virtual void AnimateIn(Action completeAction = null)
	{
		Show();
		Container.DOKill();
		Container.localPosition = new Vector3(Container.GetWidth(), Container.localPosition.y);
		Container.DOLocalMoveX(0f, DataValues.SCREEN_ANIM_DELAY).SetEase(Ease.InOutQuint).OnComplete(() => OnComplete(completeAction));
	}

	public virtual void AnimateOut(Action completeAction = null)
	{
		Container.DOKill();
		Container.DOLocalMoveX(Container.GetWidth(), DataValues.SCREEN_ANIM_DELAY).SetEase(Ease.InOutQuint).OnComplete(() =>
		{
			Hide();
			OnComplete(completeAction);
		});
	}

	public virtual void OnComplete(Action completeAction)
	{
		if (completeAction != null)
		{
			completeAction();
		}
	}

	public virtual void Show()
	{
		Container.gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		Container.gameObject.SetActive(false);
	}

	/// <summary>
	/// Back closes the screen; screens whose back goes elsewhere override this.
	/// </summary>
	public virtual void HandleBack()
	{
		ExitViewport();
	}

	public virtual void PlaySound(string soundKey)
	{
		if (!string.IsNullOrEmpty(soundKey))
		{
			LocalEventDispatcher.DispatchEvent_PlayOneShotSound(soundKey);
		}
	}
}
