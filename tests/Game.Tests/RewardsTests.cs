using Config;
using Message;
using UnityEngine;
using Xunit;

// Jobs 19-22: treasure maps (the black market), rewards, entrust and offline experience, settings. Each test starts at
// the program's start, logs in as a guest and opens its screen with the main menu's buttons, as a player does. What the
// game server learns in battles (a map's treasure found, an entrust's count) comes from the stand-in's TreasureFound and
// EntrustCounted (Rows.Rewards.cs); its reply rows give a new account the bonuses these tests take.
public class RewardsTests
{
	const string Boxes = "RootOfAllUI/MsgPanel/Anchor-Center/offset";
	const string Note = Boxes + "/TemporaryInfoBox/Label";
	const string Settings = Boxes + "/SettingMain/SettingItems";
	const string BtnGrid = GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid";

	static void NoErrors(GameHarness game)
	{
		// The message lists every error the game logged.
		Assert.True(game.Errors.Count == 0, string.Join("\n", game.Errors));
	}

	// The tavern's level-up button (+5 levels a tap) until the hero reaches the level, then back to the main menu.
	// Job 19: a treasure map bought for gold opens; sold back for half; bought again, its treasure found and taken;
	// then one more leads to its level on the world map.
	[Fact]
	public void TreasureMapIsBoughtSoldAndItsTreasureTaken()
	{
		const string market = "RootOfAllUI/PanelBlackMarket";
		const string map1 = market + "/PanelOther/Anchor-Center/offset/BlackMarketMarket/TreasureMap1";
		const string gold = market + "/PanelFrame/Anchor-Center/offset/Money/Gold";
		const string indexMap = Boxes + "/BlackMarketIndexMap/Anchor-Center/offset/IndexMapItem";
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			// Level 16 keeps the second map locked behind its level 26.
			game.RaiseHero(15);
			game.Click(BtnGrid + "/BtnShort07");
			Assert.True(game.WaitFor(() => game.Label(map1 + "/BtnBuy/Label") == "100"));
			Assert.Equal("Gold", game.Find(map1 + "/BtnBuy/Icon").GetComponent<UISprite>().spriteName);
			Assert.Equal("2/3", game.Label(map1 + "/LabelStockValue"));
			Assert.Equal("Needs hero level 26", game.Label(market + "/PanelOther/Anchor-Center/offset/BlackMarketMarket/TreasureMap2/LockTips/Label"));

			game.Click(map1 + "/BtnBuy");
			Assert.True(game.WaitFor(() => game.Shown(indexMap + "/BtnGo")));
			Assert.Equal("Go", game.Label(indexMap + "/BtnGo/Label"));
			Assert.Equal("You got Common Treasure Map", game.Label(Note));
			// 1000 gold at the start less the map's price of 100.
			Assert.Equal("900", game.Label(gold));
			Assert.Equal("1/3", game.Label(map1 + "/LabelStockValue"));
			PlayerTreasureMap map = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(1);
			Assert.Equal(3, map.mapID);
			game.Click(indexMap + "/BtnClose");
			game.Frames(1);
			Assert.False(game.Shown(indexMap));

			game.Click(map1 + "/BtnSell");
			game.Click(Boxes + "/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => game.Shown(map1 + "/BtnBuy")));
			// Selling returns half the price: 900 + 50.
			Assert.Equal("950", game.Label(gold));
			// The same object fetched after the first purchase is read again; the test relies on
			// the manager updating it in place.
			Assert.Equal(0, map.mapID);

			game.Click(map1 + "/BtnBuy");
			Assert.True(game.WaitFor(() => map.mapID == 3));
			game.Click(indexMap + "/BtnClose");
			game.Frames(1);
			// The server is told that slot 1's treasure was found, as a battle would tell it.
			Assert.True(game.Server.TreasureFound(Client.getPlayerInfo().getUserID(), 1));
			Assert.True(game.WaitFor(() => map.haveBonus == 1));
			game.Click(map1 + "/BtnOpen");
			// Once the treasure is found, the index map offers the bonus and no longer the way
			// there.
			Assert.False(game.Shown(indexMap + "/BtnGo"));
			game.Click(indexMap + "/BtnBonus");
			string treasure = Boxes + "/BlackMarketGodTreasure/Anchor-Center/offset/GotTreasureItem";
			Assert.True(game.WaitFor(() => game.Shown(treasure)));
			Assert.Equal("Treasure found!", game.Label(treasure + "/Title"));
			Assert.Equal("Gold x 1000", game.Label(treasure + "/BonusGrid/Bonus1/Count"));
			Assert.Equal("[ffffff]Health Potion[-] x 2", game.Label(treasure + "/BonusGrid/Bonus3/Count"));
			Assert.Equal(2, PlayerItemManager.getPlayerItemCount(30));
			game.Click(treasure + "/BtnOK");
			game.Frames(1);
			Assert.False(game.Shown(treasure));
			// 950 less 100 for the map bought again, plus the treasure's 1000.
			Assert.Equal("1850", game.Label(gold));
			Assert.True(game.Shown(map1 + "/BtnBuy"));

			game.Click(map1 + "/BtnBuy");
			Assert.True(game.WaitFor(() => game.Shown(indexMap + "/BtnGo")));
			game.Click(indexMap + "/BtnGo");
			Assert.True(game.WaitFor(() => game.Shown("RootOfAllUI/PanelWorldMap2")));
			NoErrors(game);
		}
	}

