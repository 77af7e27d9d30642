using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lock screen: a notice over everything, for server errors and lost connections. Overlord sets
/// ErrorBehavior then ErrorType from each error, which shows the error's text (its I2 term, else
/// the code); ExtraText adds a line. While it shows, MainMenuGUI holds its screen changes. A fatal
/// error cannot be closed: its button quits the app. An unlock error only closes the lock screen.
/// </summary>
public class LockScreenUI : MonoBehaviour
{
	public enum ErrorBehaviors
	{
		NORMAL,
		FATAL,
		UNLOCK
	}

	public GameObject Panel;
	public TextMeshProUGUI MessageDisplay;
	public Button CloseButton;

	private const string SERVER_DISCONNECT = "STR_SERVER_DISCONNECT";
	private const string SERVER_SHUTDOWN = "STR_SERVER_SHUTDOWN";

	private string _errorBehavior;
	private string _errorType;
	private string _extraText = string.Empty;
	private string _message = string.Empty;
	private ErrorBehaviors _currentBehavior = ErrorBehaviors.NORMAL;
	private bool _visible;

	public ErrorBehaviors CurrentBehavior
	{
		get { return _currentBehavior; }
		set { _currentBehavior = value; }
	}

	public bool Visible
	{
		get { return _visible; }
	}

	/// <summary>
	/// The server's behaviour code: EF fatal, UN unlock, anything else normal.
	/// </summary>
	public string ErrorBehavior
	{
		get { return _errorBehavior; }
		set
		{
			_errorBehavior = value;
			switch (value)
			{
				case DataValues.ERR_BHV_FATAL:
					CurrentBehavior = ErrorBehaviors.FATAL;
					break;
				case DataValues.ERR_BHV_UNLOCK:
					CurrentBehavior = ErrorBehaviors.UNLOCK;
					break;
				default:
					CurrentBehavior = ErrorBehaviors.NORMAL;
					break;
			}
		}
	}

	public string ErrorType
	{
		get { return _errorType; }
		set
		{
			_errorType = value;
			if (CurrentBehavior == ErrorBehaviors.UNLOCK)
			{
				ExitViewport();
				return;
			}
			ShowMessage(value, value);
		}
	}

	public string ExtraText
	{
		get { return _extraText; }
		set
		{
			_extraText = value ?? string.Empty;
			UpdateDisplay();
		}
	}

	private void Awake()
	{
		CloseButton.onClick.AddListener(OnClose);
		if (!_visible)
		{
			Panel.SetActive(false);
		}
	}

	private void OnDestroy()
	{
		// A lock screen gone with its scene must not keep the menu locked.
		if (_visible)
		{
			MainMenuGUI.IsLocked = false;
		}
	}

	public void EnterViewport()
	{
		_visible = true;
		Panel.SetActive(true);
		MainMenuGUI.IsLocked = true;
	}

	public void ExitViewport()
	{
		_visible = false;
		Panel.SetActive(false);
		MainMenuGUI.IsLocked = false;
	}

	public void ServerDisconnect()
	{
		CurrentBehavior = ErrorBehaviors.NORMAL;
		ShowMessage(SERVER_DISCONNECT, "Connection to the server was lost.");
	}

	public void ServerShutDown()
	{
		CurrentBehavior = ErrorBehaviors.NORMAL;
		ShowMessage(SERVER_SHUTDOWN, "The server is shutting down. Please try again later.");
	}

	private void ShowMessage(string term, string fallback)
	{
		if (!LocalizationManager.TryGetTermTranslation(term, out _message) || string.IsNullOrEmpty(_message))
		{
			_message = fallback;
		}
		_extraText = string.Empty;
		UpdateDisplay();
		Util.Log("Lock Screen: " + MessageDisplay.text);
		EnterViewport();
	}

	private void UpdateDisplay()
	{
		MessageDisplay.text = string.IsNullOrEmpty(_extraText) ? _message : _message + "\n" + _extraText;
	}

	private void OnClose()
	{
		if (CurrentBehavior == ErrorBehaviors.FATAL)
		{
			Application.Quit();
		}
		else
		{
			ExitViewport();
		}
	}
}
