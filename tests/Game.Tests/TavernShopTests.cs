/*
 * Tests that drive the game through GameHarness, the way a player's taps would, and check what the
 * tavern, shop and black market show and what the client's managers hold afterwards. Each test
 * taps UI nodes by hierarchy paths built from the constants below. When an answer has to come back
 * from the server, the test polls with WaitFor instead of reading the result at once. Where a tap
 * must send nothing, game.Seen() lists the requests the server received. Restart followed by
 * LoginAsGuest checks what the account keeps into the next session.
 */
using Config;
using Message;
using Xunit;

// Jobs 3 and 4: the tavern and its heroes; the shop and the black market. Each test starts at the program's start,
// logs in as a guest and opens the screen with the main menu's button, as a player does.
public class TavernShopTests
{
	/// <summary>
	/// Panel paths are scene-hierarchy paths joined by string concatenation, so a renamed node is
	/// changed in one constant.
	/// </summary>
	const string Tavern = "RootOfAllUI/PanelTavern";
	const string TavernMoney = Tavern + "/PanelFrame/Anchor-Center/offset/Money";
	const string TavernLeft = Tavern + "/PanelOther/Anchor-Center/offset/BaseItem/LeftItem";
	const string BuyButtons = TavernLeft + "/HeroBuyItem/BuyHeroItem";
	const string Shop = "RootOfAllUI/PanelShop";
	const string ShopCenter = Shop + "/PanelOther/Anchor-Center/offset";
	const string ShopGold = Shop + "/PanelFrame/Anchor-Center/offset/Money/GemGold/Gold";
	const string ShopGem = Shop + "/PanelFrame/Anchor-Center/offset/Money/GemGold/Gem";
	/// <summary>
	/// Parent of the pop-up boxes the tests read: the temporary note, the confirm MessageBox and
	/// the batch-buy box.
	/// </summary>
	const string Boxes = "RootOfAllUI/MsgPanel/Anchor-Center/offset";
	/// <summary>
	/// The short-lived note label; the refusal tests compare it with StringImport texts rather than
	/// literal strings.
	/// </summary>
	const string Note = Boxes + "/TemporaryInfoBox/Label";
	const string BatchBox = Boxes + "/BatchBuyBox";

	/// <summary>
	/// The message joins every error the harness collected, so one failure reports all of them.
	/// </summary>
	static void NoErrors(GameHarness game)
	{
		Assert.True(game.Errors.Count == 0, string.Join("\n", game.Errors));
	}

	/// <summary>
	/// Asserting here stops a test at the open itself instead of at a later lookup of a node inside
	/// the tavern.
	/// </summary>
	static void OpenTavern(GameHarness game)
	{
		game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort02");
		Assert.True(game.WaitFor(() => game.Shown(Tavern)));
	}

	static void OpenShop(GameHarness game)
	{
		game.Click(GameHarness.TopBar + "/BtnShop");
		Assert.True(game.WaitFor(() => game.Shown(Shop)));
	}

	[Fact]
	public void HeroBoughtForGoldJoinsTheTavernAndTheGoldDrops()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			// BtnAskGold raises the guest's 1000 gold (see the shop refusal test) to 101000,
			// enough for the 30000 price checked below.
			game.Click(GameHarness.TopBar + "/BtnAskGold");
			Assert.True(game.WaitFor(() => game.Label(GameHarness.TopBar + "/Gold") == "101000"));

			OpenTavern(game);
			game.Click(TavernLeft + "/HeroTable/Hero2");
			Assert.Equal("30000", game.Label(BuyButtons + "/BuyBtn1/Label"));
			game.Click(BuyButtons + "/BuyBtn1");
			game.Click(Boxes + "/MessageBox/BtnConfirm");
			// The hero arrives only with the server's answer, so the manager is polled until hero
			// 2 exists.
			Assert.True(game.WaitFor(() => PlayerHeroManager.Instance().getHero(2) != null));

