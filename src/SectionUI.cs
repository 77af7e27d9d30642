using System;
using UnityEngine;

/// <summary>
/// Base of the tabs inside a screen (profile, shop and tutorial sections). AssignedButton is the
/// tab's button; the owning screen enters the chosen section and exits the others.
/// </summary>
public class SectionUI : MonoBehaviour
{
	public BtnGoToSectionUI AssignedButton;

	protected virtual void Awake()
	{
	}

	public virtual void EnterViewport(Action completeAction = null)
	{
		Show();
		if (completeAction != null)
		{
			completeAction();
		}
	}

	public virtual void ExitViewport(Action completeAction = null)
	{
		Hide();
		if (completeAction != null)
		{
			completeAction();
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
