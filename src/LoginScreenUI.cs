using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login screen (MainMenuGUI's LOGIN state): guest and Facebook login buttons, and a notice
/// shown while the app version is checked against the backend.
/// </summary>
public class LoginScreenUI : ScreenUI
{
	public Button GuestLoginButton;
	public Button FacebookLoginButton;
	public GameObject CheckAppVersionDisplay;

	protected override void Awake()
	{
		base.Awake();
		GuestLoginButton.onClick.AddListener(() => MainMenuGUI.Instance.LoginAsGuest());
		FacebookLoginButton.onClick.AddListener(() => MainMenuGUI.Instance.LoginFacebook());
	}

	/// <summary>
	/// Login waits for the version check: the buttons hide until DisableCheckAppVersion.
	/// </summary>
	public void EnableCheckAppVersion()
	{
		Util.ShowObject(CheckAppVersionDisplay);
		Util.HideObject(GuestLoginButton.gameObject);
		Util.HideObject(FacebookLoginButton.gameObject);
	}

	public void DisableCheckAppVersion()
	{
		Util.HideObject(CheckAppVersionDisplay);
		Util.ShowObject(GuestLoginButton.gameObject);
		Util.ShowObject(FacebookLoginButton.gameObject);
	}

	/// <summary>
	/// Back on the first screen leaves the app.
	/// </summary>
	public override void HandleBack()
	{
		MainMenuGUI.Instance.QuitApp();
	}
}
