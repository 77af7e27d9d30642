/*
 * A screen that starts out hidden by animating out in Start and closes the same way when its close
 * button is clicked. Its view component is fetched from Container on first use and then cached.
 * The animation overrides only pass through to ScreenUI.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using SimpleJSON;

public class SMSInstructionsScreen : ScreenUI
{
    public Button CloseButton;

    SMSInstructionsScreenView _smsInstructionsScreenView;
    public SMSInstructionsScreenView SMSInstructionsScreenView
    {
        get { if (_smsInstructionsScreenView == null) { _smsInstructionsScreenView = Container.GetComponent<SMSInstructionsScreenView>(); } return _smsInstructionsScreenView; }
        set { _smsInstructionsScreenView = value; }
    }

    // Use this for initialization
    void Start()
    {
        AnimateOut(Hide);

        CloseButton.onClick.AddListener(OnCloseClick);

    }

    void OnCloseClick()
    {
        AnimateOut(Hide);
    }

    void Update()
    {
    }

    public override void AnimateIn(Action completeAction = null)
    {
        base.AnimateIn(completeAction);
    }

    public override void AnimateOut(Action completeAction = null)
    {
        base.AnimateOut(completeAction);
    }
}
