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
            var table = gui.TableManager.transform;

            Part<DiscardsZone>(table, "DiscardsZone");
            Part<DoublesZone>(table, "DoublesZone");
            Part<TrumpZone>(table, "TrumpZone");
            var pile = Part<StackedPileZone>(table, "StackedPileZone");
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
            Part<DropButtonsScript>(table, "DropButtons");

            SeatsAtTable(gui.SeatsManager);
            Board(gui.BoardManager, canvas.GetComponent<RectTransform>());
            Part<MobileChat>(gui.ChatScreen.transform, "MobileChat");
            ProfileSections(gui.ProfileScreen);
            ItemsShopSections(gui.ItemsShopScreen.transform);

            Part<AnimationManager>(canvas.transform, "AnimationManager");
            Node("_Dynamic", canvas.transform);
            Part<InstructionsManager>(canvas.transform, "InstructionsManager");
            Part<HiResScreenShots>(canvas.transform, "HiResScreenShots");
            Part<GlobalLocalizationParametters>(canvas.transform, "LocalizationParameters");
            CompleteControls(canvas);
        }

        static void SeatsAtTable(SeatsManager seats) {
            var meldLine = MeldLinePrefab();
            var holders = new UserHolder[Seats];
            for (int i = 0; i < Seats; i++) {
                holders[i] = Part<UserHolder>(seats.transform, "Seat_" + (i + 1));
                holders[i].MeldZone.MeldLinePrefab = meldLine;
            }
            seats.Seats = holders;
        }

        static GameObject MeldLinePrefab() {
            var go = Prefab("MeldLine", typeof(Image), typeof(LayoutElement), typeof(ScrollRect));
            CompleteControls(go);
            var line = go.AddComponent<MeldLine>();
            Put(line, "ContentLayout", go.GetComponent<ScrollRect>().content);
            return go;
        }

        /// <summary>The client's board: linked rows, each as wide as the table.</summary>
        static void Board(BoardManager board, RectTransform canvas) {
            for (int i = 0; i < BoardRows; i++) {
                var row = Node("BoardRow_" + (i + 1), board.transform);
                row.AddComponent<Image>();
                row.AddComponent<LayoutElement>();
                row.GetComponent<RectTransform>().sizeDelta = new Vector2(BoardRowWidth, PieceHeight);
                var boardRow = row.AddComponent<BoardRow>();
                Put(boardRow, "LinkedRow", null);
                Put(boardRow, "ContentLayout", row.GetComponent<RectTransform>());
                Put(boardRow, "DraggableArea", canvas);
            }
        }

        static void ProfileSections(ProfileScreenUI profile) {
            Part<Stats_ProfileSectionUI>(profile.transform, "StatsSection").Section = ProfileScreenUI.ProfileSection.STATS;
            Put(profile, "RecentAchievementPrefab", AchievementPrefab());
            var items = Part<Items_ProfileSectionUI>(profile.transform, "ItemsSection");
            items.Section = ProfileScreenUI.ProfileSection.ITEMS;
            Put(items, "ItemPrefab", ShopItemPrefab());
            var achievements = Part<Achievements_ProfileSectionUI>(profile.transform, "AchievementsSection");
            achievements.Section = ProfileScreenUI.ProfileSection.ACHIEVEMENTS;
            Put(achievements, "AchievementPrefab", AchievementPrefab());
        }

        static void ItemsShopSections(Transform shop) {
            var itemPrefab = ShopItemPrefab();
            foreach (ItemsShopScreenUI.ItemsShopSection section in System.Enum.GetValues(typeof(ItemsShopScreenUI.ItemsShopSection))) {
                var s = Part<ItemsShopSectionUI>(shop, "Section_" + section);
                s.ShopSection = section;
                Put(s, "ItemPrefab", itemPrefab);
            }
        }
    }
}