	// Job 19: selling one treasure map keeps the world map's mark of another map still held.
	[Fact]
	public void SellingOneTreasureMapKeepsAnotherOnTheWorldMap()
	{
		const string maps = "RootOfAllUI/PanelBlackMarket/PanelOther/Anchor-Center/offset/BlackMarketMarket/TreasureMap";
		const string indexMap = Boxes + "/BlackMarketIndexMap/Anchor-Center/offset/IndexMapItem";
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			// From level 1, five taps land exactly on 26, which unlocks the second map.
			game.RaiseHero(26);
			game.Click(BtnGrid + "/BtnShort07");
			Assert.True(game.WaitFor(() => game.Shown(maps + "2/BtnBuy")));
			PlayerTreasureMap map2 = PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(2);
			foreach (string map in new[] { "1", "2" })
			{
				game.Click(maps + map + "/BtnBuy");
				Assert.True(game.WaitFor(() => game.Shown(indexMap + "/BtnGo")));
				game.Click(indexMap + "/BtnClose");
				game.Frames(1);
			}
			Assert.NotEqual(0, map2.mapID);

			game.Click(maps + "1/BtnSell");
			game.Click(Boxes + "/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => game.Shown(maps + "1/BtnBuy")));
			// Only the sold map's slot is cleared on the world map; slot 2 still shows its map.
			Assert.Equal(0, UINewWroldMapUpdata.GetTreasureMapIndex(1));
			Assert.Equal(map2.mapID, UINewWroldMapUpdata.GetTreasureMapIndex(2));
			NoErrors(game);
		}
	}

	const string Charge = Boxes + "/ChargePanel";
	const string ChargeLeft = Charge + "/LeftItem";
	const string ChargePages = Charge + "/RightItem/RightPage";

	static void OpenCharge(GameHarness game)
	{
		game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-TopRight/offset/BtnOnlineBonus");
		Assert.True(game.WaitFor(() => game.Shown(ChargeLeft)));
		game.Frames(1);
	}

