using Config;
using Message;
using UnityEngine;
using Xunit;

// Jobs 23 to 26: the tutorial and the guide; ranks; the Facebook sign-in and changing user; paying and ads. Each test
// starts at the program's start, logs in as a guest (or stops at the server screen) and goes on as a player does.
public class GuideTests
{
	const string Boxes = "RootOfAllUI/MsgPanel/Anchor-Center/offset";
	const string Guide = Boxes + "/GuideArrowUI";
	const string MenuGuide = "RootOfAllUI/MsgPanel/Anchor-Right/offset/UIGuideMainmenu";
	const string MenuButtons = GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid";
	const string Rank = "RootOfAllUI/PanelRank/PanelFrame/Anchor-Center/offset";
	const string PlayerRanks = Rank + "/DiffPages/PageItem2";
	const string Shop = "RootOfAllUI/PanelShop";
	const string GemPack = Shop + "/PanelOther/Anchor-Center/offset/GemDragPos/DragPanel/GemGrid/ShopScrollItem1";
	const string ShopGem = Shop + "/PanelFrame/Anchor-Center/offset/Money/GemGold/Gem";
	const string Ads = GameHarness.MainMenu + "/PanelFrame/Anchor-Top/offset/ad";
	const string ServerPage = "RootOfAllUI/SelectServer/Page2";

	static void NoErrors(GameHarness game)
	{
		// The message lists every error logged, so a failure shows them all.
		Assert.True(game.Errors.Count == 0, string.Join("\n", game.Errors));
	}

	static string RankRow(int row)
	{
		// Row 1 gives RankItem01. The 0 is fixed, so row 10 would give RankItem010.
		return PlayerRanks + "/RankPanel/DragPanel/ItemTable/RankGrid/RankItem0" + row;
	}

	// Job 23: a player who has done the first guide step meets the storage's "new function" panel in town; its button
	// works after three seconds and leads through the main menu to the storage, whose guide ends with finishGuide.
	[Fact]
	public void NewFunctionGuideLeadsThroughTheMenuToTheStorageAndIsDone()
	{
		// Guide step 1 done, map progress 2.
		using (GameHarness game = new GameHarness("Hero", 1, 2))
		{
			game.LoginAsGuest();
			Assert.True(game.WaitFor(() => game.Shown(Boxes + "/GuideTownPanel")));
			Assert.Equal("Storage", game.Label(Boxes + "/GuideTownPanel/Name"));
			game.Click(Boxes + "/GuideTownPanel/Black");
			// A click before the three seconds leaves the panel up.
			Assert.True(game.Shown(Boxes + "/GuideTownPanel"));

			// 95 frames are about 3.17 seconds of game time, past the three seconds.
			game.Frames(95);
			game.Click(Boxes + "/GuideTownPanel/Black");
			game.Frames(1);
			Assert.False(game.Shown(Boxes + "/GuideTownPanel"));
			Assert.True(game.Shown(MenuGuide + "/Step1"));
			game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/BtnPop");
			Assert.True(game.WaitFor(() => game.Shown(MenuGuide + "/Step2/FunUI02")));
			Assert.False(game.Shown(MenuGuide + "/Step2/FunUI03"));

			game.Click(MenuButtons + "/BtnShort01");
			Assert.True(game.WaitFor(() => game.Shown(Guide + "/Step1")));
			game.Frames(1);
			Assert.False(game.Shown(MenuGuide));
			Assert.Equal("Skip", game.Label(Guide + "/BtnSkip/Label"));
			game.Click("RootOfAllUI/PanelStorage/PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame/Pages/Page2");
			Assert.True(game.Shown(Guide + "/Step2/Explain/Step1"));
			game.Click(Guide + "/Step2/Explain/Step1/BtnContinue");
			game.Click(Guide + "/Step2/Explain/Step2/BtnContinue");
			Assert.False(game.Shown(Guide + "/Step2/Explain"));
			// The explanation alone doesn't finish the guide. FinishGuide rises to 2 only with
			// BtnDone.
			Assert.Equal(1, Client.getPlayerInfo().FinishGuide);

			game.Click(Guide + "/Step2/BtnDone");
			Assert.False(game.Shown(Guide));
			Assert.Equal(2, Client.getPlayerInfo().FinishGuide);
			Assert.True(game.WaitFor(() => game.Seen().Contains("game:finishGuide")));
			// First the request is seen, then the server's own account holds the new value.
			Assert.True(game.WaitFor(() => game.Server.GuideAccounts[Client.getPlayerInfo().getUserID()].FinishGuide == 2));
			NoErrors(game);
		}
	}

