using System;
using System.Collections.Generic;
using com.renredex.goxlib.messages.rummyboard;
using UnityEngine;

/// <summary>
/// The lobby (MainMenuGUI's LOBBY state). Holds the lobby's screens and switches between them by
/// LobbyState: one screen is entered, the others exit; MAIN shows only the scroll area of buttons.
/// It also answers the lobby's events: back, tutorial, guest login, insufficient funds and the
/// money and Synevo rewards.
/// </summary>
public class LobbyScreenUI : ScreenUI
{
	public enum LobbyState
	{
		MAIN,
		ROOMS,
		PROFILE,
		BUY_CREDIT,
		BUY_ITEM,
		LEADERBOARDS,
		SETTINGS,
		TUTORIAL,
		GUEST_ACCESS,
		CONFIRM_EXIT
	}

	public RoomsScreenUI RoomsScreen;
	public ProfileScreenUI ProfileScreen;
	public SynevoShopScreenUI SynevoShopScreen;
	public ItemsShopScreenUI ItemsShopScreen;
	public LeaderboardsScreenUI LeaderboardsScreen;
	public SettingsScreenUI SettingsScreen;
	public TutorialScreenUI TutorialScreen;
	public GuestAccessScreenUI GuestAccessScreen;
	public ConfirmExitScreenUI ConfirmExitScreen;
	public PaymentsLoadingController PaymentsLoadingScreen;

	public OfferManager OffersManager;
	public DailyBonusManager DailyBonusManager;
	public CustomScrollArea CustomScrollArea;

	private LobbyState _currentLobbyState = LobbyState.MAIN;
	private Dictionary<LobbyState, ScreenUI> _states;
	private bool _tutorialReady;

