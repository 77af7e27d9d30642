using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start {
    public static partial class GameSetup {
        /// <summary>Seats at a table.</summary>
        public const int Seats = 4;
        /// <summary>Rows of the client's board, and the width of each.</summary>
        public const int BoardRows = 4;
        public const float BoardRowWidth = 1920f;

        /// <summary>
        /// GameScene: camera and the game canvas with the table. GameGUI's parts are the blanks the
        /// engine made for its fields, wired here.
        /// </summary>
        static void BuildGameScene() {
            Camera();
            var canvas = Node("MainGameCanvas", null);
            canvas.tag = "MainGameCanvas";
            canvas.AddComponent<Canvas>();
            var gui = canvas.AddComponent<GameGUI>();
            // TableManager is read right after GameGUI is added; its blank already exists by then.
            var table = gui.TableManager.transform;

            Part<DiscardsZone>(table, "DiscardsZone");
            Part<DoublesZone>(table, "DoublesZone");
            Part<TrumpZone>(table, "TrumpZone");
            var pile = Part<StackedPileZone>(table, "StackedPileZone");
            // Five pile images, named Pile_0 to Pile_4.
            var pileImages = new Image[5];
            for (int i = 0; i < pileImages.Length; i++) {
                pileImages[i] = Part<Image>(pile.transform, "Pile_" + i);
            }
            pile.PileImages = pileImages;
            Part<MeldOptions>(table, "MeldOptions");
            Part<BetSum>(table, "Pot");
            Part<WinningHandView>(table, "WinningHandView");
            Node("SitUpLeaveSceneButton", table).AddComponent<SitUpLeaveSceneButton>();
            Part<ExpandBoardButtonScript>(table, "ExpandBoardButton");
            Part<DropButtonsScript>(table, "DropButtons").ContentBackground.gameObject.AddComponent<Image>();

            SeatsAtTable(gui.SeatsManager);
            Board(gui.BoardManager, canvas.GetComponent<RectTransform>());
            Chat(gui.ChatScreen, table);
            ProfileSections(gui.ProfileScreen);
            gui.ProfileScreen.ReportUserButton.AddComponent<ButtonScript>().ButtonType = ButtonScript.ButtonCallbacks.REPORT_USER;
            ItemsShopSections(gui.ItemsShopScreen.transform);

            Part<AnimationManager>(canvas.transform, "AnimationManager");
            Part<MagnifyGlass>(canvas.transform, "MagnifyGlass");
            Node("_Dynamic", canvas.transform);
            Part<InstructionsManager>(canvas.transform, "InstructionsManager");
            Part<HiResScreenShots>(canvas.transform, "HiResScreenShots");
            Part<GlobalLocalizationParametters>(canvas.transform, "LocalizationParameters");
            CompleteControls(canvas);
        }

        static void SeatsAtTable(SeatsManager seats) {
            // All seats share one meld line prefab.
            var meldLine = MeldLinePrefab();
            var holders = new UserHolder[Seats];
            for (int i = 0; i < Seats; i++) {
                // Children are named Seat_1 to Seat_4, while the array runs 0 to 3.
                holders[i] = Part<UserHolder>(seats.transform, "Seat_" + (i + 1));
                holders[i].MeldZone.MeldLinePrefab = meldLine;
                holders[i].ChatBubble.MessageDisplay.gameObject.AddComponent<ContentSizeFitter>();
            }
            seats.Seats = holders;
        }

        static GameObject MeldLinePrefab() {
            var go = Prefab("MeldLine", typeof(Image), typeof(LayoutElement), typeof(ScrollRect));
            // Runs before ScrollRect.content is read below, because a bare ScrollRect has no
            // content.
            CompleteControls(go);
            var line = go.AddComponent<MeldLine>();
            go.GetComponent<ScrollRect>().content.gameObject.AddComponent<HorizontalLayoutGroup>();
            Put(line, "ContentLayout", go.GetComponent<ScrollRect>().content);
            return go;
        }

        /// <summary>The client's board: linked rows, each as wide as the table.</summary>
        static void Board(BoardManager board, RectTransform canvas) {
            // Rows are named BoardRow_1 to BoardRow_4.
            for (int i = 0; i < BoardRows; i++) {
                var row = Node("BoardRow_" + (i + 1), board.transform);
                row.AddComponent<Image>();
                row.AddComponent<LayoutElement>();
                // Each row is 1920 wide and one piece (120) high.
                row.GetComponent<RectTransform>().sizeDelta = new Vector2(BoardRowWidth, PieceHeight);
                var boardRow = row.AddComponent<BoardRow>();
                Put(boardRow, "LinkedRow", null);
                Put(boardRow, "ContentLayout", row.GetComponent<RectTransform>());
                // Pieces can be dragged anywhere on the game canvas.
                Put(boardRow, "DraggableArea", canvas);
            }
        }

        /// <summary>The profile's sections are the blanks of its section fields; one display of each value it shows.</summary>
        static void ProfileSections(ProfileScreenUI profile) {
            // The sections get their enum values before Tabs moves their buttons.
            profile._statsSectionScreen.Section = ProfileScreenUI.ProfileSection.STATS;
            profile._itemsSectionScreen.Section = ProfileScreenUI.ProfileSection.ITEMS;
            profile._achievementsSectionScreen.Section = ProfileScreenUI.ProfileSection.ACHIEVEMENTS;
            Tabs(profile.transform, profile._statsSectionScreen, profile._itemsSectionScreen, profile._achievementsSectionScreen);
            Put(profile, "RecentAchievementPrefab", AchievementPrefab());
            Put(profile._itemsSectionScreen, "ItemPrefab", ShopItemPrefab());
            // The items scroll sideways, with their scrollbar under them.
            HorizontalScrollbar(profile._itemsSectionScreen.ItemsScrollRect);
            Put(profile._achievementsSectionScreen, "AchievementPrefab", AchievementPrefab());
            // Each display array holds exactly one entry.
            profile.ProfileNameDisplays = new[] { Part<TextMeshProUGUI>(profile.transform, "Name") };
            profile.ProfileEmailDisplays = new[] { Part<TextMeshProUGUI>(profile.transform, "Email") };
            profile.ChilsValueDisplay = new[] { Part<TextMeshProUGUI>(profile.transform, "Chips") };
            profile.SynevoValueDisplay = new[] { Part<TextMeshProUGUI>(profile.transform, "Synevo") };
            profile.ProfileLevelDisplays = new[] { Part<TextMeshProUGUI>(profile.transform, "Level") };
            profile.ProfileItemsImages = new[] { Part<Image>(profile.transform, "Item") };
            profile.ExpProgressBars = new[] { Part<LevelProgressBar>(profile.transform, "Experience") };
        }

        static void HorizontalScrollbar(ScrollRect scroll) {
            scroll.horizontalScrollbar = Part<Scrollbar>(scroll.transform, "Scrollbar Horizontal");
        }

        /// <summary>A screen's tab buttons sit on the screen, not inside the sections they show and hide.</summary>
        static void Tabs(Transform screen, params SectionUI[] sections) {
            foreach (var section in sections) {
                // With false, the button keeps its local position and scale rather than its world
                // placement.
                section.AssignedButton.transform.SetParent(screen, false);
            }
        }

        static void ItemsShopSections(Transform shop) {
            // All sections share one item prefab.
            var itemPrefab = ShopItemPrefab();
            // One section per enum value, named Section_ followed by the value's name. A new enum
            // value gets its own section and tab.
            foreach (ItemsShopScreenUI.ItemsShopSection section in System.Enum.GetValues(typeof(ItemsShopScreenUI.ItemsShopSection))) {
                var s = Part<ItemsShopSectionUI>(shop, "Section_" + section);
                s.ShopSection = section;
                Put(s, "ItemPrefab", itemPrefab);
                HorizontalScrollbar(s.ScrollView);
                Tabs(shop, s);
            }
        }

        /// <summary>The chat window inside the chat screen; the button that opens it, with the unread count, on the table.</summary>
        static void Chat(ChatScreenUI chat, Transform table) {
            Part<MobileChat>(chat.transform, "MobileChat");
            var button = Part<Button>(table, "ChatButton");
            // The button sits on the table, outside the chat screen, and carries the unread count.
            Put(chat, "Scene_ChatButton", button);
            Put(chat, "NewMessagesCounterDisplay", Part<TextMeshProUGUI>(button.transform, "NewMessagesCounter"));
        }
    }
}