			Assert.Equal("Lv:1", game.Label(TavernLeft + "/HeroTable/Hero2/Level"));
			// 101000 − 30000 = 71000, shown in the tavern and, after going back, in the top bar
			// too.
			Assert.Equal("71000", game.Label(TavernMoney + "/Gold"));
			// Buying a hero also selects it.
			Assert.Equal(2, Client.getSelectedHeroID());
			game.Click(Boxes + "/ObtainNewHeroTip/AnimItem/BtnCool");
			game.Click(Tavern + "/PanelFrame/Anchor-Center/offset/BtnBack");
			Assert.True(game.WaitFor(() => game.Shown(GameHarness.TopBar)));
			Assert.Equal("71000", game.Label(GameHarness.TopBar + "/Gold"));
			NoErrors(game);

			// the next login keeps the Archer picked
			game.Restart();
			game.LoginAsGuest();
			Assert.Equal(2, Client.getSelectedHeroID());
		}
	}

	[Fact]
	public void BuyingAHeroWithoutEnoughGoldOrGemsOnlyShowsTheNote()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			OpenTavern(game);
			game.Click(TavernLeft + "/HeroTable/Hero2");

			// The guest cannot pay either price: BuyBtn1 (gold) gives text 219 and BuyBtn2 gives
			// text 218.
			game.Click(BuyButtons + "/BuyBtn1");
			Assert.Equal(StringImport.GetText(219), game.Label(Note));
			game.Click(BuyButtons + "/BuyBtn2");
			Assert.Equal(StringImport.GetText(218), game.Label(Note));

			Assert.False(game.Shown(Boxes + "/MessageBox"));
			// Ten frames give any request time to reach the server, so its absence from Seen() is
			// meaningful.
			game.Frames(10);
			Assert.DoesNotContain("game:buyHero", game.Seen());
			Assert.Null(PlayerHeroManager.Instance().getHero(2));
		}
	}

	[Fact]
	public void OwnedSkinIsPutOnAndTheHeroGoesUpLevels()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			OpenTavern(game);
			string info = Tavern + "/PanelOther/Anchor-Center/offset/BaseItem/RightItem/HeroInformationFrame";
			// Page2 is the tab holding the fashion list read below.
			game.Click(Tavern + "/PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame/Pages/Page2");
			// a fashion not made yet offers to make it (on the armor's fashion page)
			game.Click(info + "/PageItem2/TavernHeroInfo/Fashions/Fashion3");
			Assert.Equal("Make", game.Label(TavernLeft + "/HeroBuyItem/BtnMake1/Label"));
			game.Click(info + "/PageItem2/TavernHeroInfo/Fashions/Fashion2");
			// Fashion2 is already owned, so tapping it puts it on; the skin changes only after the
			// server's answer, so curSkin is polled.
			Assert.True(game.WaitFor(() => PlayerHeroManager.Instance().getHero(1).curSkin == 2));
			Assert.Equal("hskin1_2", game.Find(TavernLeft + "/HeroTable/Hero1/Background").GetComponent<UISprite>().spriteName);

			// One tap of BtnUpLevel takes the table label to Lv:6, and the manager's level agrees.
			game.Click(TavernLeft + "/HeroBuyItem/HeroLevel/BtnUpLevel");
			Assert.True(game.WaitFor(() => game.Label(TavernLeft + "/HeroTable/Hero1/Level") == "Lv:6"));
			Assert.Equal(6, PlayerHeroManager.Instance().getHero(1).level);
			game.Click(info + "/PageItem2/TavernHeroInfo/Fashions/Fashion3");
			// After the level-up the same unmade fashion shows its label on BtnMake instead of
			// BtnMake1.
			Assert.Equal("Make", game.Label(TavernLeft + "/HeroBuyItem/BtnMake/Label"));

			// a skill's box shows no empty detail line
			game.Click(Tavern + "/PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame/Pages/Page4");
			game.Click(info + "/PageItem4/SkillItem1/Quality");
			Assert.Equal("Slash", game.Label(Boxes + "/InfoBox/Item/Name"));
			// Detail1 is the first detail line in the skill box; it must stay hidden for this
			// skill.
			Assert.False(game.Shown(Boxes + "/InfoBox/Item/DetailGrid/Detail1"));
			NoErrors(game);
		}
	}

	[Fact]
	public void HeroForABattleIsChosenInTheTavernAndBackLeadsToTheWorldMap()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			const string worldMap = "RootOfAllUI/PanelWorldMap2";
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnBattleShort");
			Assert.True(game.WaitFor(() => game.Shown(worldMap)));
			// TestMapButton opens the GoBattle box, and its hero icon leads to the tavern.
			game.Click(worldMap + "/PanelOther/Anchor-Bottom/offset/TestMapButton");

			game.Click(Boxes + "/GoBattle/Anchor-Center/offset/BattleItem/HeroIcon");
			Assert.True(game.WaitFor(() => game.Shown(Tavern)));
			// Opening the tavern from the box closes the box.
			Assert.False(game.Shown(Boxes + "/GoBattle"));
			game.Click(TavernLeft + "/HeroTable/Hero1");
			// Because the tavern was opened from the world map, BtnBack returns there rather than
			// to the main menu.
			game.Click(Tavern + "/PanelFrame/Anchor-Center/offset/BtnBack");

			Assert.True(game.WaitFor(() => game.Shown(worldMap)));
			// Hero1 tapped in the table is now the selected hero for the battle.
			Assert.Equal(1, Client.getSelectedHeroID());
			NoErrors(game);
		}
	}

	[Fact]
	public void ItemsBoughtInTheShopCostTheirPriceTimesTheCount()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			OpenShop(game);
			game.Click(ShopCenter + "/ShopDetail/ShopWelcome/ShopWelcomGrid/Btn4");
			string potion = ShopCenter + "/DoubleItem/ShopScrollDoublePanel/GridDouble/ShopScrollItem01";
			Assert.Equal("100", game.Label(potion + "/BuyBtns/BtnGold/Label"));

			game.Click(potion + "/BuyBtns/BtnGold");
			// BtnAdd raises the count from 1 to 2, and the total reads 100 × 2 = 200.
			game.Click(BatchBox + "/Items/BtnAdd");
			Assert.Equal("2", game.Label(BatchBox + "/Items/Count"));
			Assert.Equal("200", game.Label(BatchBox + "/Items/CurrencyItems/Label"));
			game.Click(BatchBox + "/Items/BtnConfirm");
			// 1000 − 200 = 800 gold once the server answers.
			Assert.True(game.WaitFor(() => game.Label(ShopGold) == "800"));

			// Item 30 is the potion bought twice; the batch box closes after the purchase.
			Assert.Equal(2, PlayerItemManager.Instance().getPlayerItemByID(30).count);
			Assert.False(game.Shown(BatchBox));
			NoErrors(game);
		}
	}

	[Fact]
	public void RecommendedItemIsBoughtForItsDiscountPrice()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			OpenShop(game);
			game.Click(ShopCenter + "/ShopDetail/ShopWelcome/ShopWelcomGrid/Btn6");
			string item = ShopCenter + "/ShopRecommend/ShopScrollDoublePanel/ItemsGrid/Item1";
			// The recommended page is polled until its first item shows the gem price 6.
			Assert.True(game.WaitFor(() => game.Label(item + "/BtnBuyGem/Label") == "6"));

			game.Click(item + "/BtnBuyGem");
			game.Click(BatchBox + "/Items/BtnConfirm");
			// 100 − 6 = 94 gems.
			Assert.True(game.WaitFor(() => game.Label(ShopGem) == "94"));
			// The buy-count label drops to 4 of 5 after one purchase; only its end is compared.
			Assert.EndsWith(":4/5", game.Label(item + "/BuyCount"));
			Assert.Equal(1, PlayerItemManager.Instance().getPlayerItemByID(1310).count);
		}
	}

	[Fact]
	public void ShopItemWithoutEnoughGoldShowsTheNoteAndGemsBoughtForMoneyStayUnpaid()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			OpenShop(game);
			game.Click(ShopCenter + "/ShopDetail/ShopWelcome/ShopWelcomGrid/Btn2");
			string box = ShopCenter + "/DoubleItem/ShopScrollDoublePanel/GridDouble/ShopItemDetail1";
			// The box costs 2000 gold and the guest has 1000, so confirming gives text 219 and the
			// batch box is cancelled by hand.
			Assert.Equal("2000", game.Label(box + "/BuyBtns/BtnGold/Label"));
			game.Click(box + "/BuyBtns/BtnGold");
			game.Click(BatchBox + "/Items/BtnConfirm");
			Assert.Equal(StringImport.GetText(219), game.Label(Note));
			game.Click(BatchBox + "/Items/BtnCancel");

			game.Click(Shop + "/PanelFrame/Anchor-Center/offset/ShopBackButton");
			game.Click(ShopCenter + "/ShopDetail/ShopWelcome/ShopWelcomGrid/Btn1");
			// The gem item is bought with real money, and tapping it must send neither a shop buy
			// nor a billing request.
			game.Click(ShopCenter + "/GemDragPos/DragPanel/GemGrid/ShopScrollItem1/BtnCost");
			game.Frames(10);

			Assert.DoesNotContain("game:shopBuyExItem", game.Seen());
			Assert.DoesNotContain("game:billing", game.Seen());
			// Gold and gems stay at the guest's starting 1000 and 100.
			Assert.Equal(1000, Client.getPlayerInfo().money);
			Assert.Equal(100, Client.getPlayerInfo().gem);
			NoErrors(game);
		}
	}

	[Fact]
	public void BlackMarketShowsTheTreasureMapsLockedForANewHero()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort07");
			string maps = "RootOfAllUI/PanelBlackMarket/PanelOther/Anchor-Center/offset/BlackMarketMarket";
			// Text 417 filled with 15, the hero level at which the maps unlock.
			string locked = string.Format(StringImport.GetText(417), 15);
			Assert.True(game.WaitFor(() => game.Label(maps + "/TreasureMap1/LockTips/Label") == locked));

			Assert.Equal(1, PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(1).isInit);
			// A locked map shows the level tip and hides its buy button.
			Assert.False(game.Shown(maps + "/TreasureMap1/BtnBuy"));
			Assert.Equal("1000", game.Label("RootOfAllUI/PanelBlackMarket/PanelFrame/Anchor-Center/offset/Money/Gold"));
			NoErrors(game);
		}
	}

	// Job 4: each welcome button opens the page its label names (UIShopUpdate.ClickShopWelcome: Btn1 gems, Btn2 boxes,
	// Btn4 items, Btn5 pets, Btn6 hot items) under that page's title; back returns to the welcome.
	[Fact]
	public void EachShopButtonOpensItsOwnPageWithItsTitle()
	{
		// Both prefixes end with a slash so that button and item names append directly.
		const string welcome = ShopCenter + "/ShopDetail/ShopWelcome/ShopWelcomGrid/";
		const string grid = ShopCenter + "/DoubleItem/ShopScrollDoublePanel/GridDouble/";
		// Each row: welcome button, its label, the page title, a label on the opened page, and
		// that label's expected text.
		string[][] pages =
		{
			new[] { "Btn1", "Gems", "Gem Shop", ShopCenter + "/GemDragPos/DragPanel/GemGrid/ShopScrollItem1/GemName", "Pile of Gems" },
			new[] { "Btn2", "Boxes", "Box Shop", grid + "ShopItemDetail1/Name", "[0076ff]Equipment Box[-]" },
			new[] { "Btn4", "Items", "Item Shop", grid + "ShopScrollItem01/Name", "[ffffff]Health Potion[-]" },
			new[] { "Btn5", "Pets", "Pet Shop", grid + "ShopScrollItem01/Name", "[0076ff]Water Elixir[-]" },
			new[] { "Btn6", "Hot Items", "Hot Items", ShopCenter + "/ShopRecommend/ShopScrollDoublePanel/ItemsGrid/Item1/Name", "[0076ff]Revive Scroll[-]" },
		};
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			OpenShop(game);
			foreach (string[] page in pages)
			{
				Assert.Equal(page[1], game.Label(welcome + page[0] + "/Label"));
				game.Click(welcome + page[0]);
				// The button name is the failure message, so a failing row names itself.
				Assert.True(game.WaitFor(() => game.Label(page[3]) == page[4]), page[0]);
				Assert.Equal(page[2], game.Label(Shop + "/PanelFrame/Anchor-Center/offset/Title"));
				game.Click(Shop + "/PanelFrame/Anchor-Center/offset/ShopBackButton");
				// Btn1 being shown again means back returned to the welcome grid.
				Assert.True(game.Shown(welcome + "Btn1"));
			}
			NoErrors(game);
		}
	}

	// Job 4: the black market's stock button (hero level 16) asks for a map more: the stock shown grows and the gems
	// go down by the price the confirm box shows; a map bought then takes one from the full stock.
	[Fact]
	public void BlackMarketStockIsBoughtForGems()
	{
		const string market = "RootOfAllUI/PanelBlackMarket";
		const string map1 = market + "/PanelOther/Anchor-Center/offset/BlackMarketMarket/TreasureMap1";
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			// Level 16 is above the maps' unlock level, so their buy buttons are available.
			game.RaiseHero(16);
			game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort07");
			Assert.True(game.WaitFor(() => game.Label(map1 + "/LabelStockValue") == "2/3"));
			// BuyState counts the stock-adds used: none yet, out of 3.
			Assert.Equal("0/3", game.Label(map1 + "/BtnStockAdd/BuyState"));

			game.Click(map1 + "/BtnStockAdd");
			// Text 298 filled with the stock-add price, 21 gems.
			Assert.Equal(string.Format(StringImport.GetText(298), 21), game.Label(Boxes + "/MessageBox/Content"));
			game.Click(Boxes + "/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => game.Label(map1 + "/LabelStockValue") == "3/3"));
			Assert.Contains("game:buyStockAdd", game.Seen());
			Assert.Equal("1/3", game.Label(map1 + "/BtnStockAdd/BuyState"));
			// 100 − 21 = 79 gems, and BuyState now reads 1/3.
			Assert.Equal("79", game.Label(market + "/PanelFrame/Anchor-Center/offset/Money/Gem"));

			game.Click(map1 + "/BtnBuy");
			Assert.True(game.WaitFor(() => PlayerTreasureMapManager.Instance().GetPlayerTreasureMap(1).mapID == 3));
			// The bought map takes one from the full stock: 3/3 becomes 2/3.
			Assert.Equal("2/3", game.Label(map1 + "/LabelStockValue"));
			NoErrors(game);
		}
	}

	// Job 19: the black market's stock stays as the first look shows it (the common map's wait started) at the next
	// looks and the next login; only a map bought takes one. The map bought is held at the next login: its open and sell
	// buttons, not its buy button, and the gold it cost stays spent. Once the waits are over the stock is full.
	[Fact]
	public void BlackMarketStockStaysUntilAMapIsBought()
	{
		const string market = "RootOfAllUI/PanelBlackMarket";
		const string maps = market + "/PanelOther/Anchor-Center/offset/BlackMarketMarket/TreasureMap";
		// Expected stock of maps 1 to 3 on every look until a map is bought.
		string[] full = { "2/3", "2/2", "1/1" };
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.RaiseHero(15);
			// Looks 0 and 1 fall in one session; look 2 follows a restart and new login, so the
			// stock must survive both.
			for (int look = 0; look < 3; look++)
			{
				if (look == 2)
				{
					game.Restart();
					game.LoginAsGuest();
				}
				game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort07");
				// The buy label reading 100 marks the market as filled before the stock labels are
				// read.
				Assert.True(game.WaitFor(() => game.Label(maps + "1/BtnBuy/Label") == "100"));
				for (int i = 0; i < 3; i++)
				{
					Assert.Equal(full[i], game.Label(maps + (i + 1) + "/LabelStockValue"));
				}
				game.Click(market + "/PanelFrame/Anchor-Center/offset/BtnBack");
				Assert.True(game.WaitFor(() => game.Shown(GameHarness.TopBar)));
			}
			game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort07");
			Assert.True(game.WaitFor(() => game.Label(maps + "1/BtnBuy/Label") == "100"));
			game.Click(maps + "1/BtnBuy");
			// Buying map 1 for 100 gold takes its stock from 2/3 to 1/3; the other two maps keep
			// theirs.
			Assert.True(game.WaitFor(() => game.Label(maps + "1/LabelStockValue") == "1/3"));
			Assert.Equal("2/2", game.Label(maps + "2/LabelStockValue"));
			Assert.Equal("1/1", game.Label(maps + "3/LabelStockValue"));

			game.Restart();
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort07");
			// After the next login the held map shows its sell value 50 and the open button
			// instead of buy.
			Assert.True(game.WaitFor(() => game.Label(maps + "1/BtnSell/LabelValue") == "50"));
			Assert.True(game.Shown(maps + "1/BtnOpen"));
			Assert.False(game.Shown(maps + "1/BtnBuy"));
			Assert.Equal("1/3", game.Label(maps + "1/LabelStockValue"));
			// 1000 − 100 = 900 gold stays spent.
			Assert.Equal("900", game.Label(market + "/PanelFrame/Anchor-Center/offset/Money/Gold"));

			// the waits over (two common maps', 4 hours each), the stock is full again
			game.Click(market + "/PanelFrame/Anchor-Center/offset/BtnBack");
			Assert.True(game.WaitFor(() => game.Shown(GameHarness.TopBar)));
			// 14400 s is 4 hours; the time is set before the market opens again, so its answer
			// already counts it.
			game.Server.TimePassed = 2 * 14400;
			game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort07");
			Assert.True(game.WaitFor(() => game.Label(maps + "1/LabelStockValue") == "3/3"));
			NoErrors(game);
		}
	}

	// Job 4: the keys page lists its three keys; a green key bought there takes the gems shown.
	[Fact]
	public void TheKeysPageListsThreeKeysAndAKeyTakesTheGemsShown()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			OpenShop(game);
			game.Click(ShopCenter + "/ShopDetail/ShopWelcome/ShopWelcomGrid/Btn3");
			string keys = ShopCenter + "/DoubleItem/ShopScrollDoublePanel/GridDouble/ShopItemDetail";
			// Keys 1 and 3 show gold prices of 100 and 400; key 2 is bought with gems.
			Assert.Equal("100", game.Label(keys + "1/BuyBtns/BtnGold/Label"));
			Assert.Equal("400", game.Label(keys + "3/BuyBtns/BtnGold/Label"));
			Assert.Equal("Key3", game.Find(keys + "3/ItemIcon").GetComponent<UISprite>().spriteName);
			string key = keys + "2";
			Assert.Equal("10", game.Label(key + "/BuyBtns/BtnGem/Label"));
			game.Click(key + "/BuyBtns/BtnGem");
			game.Click(BatchBox + "/Items/BtnConfirm");
			// 100 − 10 = 90 gems, and the test then expects item 1101 to have a count of 2.
			Assert.True(game.WaitFor(() => game.Label(ShopGem) == "90"), "key not charged");
			Assert.Equal(2, PlayerItemManager.Instance().getPlayerItemByID(1101).count);
			NoErrors(game);
		}
	}

	// Job 4: an equipment box bought in the shop lands in the storage as a box, which opens there.
	[Fact]
	public void ABoxBoughtInTheShopOpensInTheStorage()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			// The gold ask is not awaited here; the charge check below expects 101000 − 2000 =
			// 99000.
			game.Click(GameHarness.TopBar + "/BtnAskGold");
			OpenShop(game);
			game.Click(ShopCenter + "/ShopDetail/ShopWelcome/ShopWelcomGrid/Btn2");
			string box = ShopCenter + "/DoubleItem/ShopScrollDoublePanel/GridDouble/ShopItemDetail1";
			game.Click(box + "/BuyBtns/BtnGold");
			game.Click(BatchBox + "/Items/BtnConfirm");
			Assert.True(game.WaitFor(() => game.Label(ShopGold) == "99000"), "box not charged");
			// The bought box is looked up by item id 20 so that its id can be checked after it is
			// opened.
			PlayerEquip bought = PlayerEquipManager.Instance().getPlayerEquipByItemID(20, true);
			Assert.NotNull(bought);

			// The first back returns to the shop's welcome page and the second leaves the shop.
			game.Click(Shop + "/PanelFrame/Anchor-Center/offset/ShopBackButton");
			game.Click(Shop + "/PanelFrame/Anchor-Center/offset/ShopBackButton");
			Assert.True(game.WaitFor(() => game.Shown(GameHarness.MainMenu)));
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnShort01");
			System.Collections.ArrayList equips = new System.Collections.ArrayList();
			// The storage's own display order for page 1 and the selected hero gives the box's
			// slot: index 0 becomes Slot01 through the "00" format.
			PlayerEquipManager.Instance().getDisplayEquipList(1, ref equips, Client.getSelectedHeroID());
			string storage = "RootOfAllUI/PanelStorage/PanelOther/Anchor-Center/offset/BaseItem";
			game.Click(storage + "/RightItem/StoragePage/DragPanel/SlotTable/GridSlot/Slot" + (equips.IndexOf(bought) + 1).ToString("00"));
			game.Click(storage + "/LeftItem/ItemDescFrame/Detail2/ButtonUnlock");
			Assert.True(game.WaitFor(() => game.Shown(Boxes + "/UnlockEquipBox")), "box not opened");
			Assert.Contains("Battle Axe", game.Label(Boxes + "/UnlockEquipBox/DealBoxItem/EquipDetail/SelectedEquipItem/NotRetainInfo/Name"));
			// Opening the box removes its equipment entry from the manager.
			Assert.Null(PlayerEquipManager.Instance().getPlayerEquip(bought.id));
			NoErrors(game);
		}
	}

	// Jobs 3 and 8: a hero bought in the session is owned in the potential panel (its level, no buy button), and the account
	// keeps the hero's level at the next login.
	[Fact]
	public void ABoughtHeroIsOwnedInThePotentialPanelAndKeepsItsLevel()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.TopBar + "/BtnAskGold");
			OpenTavern(game);
			game.Click(TavernLeft + "/HeroTable/Hero2");
			game.Click(BuyButtons + "/BuyBtn1");
			game.Click(Boxes + "/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => PlayerHeroManager.Instance().getHero(2) != null));
			game.Click(Boxes + "/ObtainNewHeroTip/AnimItem/BtnCool");
			// One tap raises the new hero from Lv:1 to Lv:6.
			game.Click(TavernLeft + "/HeroBuyItem/HeroLevel/BtnUpLevel");
			Assert.True(game.WaitFor(() => game.Label(TavernLeft + "/HeroTable/Hero2/Level") == "Lv:6"));
			game.Click(Tavern + "/PanelFrame/Anchor-Center/offset/BtnBack");
			Assert.True(game.WaitFor(() => game.Shown(GameHarness.TopBar)));

			game.Click(GameHarness.TopBar + "/BtnPotential");
			string cell = Boxes + "/PanelPotential/RightItem/page1/dragPos/DragPanel/Pos/Cell2";
			Assert.True(game.WaitFor(() => game.Shown(cell)));
			// The potential cell shows the bare level number, without the "Lv:" prefix; an owned
			// hero has no buy button but does have the potential button.
			Assert.Equal("6", game.Label(cell + "/Level"));
			Assert.False(game.Shown(cell + "/BtnBuyHero"));
			Assert.True(game.Shown(cell + "/AddPotentialBtn"));

			game.Restart();
			game.LoginAsGuest();
			OpenTavern(game);
			// The level survives the restart and login.
			Assert.Equal("Lv:6", game.Label(TavernLeft + "/HeroTable/Hero2/Level"));
			NoErrors(game);
		}
	}
}