	// The next guide (the tavern's) shows at once in town; skipping it counts it as done, and the next login knows.
	[Fact]
	public void SkippedGuideIsDoneAndStaysDoneAfterARestart()
	{
		// Two guide steps done, so the one shown is guide config 3.
		using (GameHarness game = new GameHarness("Hero", 2, 2))
		{
			game.LoginAsGuest();
			Assert.True(game.WaitFor(() => game.Shown(Guide + "/Step1")));
			Assert.Equal(GuideSysMgr.Instance().GetGuideCfg(3), UIGuideMgr.s_guideUI.guideCfg);
			Assert.False(game.Shown(Boxes + "/GuideTownPanel"));

			game.Click(Guide + "/BtnSkip");
			Assert.False(game.Shown(Guide));
			// Skipping counts the guide as done: FinishGuide goes from 2 to 3.
			Assert.Equal(3, Client.getPlayerInfo().FinishGuide);
			Assert.True(game.WaitFor(() => game.Seen().Contains("game:finishGuide")));

			// Same PlayerPrefs and same server, so the second login is the same guest account, and
			// its 3 comes from the server.
			game.Restart();
			game.LoginAsGuest();
			Assert.Equal(3, Client.getPlayerInfo().FinishGuide);
			Assert.False(game.Shown(Guide));
			NoErrors(game);
		}
	}

	// Job 23: the help button lists the tutorials; one opens its page, whose back button returns to the list, and the
	// list's back button closes it.
	[Fact]
	public void TutorialListOpensATutorialAndGoesBack()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-TopRight/offset/BtnHelp");
			const string list = "RootOfAllUI/GameTutorialList/GameTutorial";
			const string titles = list + "/TutorialList/ListPanel/ListTitle";
			Assert.Equal(StringImport.GetText(352), game.Label(list + "/TutorialSettleItem/Title"));
			Assert.Equal(StringImport.GetText(2531), game.Label(titles + "/TutorialSingleTitle1/Label"));
			Assert.Equal(3, game.Find(titles).transform.childCount);

			game.Click(titles + "/TutorialSingleTitle2");
			const string detail = "RootOfAllUI/GameTutorialDetail";
			Assert.False(game.Shown(list));
			Assert.Equal(StringImport.GetText(2532), game.Label(detail + "/TutorialSettleItem/TutorialTitle/TutorialSingleTitle/Label"));
			Assert.Equal(StringImport.GetText(2523), game.Label(detail + "/TutorialList/ListPanel/Label"));

