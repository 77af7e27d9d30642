/*
 * Drives the running game through its shops and profile screens with xUnit. Each test starts the
 * game with TestGame, signs in from the debug panel or with Facebook, taps the screens as a user
 * would and pushes backend messages. It then checks the views, the requests recorded by
 * TestGame.Sent and LastSent, the store requests kept by UM_InAppPurchaseManager and the forms
 * gathered in EngineHost.WebPosts. Screens opened by a menu tap are only checked after
 * TestGame.Frames has run. Each test ends with TestGame.AssertNoErrors.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.renredex.goxlib.messages.rummyboard;
using com.renredex.goxlib.model.rummyboard;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
    /// <summary>Jobs 22-26: profile, items shop, Synevo and chips shop, offers, Facebook extras.</summary>
    public class ShopTests {
        /// <summary>
        /// Signs in from the debug panel with this session; the lobby shows. The picture of the
        /// item pictureOnDevice is on the device from an earlier download.
        /// </summary>
        static void EnterLobby(CMessageSessionStart session = null, int pictureOnDevice = 0) {
            // The picture is written after TestGame.Start and before TestGame.EnterLobby, so it is
            // already on disk when the lobby is entered.
            TestGame.Start();
            // Zero means no cached picture. Any other value is an item id, and the file name is
            // DataValues.ITEM_KEY followed by the id and ".png": id 2 gives ITEM_KEY + "2.png".
            // The file holds a single byte.
            if (pictureOnDevice != 0) {
                File.WriteAllBytes(Path.Combine(EngineHost.DataPath, DataValues.ITEM_KEY + pictureOnDevice + ".png"), new byte[] { 1 });
            }
            TestGame.EnterLobby(session);
        }

        /// <summary>Signs in with Facebook: the backend's login reply brings the PAYMENTS data (packs, offers, tags).</summary>
        static void EnterLobbyWithFacebook() {
            TestGame.Start();
            // The tap goes through the login screen's Facebook button instead of the debug panel,
            // so the lobby that follows is the Facebook-signed one that the pack, offer and
            // app-link tests need.
            TestGame.Tap(MainMenuGUI.Instance.LoginScreen.FacebookLoginButton);
            TestGame.ShowLobby(Messages.Session());
        }

        /// <summary>
        /// Taps the lobby menu button of that kind, then waits 20 frames so the screen it opens is
        /// up before the caller checks it.
        /// </summary>
        static void TapMenu(ButtonScript.ButtonCallbacks type) {
            TestGame.Tap(TestGame.MenuButton(type));
            TestGame.Frames(20);
        }

        /// <summary>The fields of each form posted to the backend's page.</summary>
        static Dictionary<string, string>[] Posts(string page) {
            // Matches by substring, so "validatePayment" finds every post whose URL contains
            // "/validatePayment". The result keeps the order of EngineHost.WebPosts and is empty
            // when nothing was posted.
            return EngineHost.WebPosts.Where(p => p.Key.Contains("/" + page)).Select(p => p.Value).ToArray();
        }

        /// <summary>
        /// The true argument searches inactive children too, so a section can be found while it is
        /// hidden. Single throws unless exactly one section has that value.
        /// </summary>
        static SynevoShopSectionUI CreditSection(SynevoShopScreenUI.SynevoShopSection section) {
            return MainMenuGUI.Instance.LobbyScreen.SynevoShopScreen.GetComponentsInChildren<SynevoShopSectionUI>(true).Single(s => s.Section == section);
        }

        [Fact]
        public void ProfileShowsTheUserAndWearsTheChosenItem() {
            // The default session is edited before sign-in: the second shop entry gets a small
            // icon, item 2 goes into the inventory and one steal achievement is granted. Item 2's
            // picture is also put on the device.
            var session = Messages.Session();
            ((CItemS)session.game_shop[1]).icon_small = "hat.png";
            session.profile_public.shop_inventory.Add(2);
            session.profile_public.achievements.Add(DataValues.ACHIEVEMENT_STEAL_TOTAL4);
            EnterLobby(session, 2);

            TapMenu(ButtonScript.ButtonCallbacks.PROFILE);
            var profile = MainMenuGUI.Instance.LobbyScreen.ProfileScreen;
            // The profile opens on its stats section. The texts are the default session's values
            // as the profile formats them: money 10000 shows as "$10,000" with a dollar sign and a
            // thousands separator, while Synevo shows as a plain "50".
            Assert.True(profile.StatsSectionScreen.gameObject.activeInHierarchy);
            Assert.Equal("Alice", profile.ProfileNameDisplays[0].text);
            Assert.Equal("alice@mail.example", profile.ProfileEmailDisplays[0].text);
            Assert.Equal("3", profile.ProfileLevelDisplays[0].text);
            Assert.Equal("12", profile.HandsPlayedDisplay.text);
            Assert.Equal("$10,000", profile.ChilsValueDisplay[0].text);
            Assert.Equal("50", profile.SynevoValueDisplay[0].text);
            Assert.Equal(40f, profile.ExpProgressBars[0].Value);

            // Every tier has a badge, unlocked where the profile has it.
            TestGame.Tap(profile.AchievementsSectionScreen.AssignedButton);
            // No inactive flag is passed, so only badges active after the tap are counted.
            var badges = profile.AchievementsSectionScreen.GetComponentsInChildren<AchievementImage>();
            // An unlocked badge is drawn with a white tint. The tint of locked badges is not
            // checked.
            Assert.Equal(Color.white, badges.Single(b => b.ID == DataValues.ACHIEVEMENT_STEAL_TOTAL4).GetComponent<Image>().color);
            // Assert.Single with a predicate fails on zero matches and on duplicates, so a tier
            // listed twice would fail here as well.
            Assert.Single(badges, b => b.ID == DataValues.ACHIEVEMENT_STEAL_TOTAL6);

            TestGame.Tap(profile.ItemsSectionScreen.AssignedButton);
            // The check reads activeSelf, so the stats section object itself must be turned off,
            // not only hidden through a parent.
            Assert.False(profile.StatsSectionScreen.gameObject.activeSelf);
            // The items scroll sideways: the scrollbar stays on the horizontal axis.
            var scroll = profile.ItemsSectionScreen.ItemsScrollRect;
            // Assert.Single also counts inactive scrollbars, and Assert.Same then requires that
            // very object to be the one wired as horizontal.
            Assert.Same(Assert.Single(scroll.GetComponentsInChildren<Scrollbar>(true)), scroll.horizontalScrollbar);
            Assert.Null(scroll.verticalScrollbar);
            // Item 2 is the only item in the inventory, so exactly one view is listed.
            var hat = Assert.Single(profile.ItemsSectionScreen.ItemsViews);
            TestGame.Tap(hat);
            // Tapping a view sends REQ_ITEM_SELECT with the item's id as item_index. The profile
            // is only checked after the MSG_ITEM_SELECT reply is pushed below.
            Assert.Equal(2, ((CReqdataItemSelect)TestGame.LastSent("REQ_ITEM_SELECT").Data).item_index);

            TestGame.Push("MSG_ITEM_SELECT", new CMessageItemSelect { item_id = 2, shop_icon = "hat.png", permanent = true });
            Assert.Equal("hat.png", LocalUserData.UserPublicProfile.shop_icon);
            // The profile sprite becomes the asset cached under ITEM_KEY + 2.
            Assert.Same(Overlord.AssetDictionary[DataValues.ITEM_KEY + 2], LocalUserData.ItemProfileSprite);
            // The items shop's picture shows that same sprite object, although the item was chosen
            // from the profile screen.
            var picture = MainMenuGUI.Instance.LobbyScreen.ItemsShopScreen.ProfilePicture;
            Assert.Same(LocalUserData.ItemProfileSprite, picture.ItemImage.sprite);
            // An item with no cached sprite leaves the picture as it was.
            TestGame.Push("MSG_ITEM_SELECT", new CMessageItemSelect { item_id = 99, shop_icon = "none.png", permanent = true });
            Assert.Same(LocalUserData.ItemProfileSprite, picture.ItemImage.sprite);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void AnotherPlayersProfileAtTheTableHidesSynevoAndGiftsGoToThemAndTheOwnBuysForEveryone() {
            // Carol (uid 2002) and a robot are added to the default join, in seats 3 and 4.
            var join = Messages.Join();
            join.players.Add(Messages.Player(3, false, 2002, "Carol"));
            // A robot plays in seat 4; gifts are for people, so it is not counted.
            var robot = Messages.Player(4, false, 0, "");
            // A null public_profile marks the seat as having no person. The everyone-list below
            // holds only 2001 and 2002.
            robot.public_profile = null;
            join.players.Add(robot);
            // Enough for the price for everyone (2 × 500), not for 3 × 500.
            TestGame.EnterTable(join, Messages.Session(money: 1200));
            // Bob is found by uid and not by seat index. Seats without a profile are filtered out
            // before uid is read.
            var bob = GameGUI.Instance.SeatsManager.Seats.Single(s => s.UserProfile != null && s.UserProfile.uid == 2001);
            TestGame.Tap(bob);
            TestGame.Frames(20);

            var profile = GameGUI.Instance.ProfileScreen;
            Assert.Equal("Bob", profile.ProfileNameDisplays[0].text);
            Assert.True(profile.StatsSectionScreen.gameObject.activeInHierarchy);
            // On another player's profile the Synevo value and the experience bar are hidden, and
            // the report button is shown.
            Assert.False(profile.SynevoValueDisplay[0].gameObject.activeSelf);
            Assert.False(profile.ExpProgressBars[0].gameObject.activeSelf);
            Assert.True(profile.ReportUserButton.activeSelf);

            TestGame.Tap(profile.BuyGiftButton);
            TestGame.Frames(20);
            var shop = GameGUI.Instance.ItemsShopScreen;
            TestGame.Tap(shop.GetComponentsInChildren<ShopItem>().First(i => i.ID == 1));
            // Even when buying a gift, the everyone price is shown: item 1 costs 500 and two
            // people are counted, Bob and Carol, so 2 × 500 = 1000. The robot and the buyer are
            // not counted.
            Assert.Equal("1000", shop.SelectedItemPriceEveryoneDisplay.text);
            TestGame.Tap(shop.PurchaseForSelfButton);
            // From Bob's profile, PurchaseForSelfButton sends a gift, so the uid list holds only
            // Bob's 2001 and not the buyer's own uid.
            var gift = (CReqdataPurchase)TestGame.LastSent("REQ_PURCHASE").Data;
            Assert.Equal(1, gift.item_id);
            // Cast<object> boxes each element and they are compared with object equality, so the
            // list's elements have to be ints like the expected values.
            Assert.Equal(new object[] { 2001 }, gift.uids.Cast<object>());
            // Buying for everyone is offered from the player's own profile only.
            Assert.False(shop.PurchaseEveryoneButton.gameObject.activeSelf);
            // Seats[0] is the seat tapped to open the player's own profile, where the everyone
            // button is offered.
            TestGame.Tap(GameGUI.Instance.SeatsManager.Seats[0]);
            TestGame.Frames(20);
            TestGame.Tap(profile.BuyGiftButton);
            TestGame.Frames(20);
            TestGame.Tap(shop.GetComponentsInChildren<ShopItem>().First(i => i.ID == 1));
            TestGame.Tap(shop.PurchaseEveryoneButton);
            // Bought for everyone, the list holds 2001 then 2002. The 1000 total fits within the
            // 1200 chips.
            Assert.Equal(new object[] { 2001, 2002 }, ((CReqdataPurchase)TestGame.LastSent("REQ_PURCHASE").Data).uids.Cast<object>());
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void ItemsShopBuysTheSelectedItemThenWearsIt() {
            var session = Messages.Session();
            // Item 1's picture is put on the device, so the shop's preview has a cached sprite to
            // show.
            EnterLobby(session, 1);
            TapMenu(ButtonScript.ButtonCallbacks.ITEMS);
            var shop = MainMenuGUI.Instance.LobbyScreen.ItemsShopScreen;
            // Inactive sections are included, since every tab except the chosen one is hidden.
            var sections = shop.GetComponentsInChildren<ItemsShopSectionUI>(true);
            TestGame.Tap(sections.Single(s => s.ShopSection == ItemsShopScreenUI.ItemsShopSection.ENTERTAINMENT).AssignedButton);
            // The check lists every active section, so a second visible section would fail it.
            Assert.Equal(new[] { ItemsShopScreenUI.ItemsShopSection.ENTERTAINMENT }, sections.Where(s => s.gameObject.activeSelf).Select(s => s.ShopSection));
            TestGame.Tap(sections.Single(s => s.ShopSection == ItemsShopScreenUI.ItemsShopSection.VIP).AssignedButton);

            // After the VIP tab tap, exactly one item is listed: item 1 at 500.
            var item = Assert.Single(shop.GetComponentsInChildren<ShopItem>());
            Assert.Equal("500", item.CostDisplay.text);
            TestGame.Tap(item);
            Assert.True(shop.BuyPanel.activeSelf);
            Assert.Equal("500", shop.SelectedItemPriceForSelfDisplay.text);
            // Selecting an item previews it on the shop's profile picture with the sprite cached
            // under ITEM_KEY + 1, before anything is bought.
            Assert.Same(Overlord.AssetDictionary[DataValues.ITEM_KEY + 1], shop.ProfilePicture.ItemImage.sprite);
            TestGame.Tap(shop.PurchaseForSelfButton);
            var purchase = (CReqdataPurchase)TestGame.LastSent("REQ_PURCHASE").Data;
            Assert.Equal(1, purchase.item_id);
            // Bought for self, the uid list holds only the signed-in user's uid, 1001 in the
            // default session.
            Assert.Equal(new object[] { 1001 }, purchase.uids.Cast<object>());

            // The purchase reply carries the new balances and the bought item. 9500 is the default
            // 10000 less the 500 price.
            TestGame.Push("MSG_PURCHASE_DO", new CMessagePurchaseDo { money = 9500, synevo = 50, my_item = (CItemS)session.game_shop[0] });
            Assert.Equal(9500, LocalUserData.MoneyValue);
            // Right after the reply the client asks to wear the new item with REQ_ITEM_SELECT
            // item_index 1, and the profile's item list marks item 1 as owned.
            Assert.Equal(1, ((CReqdataItemSelect)TestGame.LastSent("REQ_ITEM_SELECT").Data).item_index);
            Assert.Contains(MainMenuGUI.Instance.LobbyScreen.ProfileScreen.ItemsSectionScreen.ItemsViews, v => v.ID == 1 && v.UserOwned);

            // Another user signs in on the same launch: the shop buys for them.
            TapMenu(ButtonScript.ButtonCallbacks.SETTINGS);
            TestGame.Tap(MainMenuGUI.Instance.LobbyScreen.SettingsScreen.LogoutButton);
            TestGame.Frames(30);
            // Login is called directly with "1003" and "1". The wait lasts until LOGIN has been
            // sent twice, once for each sign-in.
            MainMenuGUI.Instance.Login("1003", "1");
            TestGame.RunUntil(() => TestGame.Sent("LOGIN").Length == 2);
            TestGame.ShowLobby(Messages.Session(uid: 1003));
            TapMenu(ButtonScript.ButtonCallbacks.ITEMS);
            TestGame.Tap(shop.GetComponentsInChildren<ShopItem>().Single());
            TestGame.Tap(shop.PurchaseForSelfButton);
            // The uid list follows the current session: it holds 1003, not the 1001 the earlier
            // purchase used.
            Assert.Equal(new object[] { 1003 }, ((CReqdataPurchase)TestGame.LastSent("REQ_PURCHASE").Data).uids.Cast<object>());
            TestGame.AssertNoErrors();
        }

        /// <summary>Item 1 costs 500 chips, item 2 costs 5 Synevo; the user has 100 chips and 1 Synevo.</summary>
        [Theory]
        [InlineData(ItemsShopScreenUI.ItemsShopSection.VIP, SynevoShopScreenUI.SynevoShopSection.CHIPS)]
        [InlineData(ItemsShopScreenUI.ItemsShopSection.ENTERTAINMENT, SynevoShopScreenUI.SynevoShopSection.SYNEVO)]
        public void BuyingWithoutEnoughFundsOpensTheShopOfThatCurrency(ItemsShopScreenUI.ItemsShopSection tab, SynevoShopScreenUI.SynevoShopSection opened) {
            // 100 chips cannot pay item 1's 500, and 1 Synevo cannot pay item 2's 5. So the VIP
            // row expects the CHIPS section and the ENTERTAINMENT row expects the SYNEVO section.
            EnterLobby(Messages.Session(money: 100, synevo: 1));
            TapMenu(ButtonScript.ButtonCallbacks.ITEMS);
            var shop = MainMenuGUI.Instance.LobbyScreen.ItemsShopScreen;
            TestGame.Tap(shop.GetComponentsInChildren<ItemsShopSectionUI>(true).Single(s => s.ShopSection == tab).AssignedButton);
            // Each of these tabs is expected to hold exactly one item.
            TestGame.Tap(shop.GetComponentsInChildren<ShopItem>().Single());
            TestGame.Tap(shop.PurchaseForSelfButton);
            TestGame.Frames(20);

            // No REQ_PURCHASE is sent: the shortage is caught before any request goes out.
            Assert.Empty(TestGame.Sent("REQ_PURCHASE"));
            Assert.True(MainMenuGUI.Instance.LobbyScreen.SynevoShopScreen.gameObject.activeSelf);
            Assert.True(CreditSection(opened).gameObject.activeSelf);
            // The items shop itself is closed, and the credit screen is not simply laid over it.
            Assert.False(shop.gameObject.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void SynevoShopListsThePacksAndSendsOnlyAPaidPurchaseToTheBackend() {
            // The packs below come from the Facebook login reply, so the debug sign-in is not used
            // here.
            EnterLobbyWithFacebook();
            TapMenu(ButtonScript.ButtonCallbacks.CREDIT_SYNEVO);
            var synevo = CreditSection(SynevoShopScreenUI.SynevoShopSection.SYNEVO);
            Assert.True(synevo.gameObject.activeInHierarchy);
            // Amounts are listed in reply order, 100 then 500. The cost text joins the price and
            // the currency as "2 EUR".
            Assert.Equal(new[] { "100", "500" }, synevo.ItemList.Select(i => i.AmmountDisplay.text));
            Assert.Equal("2 EUR", synevo.ItemList[0].CostDisplay.text);

            // The first tap asks the store for "synevo_100", but the store has not been told to
            // pay. So no validatePayment form is posted and the loading screen stays hidden.
            TestGame.Tap(synevo.ItemList[0]);
            Assert.Equal("synevo_100", UM_InAppPurchaseManager.RequestedPurchases.Last());
            TestGame.Frames(10);
            Assert.Empty(Posts("validatePayment"));
            var loading = MainMenuGUI.Instance.LobbyScreen.PaymentsLoadingScreen;
            Assert.False(loading.gameObject.activeSelf);

            // PayNextPurchaseForTest arms the store so the next requested purchase is paid. Only
            // that paid purchase leads to a post to the backend.
            UM_InAppPurchaseManager.PayNextPurchaseForTest();
            TestGame.Tap(synevo.ItemList[0]);
            TestGame.RunUntil(() => Posts("validatePayment").Length > 0);
            // The loading screen stays up while the validation is pending and is hidden once
            // MSG_SYNEVO_BONUS arrives.
            Assert.True(loading.gameObject.activeSelf);
            TestGame.Push("MSG_SYNEVO_BONUS", new CMessageSynevoBonus { synevo_bonus = 100, synevo_total = 150 });
            TestGame.Frames(20);
            Assert.False(loading.gameObject.activeSelf);
            // Single also shows that the earlier unpaid tap posted nothing. The form carries the
            // user's uid, the pack's payment id 11, the platform type and a receipt that contains
            // the product name.
            var form = Posts("validatePayment").Single();
            Assert.Equal("1001", form["uid"]);
            Assert.Equal("11", form["paymentId"]);
            Assert.Equal("android", form["type"]);
            Assert.Contains("synevo_100", form["receipt"]);

            var chips = CreditSection(SynevoShopScreenUI.SynevoShopSection.CHIPS);
            TestGame.Tap(chips.AssignedButton);
            Assert.True(chips.gameObject.activeSelf);
            Assert.False(synevo.gameObject.activeSelf);
            // Switching to the chips section hides the Synevo one. Chip amounts use a thousands
            // separator.
            Assert.Equal(new[] { "10,000", "60,000" }, chips.ItemList.Select(i => i.AmmountDisplay.text));
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void SmsPurchaseShowsTheBackendsInstructions() {
            EnterLobby();
            // FindObjectOfType gets the SMS instructions screen from the scene. Its container
            // starts hidden.
            var screen = Object.FindObjectOfType<SMSInstructionsScreen>();
            Assert.False(screen.Container.gameObject.activeSelf);

            new Cheats().PayWithSMS();
            TestGame.Frames(20);

            // The SMS payment is posted as a validatePayment form whose "game" field is
            // "rummyboard", and exactly one such form is expected.
            Assert.Equal("rummyboard", Posts("validatePayment").Single()["game"]);
            Assert.True(screen.Container.gameObject.activeSelf);
            // The instructions hold the number and keyword from the backend's reply. The cost line
            // is compared word for word.
            Assert.Contains("7777", screen.SMSInstructionsScreenView.InstructionsDisplay.text);
            Assert.Contains("RUMMY 100", screen.SMSInstructionsScreenView.InstructionsDisplay.text);
            Assert.Equal("Const total SMS:5EUR", screen.SMSInstructionsScreenView.CostDisplay.text);
            TestGame.Tap(screen.CloseButton);
            TestGame.Frames(20);
            Assert.False(screen.Container.gameObject.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void TimedOfferCountsDownThenTheNormalOfferIsBought() {
            EnterLobbyWithFacebook();
            var offers = MainMenuGUI.Instance.LobbyScreen.OffersManager;
            Assert.True(offers.ContaineRectTransform.gameObject.activeSelf);
            // The manager opens on the BLITZ offer and shows only the blitz view. The timer starts
            // with "00:00:", so less than a minute is left.
            Assert.Equal(OfferManager.OffersState.BLITZ, offers.CurrentOffer);
            Assert.True(offers.OfferBlitzView.gameObject.activeSelf);
            Assert.False(offers.OfferView.gameObject.activeSelf);
            Assert.Equal("$4", offers.OfferBlitzView.NewPriceDisplay.text);
            Assert.StartsWith("00:00:", offers.OfferBlitzView.TimerDisplay.text);

            TestGame.Tap(offers.ContaineRectTransform);
            // Tapping the container asks the store for the offer now shown. The store is not
            // armed, so nothing is paid.
            Assert.Equal("blitz_synevo", UM_InAppPurchaseManager.RequestedPurchases.Last());

            // The second argument, 1400, bounds how long RunUntil waits for the countdown to run
            // out and the manager to switch to NORMAL.
            TestGame.RunUntil(() => offers.CurrentOffer == OfferManager.OffersState.NORMAL, 1400);
            // At the switch the blitz timer reads zero, and the normal view shows the old and new
            // prices and the amount with a thousands separator.
            Assert.Equal("00:00:00", offers.OfferBlitzView.TimerDisplay.text);
            Assert.True(offers.OfferView.gameObject.activeSelf);
            Assert.Equal("$5", offers.OfferView.OldPriceDisplay.text);
            Assert.Equal("$3", offers.OfferView.NewPriceDisplay.text);
            Assert.Equal("50,000", offers.OfferView.CurrencyValueDisplay.text);

            UM_InAppPurchaseManager.PayNextPurchaseForTest();
            TestGame.Tap(offers.ContaineRectTransform);
            // Armed this time, the purchase of "offer_chips" is paid and validated with payment id
            // 31.
            Assert.Equal("offer_chips", UM_InAppPurchaseManager.RequestedPurchases.Last());
            TestGame.RunUntil(() => Posts("validatePayment").Length > 0);
            Assert.Equal("31", Posts("validatePayment").Single()["paymentId"]);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void FacebookUserInvitesFriendsAndTheLoginReplyTagsAppLinks() {
            EnterLobbyWithFacebook();
            // The login reply's tags fill Overlord.AppLinkTagsActionsDictionary, which maps tag
            // names to actions.
            Assert.Equal(SchemeTag.TagActions.REWARD, Overlord.AppLinkTagsActionsDictionary["promoreward"]);
            Assert.Equal(SchemeTag.TagActions.FB_INVITE, Overlord.AppLinkTagsActionsDictionary["friendinvite"]);

            TapMenu(ButtonScript.ButtonCallbacks.FB_INVITE_FRIENDS);
            // FB.Calls records each Facebook call as text. An invite is logged as an "AppRequest:
            // " entry, and a Facebook user is not sent to the guest screen.
            Assert.Contains(FB.Calls, c => c.StartsWith("AppRequest: "));
            Assert.False(MainMenuGUI.Instance.LobbyScreen.GuestAccessScreen.gameObject.activeSelf);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void AchievementNoticeIsSharedOnFacebook() {
            EnterLobbyWithFacebook();
            // The notification created by the cheat is expected to be the welcome achievement.
            Cheats.CreateNotification();
            var notice = Object.FindObjectOfType<ShareNotification>();
            Assert.Equal(DataValues.ACHIEVEMENT_WELCOME, notice.Info.ID);

            TestGame.Tap(notice.ShareButton);
            // Sharing passes DataValues.FB_APP_LINK to ShareLink and then shows a success message.
            Assert.Contains("ShareLink: " + DataValues.FB_APP_LINK, FB.Calls);
            Assert.Equal("Share Successful...", AndroidMessage.Shown.Last().Message);
            TestGame.Tap(notice.CloseButton);
            // Unity's overloaded == treats a destroyed object as null, so this passes once closing
            // has destroyed the notification. Assert.Null would not see that.
            Assert.True(notice == null);
            TestGame.AssertNoErrors();
        }

        [Fact]
        public void GuestIsSentToLogInInsteadOfInviting() {
            // The test uses uid -5 for a guest session: the invite button opens the guest access
            // screen and makes no Facebook request.
            EnterLobby(Messages.Session(uid: -5));
            TapMenu(ButtonScript.ButtonCallbacks.FB_INVITE_FRIENDS);
            Assert.True(MainMenuGUI.Instance.LobbyScreen.GuestAccessScreen.gameObject.activeSelf);
            Assert.DoesNotContain(FB.Calls, c => c.StartsWith("AppRequest"));
            TestGame.AssertNoErrors();
        }
    }
}
