/*
 * Confirms quitting the app. Yes calls MainMenuGUI's QuitApp, and No goes back through HandleBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmExitScreenUI : ScreenUI
{
    public Button YesButton, NoButton;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void SoundSetup()
    {
        base.SoundSetup();
        AnimateIn_SoundKey = Overlord.AudioData.ConfirmExitScreen_AnimateIn_SoundKey;
        AnimateOut_SoundKey = Overlord.AudioData.ConfirmExitScreen_AnimateOut_SoundKey;
    }

    /// <summary>
    /// Buttons are wired in Start, not in Awake.
    /// </summary>
    private void Start()
    {
        YesButton.onClick.AddListener(OnYes);
        NoButton.onClick.AddListener(OnNo);
    }

    public void OnNo()
    {
        HandleBack();
    }

    public void OnYes()
    {
        MainMenuGUI.Instance.QuitApp();
    }

    public override void EnterViewport(System.Action completeAction = null)
    {
        base.EnterViewport(completeAction);

        // The banner ad is hidden only after base entry starts; ExitViewport dispatches
        // SHOW_BANNER_AD after base exit to bring it back.
        LocalEventDispatcher.DispatchEvent(EventManager.HIDE_BANNER_AD, null);
    }

    public override void ExitViewport(System.Action completeAction = null)
    {
        base.ExitViewport(completeAction);

        LocalEventDispatcher.DispatchEvent(EventManager.SHOW_BANNER_AD, null);
    }
}