			game.Click(detail + "/TutorialSettleItem/BtnBack");
			Assert.False(game.Shown(detail));
			Assert.True(game.Shown(titles + "/TutorialSingleTitle3"));
			game.Click(list + "/TutorialSettleItem/BtnBack");
			// Ten frames for the list to close. Afterwards scene events must no longer be blocked.
			game.Frames(10);
			Assert.False(game.Shown("RootOfAllUI/GameTutorialList"));
			Assert.False(UIMainMenuUpdate.isBlockScenceEvent);
			NoErrors(game);
		}
	}

	// Job 24: the main menu's rank button asks for the ranks; the rank screen lists the top players by strength with
	// the player's own rank, and its pages switch to the challenge and arena ranks.
	[Fact]
	public void RanksShowTheTopPlayersAndTheOwnRankOnEachPage()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(MenuButtons + "/BtnShort10");
			Assert.True(game.WaitFor(() => game.Shown("RootOfAllUI/PanelRank")));
			game.Frames(1);
			string me = Net.disName;

			Assert.Equal("#1", game.Label(RankRow(1) + "/RankInfo/Rank"));
			Assert.Equal("Alice", game.Label(RankRow(1) + "/NameInfo/Name"));
			Assert.Equal("5200", game.Label(RankRow(1) + "/ScoreInfo/Score"));
			Assert.Equal(me, game.Label(RankRow(3) + "/NameInfo/Name"));
			// The player's row, third, below two others.
			Assert.Equal("13", game.Label(RankRow(3) + "/ScoreInfo/Score"));   // PlayerFs.csv: a level 1 hero 10, its armor 3
			Assert.True(game.Shown(RankRow(3) + "/RankInfo/RankKeep"));
			Assert.Equal(3, game.Find(PlayerRanks + "/RankPanel/DragPanel/ItemTable/RankGrid").transform.childCount);
			Assert.Equal("3", game.Label(PlayerRanks + "/RightItems/GuildInfo/Fs"));
			Assert.Equal(3, RankDataMgr.Instance().selfFsRank);

			game.Click(Rank + "/GuildPage/Page2");
			Assert.Equal("900", game.Label(RankRow(1) + "/ScoreInfo/Score"));
			Assert.Equal(me, game.Label(RankRow(3) + "/NameInfo/Name"));
			game.Click(Rank + "/GuildPage/Page3");
			Assert.Equal("Bob", game.Label(RankRow(2) + "/NameInfo/Name"));
			// The arena page has only two rows.
			Assert.False(game.Shown(RankRow(3)));

			game.Click(Rank + "/BtnBack");
			Assert.True(game.WaitFor(() => game.Shown(GameHarness.TopBar)));
			NoErrors(game);
		}
	}

	// Job 25: with a platform that signs in with Facebook, the server screen shows the Facebook buttons. The Facebook
	// sign-in (a stand-in that signs nobody in) fails, so nothing is bound and the screen stays as it was; the
	// player still goes in with the other Enter.
	[Fact]
	public void FailedFacebookSignInBindsNothingAndThePlayerStillGoesIn()
	{
		using (GameHarness game = new GameHarness())
		{
			// Set before the server list is asked for, so that answer carries it.
			game.Server.UsesFacebook = true;
			game.OpenSelectServer();
			game.Frames(1);
			Assert.True(game.Shown(ServerPage + "/Facebook/Login"));
			// The plain Enter is hidden, so the player goes in with Facebook/Enter.
			Assert.False(game.Shown(ServerPage + "/Enter"));

			game.Click(ServerPage + "/Facebook/Login");
			// One second of game time for the sign-in to fail.
			game.Frames(30);
			Assert.True(game.Shown(ServerPage + "/Facebook/Login"));
			Assert.False(game.Shown(ServerPage + "/Facebook/Unlock"));
			Assert.Null(Client.facebookToken);
			Assert.False(PlayerPrefs.HasKey("BindFacebook"));

			game.Click(ServerPage + "/Facebook/Enter");
			Assert.True(game.WaitFor(() => game.Label(GameHarness.TopBar + "/Name") != null));
			// EndsWith matches the request name whatever prefix it has.
			Assert.DoesNotContain(game.Seen(), s => s.EndsWith(":TryBindFacebook"));
			NoErrors(game);
		}
	}

	// Job 25: the settings' change-user box sends the typed login; a wrong password changes nothing, the right one
	// logs the game in again as the other account through the game's own login.
	[Fact]
	public void ChangeUserLogsInAsTheOtherAccountOnlyWithItsPassword()
	{
		using (GameHarness game = new GameHarness())
		{
			GameServer.Account alice = game.Server.NewAccount("alice@mail.com", "secret123");
			game.LoginAsGuest();
			long guest = Client.getPlayerInfo().getUserID();
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-TopRight/offset/BtnSetting");
			game.Click(Boxes + "/SettingMain/SettingItems/BtnChangeUser");
			const string box = GameHarness.MainMenu + "/PanelOther/Anchor-Center/offset/GameSetting/SettingChangeAccount";
			Assert.Equal(StringImport.GetText(116), game.Label(box + "/BtnChange/Label"));

			game.Type(box + "/InputEmail", "alice@mail.com");
			// A prefix of the right password, and still wrong.
			game.Type(box + "/InputPassword", "secret");
			game.Click(box + "/BtnChange");
			// mLockSend clearing means the change request's reply came back.
			Assert.True(game.WaitFor(() => !Net.self.mLockSend));
			game.Frames(5);
			Assert.Equal(guest, Client.getPlayerInfo().getUserID());
			// The guest keeps its kept name, "guest" followed by its user id.
			Assert.Equal("guest" + guest, PlayerPrefs.GetString("name"));

			game.Type(box + "/InputPassword", "secret123");
			game.Click(box + "/BtnChange");
			Assert.True(game.WaitFor(() => Client.getPlayerInfo().getUserID() == alice.UserID
				&& game.Label(GameHarness.TopBar + "/Name") != null, 10f));
			Assert.Equal("[+]" + alice.DisName, game.Label(GameHarness.TopBar + "/Name"));
			Assert.Equal("alice@mail.com", PlayerPrefs.GetString("name"));
			NoErrors(game);
		}
	}

	// Job 26: the top bar's gem button opens the gem shop; buying a pack goes to the platform
	// (PlatformAPI.Buy), which answers unpaid: nothing is sent for billing, nothing is credited.
	[Fact]
	public void GemPurchaseEndsUnpaidWithNothingCredited()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.TopBar + "/Gem/BtnBuyGem");
			Assert.True(game.WaitFor(() => game.Shown(GemPack)));
			// A pack of 200. The player starts with 100 gems.
			Assert.Equal("200", game.Label(GemPack + "/GemValue"));

			game.Click(GemPack + "/BtnCost");
			game.Frames(10);
			Assert.False(game.Shown(Boxes + "/waitting"));
			Assert.Equal(100, Client.getPlayerInfo().gem);
			Assert.Equal("100", game.Label(ShopGem));
			Assert.False(PlayerPrefs.HasKey("BillingData"));
			Assert.DoesNotContain("game:billing", game.Seen());
			Assert.Equal(100, game.Server.TavernShopAccounts[Client.getPlayerInfo().getUserID()].Gem);
			NoErrors(game);
		}
	}

	// Job 26: a purchase the platform reports paid (only this test's own switch makes it so) is sent for billing with
	// its receipt; the server's AddGem credits the pack and clears the kept receipt.
	[Fact]
	public void PurchaseThePlatformPaidIsCreditedAndItsReceiptCleared()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.TopBar + "/Gem/BtnBuyGem");
			Assert.True(game.WaitFor(() => game.Shown(GemPack)));
			// Reset in finally, so a failing click never leaves later purchases paid.
			AndroidJavaClass.PayPurchases = true;
			game.Server.PaysReceipts = true;
			try
			{
				game.Click(GemPack + "/BtnCost");
			}
			finally
			{
				AndroidJavaClass.PayPurchases = false;
			}
			// 100 start gems plus the 200 pack.
			Assert.True(game.WaitFor(() => game.Label(ShopGem) == "300"));
			Assert.Contains("game:billing", game.Seen());
			Assert.Equal(300, Client.getPlayerInfo().gem);
			Assert.False(PlayerPrefs.HasKey("BillingData"));
			NoErrors(game);
		}
	}

	// Job 26: the main menu asks for its ad; the rating ad, answered "no", is cleared and the gem ad takes its place,
	// which opens the gem shop.
	[Fact]
	public void AnsweredRatingAdGivesWayToTheGemAdThatOpensTheGemShop()
	{
		using (GameHarness game = new GameHarness())
		{
			game.Server.ShowsAds = true;
			game.LoginAsGuest();
			Assert.True(game.WaitFor(() => game.Shown(Ads + "/AdFive")));
			game.Click(Ads + "/AdFive/offset/Roll/BtnNoFive");
			Assert.True(game.WaitFor(() => game.Shown(Ads + "/AdGem")));
			Assert.False(game.Shown(Ads + "/AdFive"));
			Assert.Contains("game:ClearAD", game.Seen());

			game.Click(Ads + "/AdGem/offset/Roll/BtnGo");
			Assert.True(game.WaitFor(() => game.Shown(GemPack)));
			Assert.Equal(2, Client.getShopUIInstance().getDetailIndex());
			NoErrors(game);
		}
	}

	// Job 26: a receipt typed into the kept data with any sign is sent at login and refused: nothing is credited.
	[Fact]
	public void AForgedReceiptIsRefusedAtLogin()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			// Saved before Restart so the kept data outlasts it. The receipt names this player's
			// user id.
			PlayerPrefs.SetString("BillingData", "test_1_" + Client.getPlayerInfo().getUserID() + "_3");
			PlayerPrefs.SetString("BillingSign", "x");
			PlayerPrefs.Save();
			game.Restart();
			game.LoginAsGuest();
			Assert.Contains("game:billing", game.Seen());
			// Still the 100 start gems.
			Assert.Equal("100", game.Label(GameHarness.TopBar + "/Gem"));
			NoErrors(game);
		}
	}
}
