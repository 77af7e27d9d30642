/*
 * A guest-access message screen. In Awake, the Facebook button gets a ButtonScript set to
 * FACEBOOK_CONNECT. Leaving the screen in the lobby without a Facebook login requests an
 * interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GuestAccessScreenUI : ScreenUI
{
    public TextMeshProUGUI DisplayMessage;
    public Button FacebookLoginButton;

    protected override void Awake()
    {
        base.Awake();

        // The component is added at runtime each time Awake runs, so the button's action comes
        // from ButtonScript rather than from a listener added here.
        ButtonScript buttonFacebookConnect = FacebookLoginButton.gameObject.AddComponent<ButtonScript>();
        buttonFacebookConnect.ButtonType = ButtonScript.ButtonCallbacks.FACEBOOK_CONNECT;
    }

    protected override void SoundSetup()
    {
        base.SoundSetup();
        AnimateIn_SoundKey = Overlord.AudioData.GuestScreen_AnimateIn_SoundKey;
        AnimateOut_SoundKey = Overlord.AudioData.GuestScreen_AnimateOut_SoundKey;
    }


    private void Start()
    {
    }

    public void OnFacebook()
    {
        LocalEventDispatcher.DispatchEvent_UserLogoutFacebook();
    }

    private void Update()
    {
    }

    public override void ExitViewport(System.Action completeAction = null)
    {
        base.ExitViewport(completeAction);

        // Both checks must hold: the login was not through Facebook and the lobby scene is active.
        if (Overlord.Instance.LoginFromFacebook == false
            && Overlord.IsLobbyScene() == true)
        {
            Overlord.Instance.RequestThenShowInterstitial();
        }
    }

    public override void EnterViewport(System.Action completeAction = null)
    {
        base.EnterViewport(completeAction);


    }
}
