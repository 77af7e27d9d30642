/*
 * Asks the player to confirm a switch. Yes puts GameGUI into the EXIT client state, and No closes
 * the screen. The other overrides only pass through to ScreenUI, and the sound keys are set in
 * SoundSetup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfimSwitchStatusScreenUI : ScreenUI
{
    public Button YesConfirmButton;
    public Button NoConfirmButton;

    protected override void Awake()
    {
        base.Awake();

        // The listeners are added in Awake after base.Awake, so both buttons work from the first
        // time the screen is shown.
        YesConfirmButton.onClick.AddListener(YesConfirmSwitch);
        // No uses the screen's own HandleBack, so declining behaves like the back action.
        NoConfirmButton.onClick.AddListener(HandleBack);
    }

    protected override void SoundSetup()
    {
        base.SoundSetup();
        AnimateIn_SoundKey = Overlord.AudioData.ConfirmSwitchScreen_AnimateIn_SoundKey;
        AnimateOut_SoundKey = Overlord.AudioData.ConfirmSwitchScreen_AnimateOut_SoundKey;
    }


    public void YesConfirmSwitch()
    {
        GameGUI.Instance.SetClientState(GameGUI.ClientStates.EXIT);
    }

    public override void EnterViewport(System.Action completeAction = null)
    {
        base.EnterViewport(completeAction);
    }

    public override void OnComplete(System.Action completeAction)
    {
        base.OnComplete(completeAction);
    }

    public override void ExitViewport(System.Action completeAction = null)
    {
        base.ExitViewport(completeAction);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void HandleBack()
    {
        base.HandleBack();
    }


}