	// Job 20: a gift code typed in is sent and its reward shows: the gems on the top bar.
	[Fact]
	public void GiftCodeIsSentAndItsRewardShows()
	{
		const string box = ChargePages + "6/GiftExChangeBox";
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			OpenCharge(game);
			game.Click(ChargeLeft + "/Checkbox06");
			Assert.Equal("Gift Code", game.Label(box + "/Title"));
			game.Type(box + "/Input", "welcome");
			game.Click(box + "/BtnConfirm");
			Assert.True(game.WaitFor(() => game.Shown(box + "/SuccessTip")));
			Assert.Contains("game:requestExhangeGift", game.Seen());
			// 200 is the 100 gems a new account holds plus the gift code's gems.
			Assert.True(game.WaitFor(() => game.Label(GameHarness.TopBar + "/Gem") == "200"));
			Assert.Equal(200, Client.getPlayerInfo().gem);
			NoErrors(game);
		}
	}

	// Job 20: a wrong gift code is refused with the note the code gives, after the wait, and the code can be typed again.
	[Fact]
	public void WrongGiftCodeIsRefused()
	{
		const string box = ChargePages + "6/GiftExChangeBox";
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			OpenCharge(game);
			game.Click(ChargeLeft + "/Checkbox06");
			game.Type(box + "/Input", "nothing");
			game.Click(box + "/BtnConfirm");
			Assert.True(game.WaitFor(() => game.Label(Note) == "That gift code is not valid."));
			Assert.True(game.Shown(box + "/BtnConfirm"));
			Assert.False(game.Shown(box + "/SuccessTip"));
			// A refused code leaves the new account's 100 gems.
			Assert.Equal(100, Client.getPlayerInfo().gem);
			NoErrors(game);
		}
	}

	// Job 20: the login bonus, the online bonus after five minutes on line (an item box), the daily mystery box (the day's
	// gold once: a second tap pays nothing) and the level gift (5 health potions and 1000 gold).
	[Fact]
	public void LoginOnlineDailyAndLevelBonusesAreTaken()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.RaiseHero(5);
			OpenCharge(game);
			string login = ChargePages + "1/AccuLogin";
			Assert.Equal("Logged in 1 days", game.Label(login + "/LoginCount"));
			game.Click(login + "/BtnRecieve");
			Assert.True(game.WaitFor(() => game.Shown(login + "/ItemGrid/Item01/Obtained")));
			Assert.Equal("You got [ffffff]Gold[-]! x1000", game.Label(Note));
			Assert.False(game.Shown(login + "/BtnRecieve"));
			// 1000 gold at the start plus the login bonus's 1000.
			Assert.True(game.WaitFor(() => Client.getPlayerInfo().money == 2000));

			// 300 seconds is the five minutes the online bonus needs.
			Engine.Step(300f);
			game.Click(ChargeLeft + "/Checkbox04");
			string online = ChargePages + "4/Items/BonusItemGrid/Item1";
			Assert.True(game.Shown(online + "/BtnGot"));
			game.Click(online + "/BtnGot");
			Assert.True(game.WaitFor(() => game.Shown(online + "/GotIcon")));
			Assert.False(game.Shown(online + "/BtnGot"));
			Assert.NotNull(PlayerEquipManager.Instance().getPlayerEquipByItemID(21, true));

			game.Click(ChargeLeft + "/Checkbox03");
			game.Click(ChargePages + "3/DailyLogin/DailyMysteryGrid/BtnLottery");
			Assert.True(game.WaitFor(() => game.Label(Note) == "Daily gold +300"));
			Assert.False(Client.getDailyBonus());
			// 2000 plus the day's 300.
			Assert.Equal(2300, Client.getPlayerInfo().money);
			game.Click(ChargePages + "3/DailyLogin/DailyMysteryGrid/BtnLottery");
			// The second tap is still sent; ten more frames let any reply land before checking
			// that it paid nothing.
			Assert.True(game.WaitFor(() => game.Seen().FindAll(x => x == "game:BonusLottery").Count == 2));
			game.Frames(10);
			Assert.Equal(2300, Client.getPlayerInfo().money);

			game.Click(ChargeLeft + "/Checkbox05");
			string gift = ChargePages + "5/DragPos/DragPanel/Pos/LevelGrid01";
			Assert.Equal("Lv 5", game.Label(gift + "/Level"));
			game.Click(gift + "/BtnGetLevelGift");
			Assert.True(game.WaitFor(() => game.Shown(gift + "/Obtained")));
			Assert.Equal("Level 5 gift received!", game.Label(Note));
			// 2300 plus the level gift's 1000.
			Assert.Equal(3300, Client.getPlayerInfo().money);
			Assert.Equal(5, PlayerItemManager.getPlayerItemCount(30));
			game.Click(Charge + "/BtnClose");
			game.Frames(1);
			Assert.False(game.Shown(Charge));
			NoErrors(game);

			// the next login shows the level gift taken
			game.Restart();
			game.LoginAsGuest();
			OpenCharge(game);
			game.Click(ChargeLeft + "/Checkbox05");
			Assert.True(game.Shown(gift + "/Obtained"));
			Assert.False(game.Shown(gift + "/BtnGetLevelGift"));
		}
	}

	// Job 20: the charge pages show the server's gifts with nothing charged: the first charge's gift, the accumulated
	// charge's target, the charge rank's tiers and the time-limited charge's tiers with their times left. "Charge now"
	// opens the gem shop, whose purchase stays unpaid.
	[Fact]
	public void ChargePagesShowTheirGiftsAndChargeNowOpensTheGemShop()
	{
		const string gem = "RootOfAllUI/PanelShop/PanelOther/Anchor-Center/offset/GemDragPos/DragPanel/GemGrid/ShopScrollItem1";
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			OpenCharge(game);
			game.Click(ChargeLeft + "/Checkbox07");
			string first = ChargePages + "7/Items/ChargeItems";
			Assert.Equal("x10", game.Label(first + "/GiftContains/Item1/Count"));
			Assert.Equal("Key2", game.Find(first + "/GiftContains/Item3/Icon").GetComponent<UISprite>().spriteName);
			Assert.True(game.Shown(first + "/BtnCharge"));
			game.Click(ChargeLeft + "/Checkbox08");
			Assert.Equal("Charged: 0", game.Label(ChargePages + "8/Items/AccuCount"));
			Assert.Equal("1000", game.Label(ChargePages + "8/Items/MaxCount"));
			game.Click(ChargeLeft + "/Checkbox09");
			game.Frames(1);
			string rank = ChargePages + "9/Items";
			Assert.Equal("Rank 1", game.Label(rank + "/Grid/Bonus1/Rank"));
			Assert.Equal("Rank 2-5", game.Label(rank + "/Grid/Bonus2/Rank"));
			Assert.Equal("Rank 21-50:Restores health in battle.", game.Label(rank + "/RankBonus5"));
			Assert.StartsWith("Ends in 167:", game.Label(rank + "/RemainTime"));
			game.Click(ChargeLeft + "/Checkbox10");
			game.Frames(1);
			string tier = ChargePages + "10/DragPos/DragPanel/Pos/Bonus02";
			Assert.Equal("500", game.Label(tier + "/CreditItems/Label"));
			Assert.Equal("x2", game.Label(tier + "/BonusItems/Item2/Num"));
			Assert.Equal("0", game.Label(ChargePages + "10/AccuValue"));
			Assert.StartsWith("71:", game.Label(ChargePages + "10/FinishTime"));

			game.Click(ChargePages + "10/BtnCharge");
			Assert.True(game.WaitFor(() => game.Shown(gem + "/BtnCost")));
			Assert.False(game.Shown(Charge));
			game.Click(gem + "/BtnCost");
			game.Frames(10);
			// The purchase is never paid, so the gems stay at 100 and nothing is added to the
			// charge count.
			Assert.Equal(100, Client.getPlayerInfo().gem);
			Assert.Equal(0, ChargeGiftMgr.Instance().accuChargeCount);
			NoErrors(game);
		}
	}

	// Job 20: the charge rank, the time-limited charge and the time-limited bonus end at fixed times: after 50 minutes and a
	// re-login each shows 50 minutes less left; after the time-limited charge's 3 days its tab is gone.
	[Fact]
	public void ChargeCountdownsGoOnAcrossALogin()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			// 3000 seconds is 50 minutes; each countdown below then starts 50 minutes lower, e.g.
			// "167:59" becomes "167:09" and "71:59" becomes "71:09".
			game.Server.TimePassed = 3000;
			game.Restart();
			game.LoginAsGuest();
			OpenCharge(game);
			game.Click(ChargeLeft + "/Checkbox02");
			game.Frames(1);
			Assert.StartsWith("00:09:", game.Label(ChargePages + "2/RemainTime"));
			game.Click(ChargeLeft + "/Checkbox09");
			game.Frames(1);
			Assert.StartsWith("Ends in 167:09:", game.Label(ChargePages + "9/Items/RemainTime"));
			game.Click(ChargeLeft + "/Checkbox10");
			game.Frames(1);
			Assert.StartsWith("71:09:", game.Label(ChargePages + "10/FinishTime"));
			// 3 days is 259200 seconds: the time-limited charge's 72 hours are over, while the
			// charge rank's 167 hours are not.
			game.Server.TimePassed = 3 * 24 * 3600;
			game.Restart();
			game.LoginAsGuest();
			OpenCharge(game);
			Assert.True(game.Shown(ChargeLeft + "/Checkbox09"));
			Assert.False(game.Shown(ChargeLeft + "/Checkbox10"));
			NoErrors(game);
		}
	}

	// Job 20: the time-limited bonus's second window, open from 5 hours after the start, is taken once: a second Get (sent
	// unchecked) is refused and the next login shows it taken.
	[Fact]
	public void TheSecondTimeLimitBonusIsTakenOnce()
	{
		const string got = ChargePages + "2/BtnGot";
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			// 18600 seconds is 5 h 10 min, past the second window's start at 5 h; "1:49" left puts
			// its end near 7 h.
			game.Server.TimePassed = 18600;
			game.Restart();
			game.LoginAsGuest();
			OpenCharge(game);
			game.Click(ChargeLeft + "/Checkbox02");
			game.Frames(1);
			Assert.StartsWith("1:49:", game.Label(ChargePages + "2/RemainTime"));
			Assert.Equal("Get", game.Label(got + "/Label"));
			game.Click(got);
			Assert.True(game.WaitFor(() => game.Label(got + "/Label") == "Taken"));
			// Sent straight to the server, past the button that now reads "Taken", so that the
			// server itself has to refuse it.
			Message.Server.gotTimeLimitBonus();
			// Waiting for the second send and then ten frames lets the server's reply arrive
			// before its record is read.
			Assert.True(game.WaitFor(() => game.Seen().FindAll(x => x == "game:gotTimeLimitBonus").Count == 2));
			game.Frames(10);
			// The first window was never taken and the second only once.
			Assert.Equal(new byte[] { 0, 1 }, game.Server.RewardsAccounts[Client.getPlayerInfo().getUserID()].TimeLimitGot);
			game.Restart();
			game.LoginAsGuest();
			OpenCharge(game);
			game.Click(ChargeLeft + "/Checkbox02");
			game.Frames(1);
			Assert.Equal("Taken", game.Label(got + "/Label"));
			NoErrors(game);
		}
	}

	// Job 20: an achievement's step bonus is taken from the list the top bar opens.
	[Fact]
	public void AchievementBonusIsTaken()
	{
		const string achieve = Boxes + "/AchievePanel/AchieveUI/AchieveDragPanel/AchieveGrid/Achieve1";
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.TopBar + "/BtnAchieve");
			Assert.True(game.WaitFor(() => game.Shown(achieve + "/AchieveProgress/BtnAward")));
			Assert.Equal("Monster Hunter", game.Label(achieve + "/Name"));
			game.Click(achieve + "/AchieveProgress/BtnAward");
			Assert.True(game.WaitFor(() => PlayerAchieveMgr.Instance().GetPlayerAchieve(1).getStep == 1));
			Assert.Equal("[ffffff]Gold[-] x500", game.Label(Note));
			Assert.Equal("1500", game.Label(GameHarness.TopBar + "/Gold"));
			Assert.False(game.Shown(achieve + "/AchieveProgress/BtnAward"));
			Assert.Equal("12/100", game.Label(achieve + "/AchieveProgress/Progress Bar/Label"));
			game.Click(Boxes + "/AchievePanel/BtnClose");
			game.Frames(1);
			Assert.False(game.Shown(Boxes + "/AchievePanel"));
			NoErrors(game);
		}
	}

	// Job 20: the activity board lists the server's activity; its detail shows the targets, bonuses and score.
	[Fact]
	public void ActivityBoardShowsTheActivity()
	{
		const string panel = "RootOfAllUI/PanelActivity";
		const string detail = Boxes + "/ActivityDetail/Items";
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-TopRight/offset/BtnActivity");
			string unit = panel + "/PanelFrame/Anchor-Center/offset/AllActivitys/DragPanel/ActivityGrid/Activity1";
			Assert.True(game.WaitFor(() => game.Label(unit + "/Name") == "Goblin Hunt"));
			game.Click(unit + "/Frame");
			Assert.Equal("Hunt goblins for points this week.", game.Label(detail + "/Detail"));
			Assert.Equal("300score bonus: [ffffff]Health Potion[-]x3", game.Label(detail + "/BonusGrid/Bonus1/Label"));
			Assert.Equal(0.15f, game.Find(detail + "/Progress/Progress Bar").GetComponent<UISlider>().sliderValue, 3);
			game.Click(detail + "/BtnClose");
			game.Frames(1);
			Assert.False(game.Shown(detail));
			NoErrors(game);
		}
	}

	// Job 20: at the town's fountain the pool gamble takes gold and gives the prize it shows; short of gems it says so.
	[Fact]
	public void PoolGambleTakesGoldAndShowsThePrize()
	{
		const string pool = Boxes + "/PanelPoolMenu";
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.TopBar + "/BtnAskGold");
			// The top bar's button raises the gold to 101000.
			Assert.True(game.WaitFor(() => Client.getPlayerInfo().money == 101000));
			Transform heads = game.Find(GameHarness.MainMenu + "/PanelOther/CenterNoScale/offset").transform;
			// The head's object name is not fixed, so its path is built from the only child.
			Assert.Equal(1, heads.childCount);
			game.Click(GameHarness.MainMenu + "/PanelOther/CenterNoScale/offset/" + heads.GetChild(0).name + "/Button");
			Assert.True(game.WaitFor(() => game.Shown(pool + "/BuyBefor/UseGold")));
			Assert.False(game.Shown(GameHarness.MainMenu));

			game.Click(pool + "/BuyBefor/UseGem");
			// A new account's 100 gems are too few for the gem gamble.
			Assert.Equal("Not enough gems.", game.Label(Note));
			game.Click(pool + "/BuyBefor/UseGold");
			game.Click(Boxes + "/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => game.Shown(pool + "/BuyAfter/one")));
			Assert.Equal("[ffffff]Health Potion[-] x 3", game.Label(pool + "/BuyAfter/one/Item/Tex_des"));
			Assert.Equal(3, PlayerItemManager.getPlayerItemCount(30));
			// The gold gamble cost 2800: 101000 less 2800.
			Assert.Equal("98200", game.Label(pool + "/Moneys/Label_Money"));
			game.Click(pool + "/BuyAfter/BtnBack");
			Assert.True(game.Shown(pool + "/BuyBefor"));
			game.Click(pool + "/BtnClose");
			game.Frames(1);
			Assert.False(game.Shown(pool));
			Assert.True(game.Shown(GameHarness.TopBar));
			NoErrors(game);
		}
	}

	// Job 20: the second achievement's first step shows "Exp x100": taken, it goes to the hero (a level 1 hero's whole
	// bar: level 2), also at the next login.
	[Fact]
	public void AnAchievementsExpGoesToTheHero()
	{
		const string achieve = Boxes + "/AchievePanel/AchieveUI/AchieveDragPanel/AchieveGrid/Achieve2";
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.TopBar + "/BtnAchieve");
			Assert.True(game.WaitFor(() => game.Shown(achieve + "/AchieveProgress/BtnAward")));
			game.Click(achieve + "/AchieveProgress/BtnAward");
			Assert.True(game.WaitFor(() => PlayerAchieveMgr.Instance().GetPlayerAchieve(2).getStep == 1));
			Assert.Equal("[ffffff]Exp[-] x100", game.Label(Note));
			// The 100 exp fills a level 1 hero's whole bar.
			Assert.Equal(2, PlayerHeroManager.Instance().getHero(1).level);
			NoErrors(game);
			game.Restart();
			game.LoginAsGuest();
			Assert.Equal(2, PlayerHeroManager.Instance().getHero(1).level);
		}
	}

	// Job 21: the day's entrust is accepted, counted by the server, its bonus taken (500 gold, 2 iron ores and the exp it
	// shows: level.csv's 50 a level at 16); then the offline experience (300 a level): both go to the hero, who has them
	// at the next login too. An Entrust Token bought in the shop refreshes the entrust and is spent.
	[Fact]
	public void EntrustIsAcceptedAndRewardedAndOfflineExperienceTaken()
	{
		const string panel = Boxes + "/EntrustPanel";
		const string page = panel + "/RightItem/RightPage2/Items";
		using (GameHarness game = new GameHarness("Hero", 30, 6))
		{
			game.LoginAsGuest();
			// At +5 levels a tap from level 1 the hero goes 1, 6, 11, 16: asking for 15 stops at
			// 16, the level the exp and offline checks below use.
			game.RaiseHero(15);
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Left/offset/EntrustInfo");
			Assert.True(game.WaitFor(() => game.Shown(panel + "/LeftItem/Checkbox2")));
			game.Click(panel + "/LeftItem/Checkbox2");
			Assert.Equal("0/10", game.Label(page + "/Process"));
			Assert.Equal("[ff0000]Not accepted[-]", game.Label(page + "/State"));
			Assert.Equal("Kill 10 monsters", game.Label(page + "/Target"));
			game.Click(page + "/BtnRefresh");
			// Refused in the client: the storage holds no token, so nothing is sent.
			Assert.Equal("You need a [ffffff]Entrust Token[-].", game.Label(Note));   // no token in the storage
			Assert.DoesNotContain("game:refreshEntrust", game.Seen());

			game.Click(page + "/BtnAccept");
			Assert.True(game.WaitFor(() => game.Label(page + "/State") == "In progress"));
			Assert.True(game.Shown(page + "/BtnContinue"));
			game.Server.EntrustCounted(Client.getPlayerInfo().getUserID(), 10);
			Assert.True(game.WaitFor(() => EntrustSysMgr.playerEntrust.state == 2));
			game.Click(panel + "/LeftItem/Checkbox2");
			Assert.Equal("Complete", game.Label(page + "/State"));
			game.Click(page + "/BtnConfirm");
			Assert.True(game.WaitFor(() => EntrustSysMgr.playerEntrust.entrustID == 2));
			Assert.Equal("0/20", game.Label(page + "/Process"));
			Assert.Equal("1500", game.Label(GameHarness.TopBar + "/Gold"));
			// The bonus gives 2 iron ores, so 12 means the new account already held 10.
			Assert.Equal(12, PlayerItemManager.getPlayerItemCount(40));
			PlayerHero hero = PlayerHeroManager.Instance().getHero(1);
			// 800 is level.csv's 50 a level times the hero's level 16.
			Assert.Equal(800, hero.exp);
			Assert.EndsWith("[ffffff]Exp[-]x800", game.Label(Note));

			game.Click(panel + "/LeftItem/Checkbox3");
			string offline = panel + "/RightItem/RightPage5/Items";
			// Read from level.csv, so the check follows the table.
			int exp = LevelMgr.Instance().GetLevelCfg(16).offLineExp;
			Assert.Equal(exp.ToString(), game.Label(offline + "/ExpectedAward"));
			game.Click(offline + "/BtnGet");
			Assert.True(game.WaitFor(() => game.Label(Note) == "You got " + exp + "! exp"));
			Assert.Equal(800 + exp, hero.exp);
			Assert.Equal(16, hero.level);
			// The offline exp then waits 23 hours.
			Assert.Equal("23 : 0 : 0", game.Label(offline + "/RestTime"));

			game.Click(panel + "/BtnClose");
			game.BuyInShop("Btn4", "ShopScrollItem05", "BtnGem", 1);
			// Item 3202 is the Entrust Token just bought.
			Assert.Equal(1, PlayerItemManager.getPlayerItemCount(3202));
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Left/offset/EntrustInfo");
			Assert.True(game.WaitFor(() => game.Shown(panel + "/LeftItem/Checkbox2")));
			game.Click(panel + "/LeftItem/Checkbox2");
			game.Click(page + "/BtnRefresh");
			game.Click(Boxes + "/MessageBox/BtnConfirm");
			// Refreshing spends the token and brings the next entrust.
			Assert.True(game.WaitFor(() => EntrustSysMgr.playerEntrust.entrustID == 3));
			NoErrors(game);
			game.Restart();
			game.LoginAsGuest();
			hero = PlayerHeroManager.Instance().getHero(1);
			Assert.Equal(800 + exp, hero.exp);
			// The restored exp bar matches level 16's config, so the level was kept too.
			Assert.Equal(LevelMgr.Instance().GetLevelCfg(16).exp, hero.maxExp);
			// The token spent in the refresh is gone after a login too.
			Assert.Equal(0, PlayerItemManager.getPlayerItemCount(3202));
		}
	}

	// Job 22: another language changes the shown strings and is kept after a restart.
	[Fact]
	public void AnotherLanguageChangesTheStringsAndIsKept()
	{
		// The try is the using's body, so the finally runs before the harness is disposed and even
		// when an assertion fails; the static string table must never stay in Chinese for the
		// tests after this one.
		using (GameHarness game = new GameHarness())
		try
		{
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-TopRight/offset/BtnSetting");
			Assert.Equal("English", game.Label(Settings + "/SettingLanguage/CountryLabel"));
			game.Click(Settings + "/SettingLanguage");
			string grid = GameHarness.MainMenu + "/PanelOther/Anchor-Center/offset/GameSetting/SettingLanguage/ScrollPanelZone/LanguageGrid";
			Assert.Equal("简体中文", game.Label(grid + "/SingleLanguage1/Label"));
			game.Click(grid + "/SingleLanguage1");
			Assert.Equal("简体中文", game.Label(Settings + "/SettingLanguage/CountryLabel"));
			Assert.Equal("仓库", game.Label(BtnGrid + "/BtnShort01/Label"));

			game.Click(Settings + "/CheckboxMusic");
			Assert.Equal("关", game.Label(Settings + "/CheckboxMusic/Label"));
			game.Click(Settings + "/Quality3");
			game.Click(Boxes + "/SettingMain/BtnClose");
			Assert.False(game.Shown(Boxes + "/SettingMain"));
			// 0 is music off; the third quality button stores 2.
			Assert.Equal(0, PlayerPrefs.GetInt("SettingCfg_Sound"));
			Assert.Equal(2, PlayerPrefs.GetInt("Quality"));

			game.Restart();
			game.LoginAsGuest();
			// The chosen language is read back at the next start.
			Assert.Equal(1, Client.languageFlag);
			Assert.Equal("仓库", game.Label(BtnGrid + "/BtnShort01/Label"));
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-TopRight/offset/BtnSetting");
			Assert.Equal("简体中文", game.Label(Settings + "/SettingLanguage/CountryLabel"));
			NoErrors(game);
		}
		finally
		{
			// the string table is static: the next tests read English
			Client.languageFlag = Language.LanguageIndex_English;
			StringImport.Instance().ImportBaseString();
		}
	}

	// Job 22's string tables, skill and rune strings: in 简体 and 繁體 each string with an English text has its own, with
	// no English word left but the marks that are the same in every language.
	[Fact]
	public void TheChineseStringTablesLeaveNoEnglishText()
	{
		using (GameHarness game = new GameHarness())
		try
		{
			StringImport.Instance().UnInitial();
			StringImport.Instance().ImportAllString();
			string[] english = StringImport.Instance().gameAllStringTable;
			foreach (int language in new[] { Language.LanguageIndex_SimplifiedChinese, Language.LanguageIndex_TraditionalChinese })
			{
				Client.languageFlag = language;
				StringImport.Instance().ImportBaseString();
				string[] table = StringImport.Instance().gameAllStringTable;
				Assert.Equal(english.Length, table.Length);
				for (int id = 0; id < english.Length; id++)
				{
					// These words stay the same in every language, so they are taken out before
					// the check.
					string words = System.Text.RegularExpressions.Regex.Replace(table[id], "DPS|ID|Facebook", "");
					// Only ids with English text count; two Latin letters in a row make a word, so
					// single letters may stay.
					Assert.False(english[id].Trim() != "" && System.Text.RegularExpressions.Regex.IsMatch(words, "[A-Za-z]{2}"), id + ": " + table[id]);
				}
				foreach (string[] strings in new[] { english, table })
					Assert.All(new[] { 3420, 3470 }, id => Assert.Contains("{0}", strings[id]));	// the pet food's name, the rank
				for (int id = 1; id <= 300; id++)
					foreach (string text in new[] { StringImport.GetSkillText(id), StringImport.GetRuneText(id) })
						Assert.False(text != "null" && System.Text.RegularExpressions.Regex.IsMatch(text, "[A-Za-z]{2}"), id + ": " + text);
				string name = "", desc = "";
				StringImport.GetSkillName("bite", ref name, ref desc);
				// The skill's name and description may not hold even one Latin letter.
				Assert.False(System.Text.RegularExpressions.Regex.IsMatch(name + desc, "[A-Za-z]"), name + desc);
			}
		}
		finally
		{
			Client.languageFlag = Language.LanguageIndex_English;
			StringImport.Instance().ImportBaseString();
		}
	}

	// Jobs 20 and 21: a button whose collider the game switched off takes no tap: the level 20 gift at hero level 16,
	// and the offline exp a second time during its wait, taken again once the wait is over.
	[Fact]
	public void GiftNotReachedAndOfflineExpTakenAreNotSentAgain()
	{
		const string panel = Boxes + "/EntrustPanel";
		using (GameHarness game = new GameHarness("Hero", 30, 6))
		{
			game.LoginAsGuest();
			game.RaiseHero(15);
			OpenCharge(game);
			game.Click(ChargeLeft + "/Checkbox05");
			string gift = ChargePages + "5/DragPos/DragPanel/Pos/LevelGrid03";
			Assert.Equal("Lv 20", game.Label(gift + "/Level"));
			// Counted before the tap, so only this tap's send is measured.
			int gifts = game.Seen().FindAll(s => s == "game:GetLevelGift").Count;
			game.Click(gift + "/BtnGetLevelGift");
			// The hero is level 16, short of the gift's 20, so the tap sends nothing.
			game.Frames(5);
			Assert.Equal(gifts, game.Seen().FindAll(s => s == "game:GetLevelGift").Count);
			Assert.False(game.Shown(gift + "/Obtained"));
			game.Click(Charge + "/BtnClose");

			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Left/offset/EntrustInfo");
			Assert.True(game.WaitFor(() => game.Shown(panel + "/LeftItem/Checkbox3")));
			game.Click(panel + "/LeftItem/Checkbox3");
			string offline = panel + "/RightItem/RightPage5/Items";
			game.Click(offline + "/BtnGet");
			// The wait shown is the sign that the first take went through.
			Assert.True(game.WaitFor(() => game.Label(offline + "/RestTime") == "23 : 0 : 0"));
			game.Click(offline + "/BtnGet");
			game.Frames(5);
			// The second tap during the wait sent nothing.
			Assert.Single(game.Seen().FindAll(s => s == "game:requestOffLineExp"));

			// 82800 seconds is the 23-hour wait.
			game.Server.TimePassed = 82800;	// the wait is over at the next login
			game.Restart();
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Left/offset/EntrustInfo");
			Assert.True(game.WaitFor(() => game.Shown(panel + "/LeftItem/Checkbox3")));
			game.Click(panel + "/LeftItem/Checkbox3");
			game.Click(offline + "/BtnGet");
			Assert.True(game.WaitFor(() => game.Seen().FindAll(s => s == "game:requestOffLineExp").Count == 2), "the wait never ends");
			NoErrors(game);
		}
	}
}