	public Dictionary<LobbyState, ScreenUI> States
	{
		get
		{
			if (_states == null)
			{
				_states = new Dictionary<LobbyState, ScreenUI>
				{
					{ LobbyState.ROOMS, RoomsScreen },
					{ LobbyState.PROFILE, ProfileScreen },
					{ LobbyState.BUY_CREDIT, SynevoShopScreen },
					{ LobbyState.BUY_ITEM, ItemsShopScreen },
					{ LobbyState.LEADERBOARDS, LeaderboardsScreen },
					{ LobbyState.SETTINGS, SettingsScreen },
					{ LobbyState.TUTORIAL, TutorialScreen },
					{ LobbyState.GUEST_ACCESS, GuestAccessScreen },
					{ LobbyState.CONFIRM_EXIT, ConfirmExitScreen }
				};
			}
			return _states;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		EventManager.AddEventListener(EventManager.BACK_BUTTON, OnBackButton);
		EventManager.AddEventListener(EventManager.TUTORIAL, OnTutorial);
		EventManager.AddEventListener(EventManager.GUEST_LOGIN, OnGuestLogin);
		EventManager.AddEventListener(EventManager.INSUFFICIENT_FUNDS, OnInsufficientFunds);
		EventManager.AddEventListener(EventManager.REWARD_MONEY, OnRewardMoney);
		EventManager.AddEventListener(EventManager.REWARD_SYNEVO, OnRewardSynevo);
		EventManager.AddEventListener(EventManager.PAYMENTS_LOADING_TOGGLE, OnPaymentsLoadingToggle);
	}

	public override void EnterViewport(Action completeAction = null)
	{
		base.EnterViewport(completeAction);
		AnimateInScrollButtons();
	}

	/// <summary>
	/// Leaving the lobby closes whatever lobby screen is open.
	/// </summary>
	public override void ExitViewport(Action completeAction = null)
	{
		base.ExitViewport(completeAction);
		ChangeLobbyState(LobbyState.MAIN);
	}

	/// <summary>
	/// Back closes the open lobby screen; on the main lobby it asks to confirm the exit. A screen that
	/// closed itself counts as closed.
	/// </summary>
	public override void HandleBack()
	{
		ScreenUI screen;
		if (States.TryGetValue(_currentLobbyState, out screen) && screen.gameObject.activeSelf)
		{
			ChangeLobbyStateToMain();
		}
		else
		{
			ChangeLobbyState(LobbyState.CONFIRM_EXIT);
		}
	}

	private void ChangeLobbyState(LobbyState state)
	{
		Log("LOBBY STATE CHANGED: " + state);
		_currentLobbyState = state;
		foreach (var screen in States)
		{
			if (screen.Key == state)
			{
				screen.Value.EnterViewport();
			}
			else
			{
				screen.Value.ExitViewport();
			}
		}
	}

	public void ChangeLobbyStateToMain()
	{
		ChangeLobbyState(LobbyState.MAIN);
	}

	/// <summary>
	/// The rooms list takes the place of the scroll area; RoomsScreenUI shows it again when it leaves.
	/// </summary>
	public void ChangeLobbyStateToRooms()
	{
		Util.HideObject(CustomScrollArea.gameObject);
		ChangeLobbyState(LobbyState.ROOMS);
	}

	public void ChangeLobbyStateToProfileStats()
	{
		ProfileScreen.SelectedProfile = LocalUserData.UserPublicProfile;
		ProfileScreenUI.CurrentProfileSection = ProfileScreenUI.ProfileSection.STATS;
		ChangeLobbyState(LobbyState.PROFILE);
	}

	public void ChangeLobbyStateToBuySYNEVO()
	{
		SynevoShopScreenUI.CurrentSynevoShopSection = SynevoShopScreenUI.SynevoShopSection.SYNEVO;
		ChangeLobbyState(LobbyState.BUY_CREDIT);
	}

	public void ChangeLobbyStateToBuyChips()
	{
		SynevoShopScreenUI.CurrentSynevoShopSection = SynevoShopScreenUI.SynevoShopSection.CHIPS;
		ChangeLobbyState(LobbyState.BUY_CREDIT);
	}

	public void ChangeLobbyStateToBuyItem()
	{
		ChangeLobbyState(LobbyState.BUY_ITEM);
	}

	public void ChangeLobbyStateToLeaderboards()
	{
		ChangeLobbyState(LobbyState.LEADERBOARDS);
	}

	public void ChangeLobbyStateToSettings()
	{
		ChangeLobbyState(LobbyState.SETTINGS);
	}

	/// <summary>
	/// The tutorial's pages are built on first opening, with the welcome page while it is unseen.
	/// </summary>
	public void ChangeLobbyStateToTutorial()
	{
		if (!_tutorialReady)
		{
			TutorialScreen.Init(!Overlord.Get_HasSeenTutorialWelcome());
			_tutorialReady = true;
		}
		ChangeLobbyState(LobbyState.TUTORIAL);
	}

	public void InitOffers()
	{
		OffersManager.InitOffers();
	}

	public void AnimateInScrollButtons()
	{
		CustomScrollArea.AnimateIn();
	}

	private void OnBackButton(object arg0)
	{
		if (MainMenuGUI.Instance.CurrentUiState == MainMenuGUI.UIState.LOBBY)
		{
			HandleBack();
		}
	}

	private void OnTutorial(object arg0)
	{
		ChangeLobbyStateToTutorial();
	}

	private void OnGuestLogin(object arg0)
	{
		ChangeLobbyState(LobbyState.GUEST_ACCESS);
	}

	private void OnInsufficientFunds(object arg0)
	{
		if ((SynevoShopScreenUI.SynevoShopSection)arg0 == SynevoShopScreenUI.SynevoShopSection.SYNEVO)
		{
			ChangeLobbyStateToBuySYNEVO();
		}
		else
		{
			ChangeLobbyStateToBuyChips();
		}
	}

	/// <summary>
	/// Once the lobby is up, a bonus flies to its currency's menu button and stops being pending when
	/// it lands; before that it stays pending, and the lobby sequence replays it at its end.
	/// MainMenuGUI has already applied the total.
	/// </summary>
	private void OnRewardMoney(object arg0)
	{
		CMessageMoneyBonus bonus = (CMessageMoneyBonus)arg0;
		if (MainMenuGUI.IsInit)
		{
			Overlord.Instance.RewardAnimator.CurrencyAnimation(MenuButton(ButtonScript.ButtonCallbacks.CREDIT_CHIPS), false, bonus.money_bonus,
				() => LocalUserData.PendingMoney = null);
		}
	}

	private void OnRewardSynevo(object arg0)
	{
		CMessageSynevoBonus bonus = (CMessageSynevoBonus)arg0;
		if (MainMenuGUI.IsInit)
		{
			Overlord.Instance.RewardAnimator.CurrencyAnimation(MenuButton(ButtonScript.ButtonCallbacks.CREDIT_SYNEVO), true, bonus.synevo_bonus,
				() => LocalUserData.PendingSynevo = null);
		}
	}

	/// <summary>
	/// On while a store purchase is validated; the server's money or Synevo bonus turns it off.
	/// </summary>
	private void OnPaymentsLoadingToggle(object arg0)
	{
		if ((bool)arg0)
		{
			PaymentsLoadingScreen.EnterViewport();
		}
		else
		{
			PaymentsLoadingScreen.ExitViewport();
		}
	}

	private RectTransform MenuButton(ButtonScript.ButtonCallbacks type)
	{
		foreach (MonoBehaviour button in CustomScrollArea.TweenableButtons)
		{
			ButtonScript script = button.GetComponent<ButtonScript>();
			if (script != null && script.ButtonType == type)
			{
				return script.RectTransform;
			}
		}
		return null;
	}

	private void Log(object obj)
	{
		Util.Log("Lobby Screen " + obj);
	}
}
