using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start {
    public static partial class GameSetup {
        /// <summary>Rooms the lobby lists: one row per stake the session can send.</summary>
        public const int RoomRows = 6;

        /// <summary>MainMenuScene: camera, Overlord's object, and the menu canvas with its screens.</summary>
        static void BuildMainMenuScene() {
            Camera();

            // Overlord's own references are resolved by its getters (components on its object,
            // tagged canvases, prefabs), so the scene leaves them empty.
            var overlordObject = new GameObject("Overlord");
            overlordObject.AddComponent<AudioManager>();
            overlordObject.AddComponent<FacebookWrapper>();
            var overlord = overlordObject.AddComponent<Overlord>();
            foreach (var field in new[] { "_magnifyGlass", "_mainCanvas", "_mainMenuCanvas", "_lockScreen", "_loadingScreen",
                                          "_rewardAnimator", "_facebookManager", "_audioManager", "_inputModule" }) {
                Put(overlord, field, null);
            }

            var canvas = Node("MainMenuCanvas", null);
            canvas.tag = "MainMenuCanvas";
            canvas.AddComponent<Canvas>();
            var gui = canvas.AddComponent<MainMenuGUI>();
            Put(gui, "MainCanvas", canvas.GetComponent<RectTransform>());
            CompleteControls(canvas);
            DebugPanel(gui);

            Part<LoginScreenUI>(canvas.transform, "LoginScreen");
            var lobby = Part<LobbyScreenUI>(canvas.transform, "LobbyScreen");
            CompleteControls(canvas);
            Lobby(lobby);
            Part<GlobalLocalizationParametters>(canvas.transform, "LocalizationParameters");
            // The signal bar: its image is the blank the engine made for its field.
            Part<ServerSignalStrength>(canvas.transform, "ServerSignalStrength");
            // The SMS payment instructions: the view sits on the screen's own (moving) object.
            // The SMS screen hides its Container child, so SMSPayments can still find it while hidden.
            var sms = Node("SMSInstructionsScreen", canvas.transform);
            Part<SMSInstructionsScreenView>(sms.transform, "Container");
            sms.AddComponent<SMSInstructionsScreen>();
            // The achievement share notices.
            Put(Part<SharesNotificationController>(canvas.transform, "SharesNotifications"), "NotificationPrefab",
                Prefab("ShareNotification", typeof(LayoutElement), typeof(ShareNotification)));
            CompleteControls(canvas);
        }

        static void Camera() {
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>().orthographic = true;
        }

        /// <summary>The debug login panel: id/token presets in their server's panel, server buttons, login button.</summary>
        static void DebugPanel(MainMenuGUI gui) {
            Preset(gui.Login_live_41, gui.LiveCredentials, "41", "1");
            Preset(gui.Login_live_49, gui.LiveCredentials, "49", "1");
            Preset(gui.Login_test_41, gui.TestCredentials, "41", "1");
            Preset(gui.Login_test_70, gui.TestCredentials, "70", "1");
            // The server buttons' hosts point at this machine.
            var servers = Node("Servers", gui.transform);
            foreach (EasyConnect.ConnectTo to in System.Enum.GetValues(typeof(EasyConnect.ConnectTo))) {
                var button = Part<Button>(servers.transform, "Connect_" + to);
                var connect = button.gameObject.AddComponent<EasyConnect>();
                connect.Connect = to;
                connect.Host.text = "127.0.0.1";
            }
            Part<Button>(gui.transform, "LoginButton").onClick.AddListener(gui.Login);
        }

        static void Preset(EasyLoginBtn button, GameObject panel, string id, string token) {
            button.transform.SetParent(panel.transform, false);
            button.gameObject.AddComponent<Button>();
            button.Login_ID_Value.text = id;
            button.Login_TKN_Value.text = token;
        }

        /// <summary>The lobby: its screens are the blanks the engine made for its fields, wired here.</summary>
        static void Lobby(LobbyScreenUI lobby) {
            MenuButtons(lobby);
            Rooms(lobby.RoomsScreen);
            Leaderboards(lobby.LeaderboardsScreen);
            ProfileSections(lobby.ProfileScreen);
            Shops(lobby);
            Settings(lobby.SettingsScreen);
            Tutorial(lobby.TutorialScreen);
            Offers(lobby.OffersManager);
            // The payments loading screen is saved hidden; the payment toggle shows it.
            lobby.PaymentsLoadingScreen.Hide();
            // Each lobby screen has its back button.
            foreach (var screen in lobby.States.Values) {
                Node("BackButton", screen.transform).AddComponent<BackButtonScript>();
            }
        }

        static void MenuButtons(LobbyScreenUI lobby) {
            var area = lobby.CustomScrollArea;
            var types = new[] {
                ButtonScript.ButtonCallbacks.QUICK_PLAY, ButtonScript.ButtonCallbacks.ROOMS, ButtonScript.ButtonCallbacks.PROFILE,
                ButtonScript.ButtonCallbacks.CREDIT_SYNEVO, ButtonScript.ButtonCallbacks.CREDIT_CHIPS, ButtonScript.ButtonCallbacks.ITEMS,
                ButtonScript.ButtonCallbacks.LEADERBOARDS, ButtonScript.ButtonCallbacks.SETTINGS, ButtonScript.ButtonCallbacks.TUTORIAL,
                ButtonScript.ButtonCallbacks.FACEBOOK_CONNECT, ButtonScript.ButtonCallbacks.FB_INVITE_FRIENDS
            };
            var buttons = new MonoBehaviour[types.Length + 1];
            for (int i = 0; i < types.Length; i++) {
                var button = Node("Button_" + types[i], area.ScrollRect.content);
                button.AddComponent<Image>();
                button.AddComponent<ButtonScript>().ButtonType = types[i];
                buttons[i] = button.AddComponent<TweenedScrollButton>();
                // The label follows the language, from the regional strings.
                var label = Part<TextMeshProUGUI>(button.transform, "Label");
                label.gameObject.AddComponent<LanguageText>()._textTag = types[i].ToString();
            }
            buttons[types.Length] = lobby.OffersManager.ContaineRectTransform.gameObject.AddComponent<TweenedScrollButton>();
            area.TweenableButtons = buttons;
        }

        static void Rooms(RoomsScreenUI rooms) {
            var rows = new MonoBehaviour[RoomRows];
            for (int i = 0; i < RoomRows; i++) {
                rows[i] = Part<TweenedRoomScrollButton>(rooms.RoomsContainer, "Room_" + (i + 1));
            }
            rooms.RoomsButtonScrollArea.TweenableButtons = rows;
        }

        static void Leaderboards(LeaderboardsScreenUI leaderboards) {
            Put(leaderboards, "LeaderboardEntryPrefab", Prefab("LeaderboardEntry", typeof(LayoutElement), typeof(LeaderboardEntry)));
        }

        static GameObject AchievementPrefab() {
            return Prefab("Achievement", typeof(LayoutElement), typeof(AchievementImage));
        }

        static GameObject ShopItemPrefab() {
            var go = Prefab("ShopItem", typeof(LayoutElement), typeof(ShopItem));
            go.GetComponent<LayoutElement>().preferredWidth = 200;
            return go;
        }

        static void Shops(LobbyScreenUI lobby) {
            ItemsShopSections(lobby.ItemsShopScreen.transform);
            foreach (SynevoShopScreenUI.SynevoShopSection section in System.Enum.GetValues(typeof(SynevoShopScreenUI.SynevoShopSection))) {
                var s = Part<SynevoShopSectionUI>(lobby.SynevoShopScreen.transform, "Section_" + section);
                s.Section = section;
                Tabs(lobby.SynevoShopScreen.transform, s);
            }
        }

        static void Settings(SettingsScreenUI settings) {
            var isos = new[] { DataValues.ENGLISH_ISO, DataValues.GERMAN_ISO, DataValues.RUSSIAN_ISO,
                               DataValues.TURKISH_ISO, DataValues.SPANISH_ISO, DataValues.ROMANIAN_ISO };
            var buttons = new LanguageButton[isos.Length];
            for (int i = 0; i < isos.Length; i++) {
                buttons[i] = Part<LanguageButton>(settings.transform, "Language_" + isos[i]);
                buttons[i].LanguageIso = isos[i];
            }
            settings.LanguageButtons = buttons;
            // The dropdown lists I2's languages.
            settings.LanguageDropDown.gameObject.AddComponent<I2.Loc.SetLanguageDropdown>();
        }

        static void Tutorial(TutorialScreenUI tutorial) {
            tutorial.SubScreensContainer.gameObject.AddComponent<UnityEngine.UI.Extensions.ScrollSnap>();
        }

        /// <summary>The offer is a lobby button that buys it; both views sit inside it.</summary>
        static void Offers(OfferManager offers) {
            offers.TextAsset = new TextAsset("{}");
            var container = offers.ContaineRectTransform;
            container.gameObject.AddComponent<ButtonScript>().ButtonType = ButtonScript.ButtonCallbacks.CREDIT_OFFER;
            offers.OfferView.transform.SetParent(container, false);
            offers.OfferBlitzView.transform.SetParent(container, false);
        }
    }
}
