/*
 * The stats section enters and leaves by plain Show and Hide calls, and completeAction is never
 * invoked.
 */
using System;
using UnityEngine;

public class Stats_ProfileSectionUI : ProfileSectionUI
{
	public override void ExitViewport(Action completeAction = null)
	{
		Hide();
	}

	public override void EnterViewport(Action completeAction = null)
	{
		Show();
	}
}
