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
            CompleteControls(canvas);
        }

        static void Camera() {
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>().orthographic = true;
        }

        /// <summary>The debug login panel: id/token presets and server buttons.</summary>
        static void DebugPanel(MainMenuGUI gui) {
            Preset(gui.Login_live_41, "41", "1");
            Preset(gui.Login_live_49, "49", "1");
            Preset(gui.Login_test_41, "41", "1");
            Preset(gui.Login_test_70, "70", "1");
            foreach (EasyConnect.ConnectTo to in System.Enum.GetValues(typeof(EasyConnect.ConnectTo))) {
                var button = Part<Button>(gui.TestCredentials.transform, "Connect_" + to);
                button.gameObject.AddComponent<EasyConnect>().Connect = to;
            }
        }

        static void Preset(EasyLoginBtn button, string id, string token) {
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
                Part<SynevoShopSectionUI>(lobby.SynevoShopScreen.transform, "Section_" + section).Section = section;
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
        }

        static void Tutorial(TutorialScreenUI tutorial) {
            tutorial.SubScreensContainer.gameObject.AddComponent<UnityEngine.UI.Extensions.ScrollSnap>();
        }

        static void Offers(OfferManager offers) {
            offers.TextAsset = new TextAsset("{}");
        }
    }
}
