/*
 * Screen that passes entry and exit straight to ScreenUI. Its OnComplete override has an empty
 * body, so the completeAction passed to it is never run here.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class PaymentsLoadingController : ScreenUI
{
    public override void EnterViewport(Action completeAction = null)
    {
        base.EnterViewport(completeAction);
    }

    public override void ExitViewport(Action completeAction = null)
    {
        base.ExitViewport(completeAction);
    }

    public override void OnComplete(Action completeAction)
    {

    }
}
