using Config;
using Message;
using Xunit;

// Jobs 7-9: armor, ornaments and fashion; talents and potential; the account screen. Each test starts at the program's
// start, logs in as a guest and opens the screen the way a player does.
public class ArmorTalentTests
{
	const string WorkShop = "RootOfAllUI/PanelWorkShop/PanelFrame/Anchor-Center/offset/BaseItem/ChoosePage";
	const string Armor = "RootOfAllUI/PanelArmor/PanelFrame/Anchor-Center/offset";
	const string Left = Armor + "/BaseFrame/LeftFrame";
	const string Right = Armor + "/BaseFrame/RightFrame";
	const string Tavern = "RootOfAllUI/PanelTavern";
	const string TavernLeft = Tavern + "/PanelOther/Anchor-Center/offset/BaseItem/LeftItem";

	static void NoErrors(GameHarness game)
	{
		Assert.True(game.Errors.Count == 0, string.Join("\n", game.Errors));
	}

	static void OpenArmor(GameHarness game)
	{
		game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort03");
		Assert.True(game.WaitFor(() => game.Shown(WorkShop)));
		game.Click(WorkShop + "/Page1");
		Assert.True(game.WaitFor(() => game.Shown(Armor)));
		game.Frames(2);
	}

	// The Archer bought for gold in the tavern (the player asks for gold first), then back in town.
	internal static void BuyArcher(GameHarness game)
	{
		game.Click(GameHarness.TopBar + "/BtnAskGold");
		Assert.True(game.WaitFor(() => game.Label(GameHarness.TopBar + "/Gold") == "101000"));
		game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort02");
		Assert.True(game.WaitFor(() => game.Shown(Tavern)));
		game.Click(TavernLeft + "/HeroTable/Hero2");
		game.Click(TavernLeft + "/HeroBuyItem/BuyHeroItem/BuyBtn1");
		game.Click("RootOfAllUI/MsgPanel/Anchor-Center/offset/MessageBox/BtnConfirm");
		Assert.True(game.WaitFor(() => PlayerHeroManager.Instance().getHero(2) != null));
		game.Click("RootOfAllUI/MsgPanel/Anchor-Center/offset/ObtainNewHeroTip/AnimItem/BtnCool");
		game.Click(Tavern + "/PanelFrame/Anchor-Center/offset/BtnBack");
		Assert.True(game.WaitFor(() => game.Shown(GameHarness.MainMenu)));
		game.Frames(30);   // the town's player model, now the Archer's, starts
	}

	[Fact]
	public void ArmorUpgradesAnOrnamentIsPutOnAndAFashionIsMade()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			OpenArmor(game);
			PlayerHero hero = PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());
			Assert.Equal("1", game.Label(Left + "/PageItem1/ArmorLvlItem/Label"));
			Assert.Equal("[ffffff]10[-]/2", game.Label(Right + "/PageItem1/CostGrid/Item1/Info/Count"));
			// armor level 2 needs a level 2 hero: the back button leads to the tavern, where the hero levels up
			Assert.False(game.Shown(Right + "/PageItem1/BtnUpgrade"));
			Assert.True(game.Shown(Right + "/PageItem1/AlertDesc"));
			game.Click(Armor + "/BtnBack");
			Assert.True(game.WaitFor(() => game.Shown(Tavern)));
			game.Click(TavernLeft + "/HeroBuyItem/HeroLevel/BtnUpLevel");
			Assert.True(game.WaitFor(() => hero.level == 6));
			game.Click(Tavern + "/PanelFrame/Anchor-Center/offset/BtnBack");
			Assert.True(game.WaitFor(() => game.Shown(GameHarness.MainMenu)));
			OpenArmor(game);
			Assert.Equal("Gold", game.Find(Armor + "/Money/GoldIcon").GetComponent<UISprite>().spriteName);
			Assert.Equal("Gem", game.Find(Armor + "/Money/GemIcon").GetComponent<UISprite>().spriteName);
			Assert.Equal("Armor", game.Label(Right + "/Pages/Page1/Label"));
			Assert.Equal("Fashion", game.Label(Right + "/Pages/Page2/Label"));
			Assert.Equal("Ornaments", game.Label(Right + "/Pages/Page3/Label"));
			Assert.Equal("Upgrade", game.Label(Right + "/PageItem1/BtnUpgrade/Label"));

			game.Click(Right + "/PageItem1/BtnUpgrade");
			Assert.True(game.WaitFor(() => hero.armorLevel == 2));
			Assert.Equal("2", game.Label(Left + "/PageItem1/ArmorLvlItem/Label"));
			Assert.Equal(8, PlayerItemManager.Instance().getPlayerItemByID(40).count);

			game.Click(Right + "/Pages/Page3");
			game.Click(Right + "/PageItem3/DragPanel/GridSlot/Material01");
			Assert.Equal("Put on", game.Label(Right + "/PageItem3/SelectOrOperBtns/BtnUse/Label"));
			game.Click(Right + "/PageItem3/SelectOrOperBtns/BtnUse");
			Assert.True(game.WaitFor(() => hero.GetOrnament(1) == 60));
			Assert.True(game.Shown(Left + "/PageItem3/OrInfo/InfoGrid/Or1/Info"));
			game.Click(Left + "/PageItem3/OrInfo/InfoGrid/Or1/Info");
			Assert.Equal("Take off", game.Label(Right + "/PageItem3/SelectOrOperBtns/BtnUnUse/Label"));

			// the third fashion takes 10 ore: the upgrade left 8 (and took the 1000 gold), so the gems make up for the 2 ore (3
			// gems each, data/item.csv) and the 5000 gold
			game.Click(Right + "/Pages/Page2");
			game.Click(Right + "/PageItem2/FashionGrid/Item3");
			Assert.Equal("[ff0000]8[-]/10", game.Label(Right + "/PageItem2/CostGrid/Item1/Info/Count"));
			game.Click(Right + "/PageItem2/BtnMake");
			string gemBox = "RootOfAllUI/MsgPanel/Anchor-Center/offset/MakeSkinWithGem/AnimItem/BtnConfirm";
			Assert.Equal("56", game.Label(gemBox + "/Label"));
			game.Click(gemBox);
			Assert.True(game.WaitFor(() => hero.curSkin == 3));
			game.Frames(1);
			Assert.False(game.Shown(gemBox));
			Assert.False(game.Shown(Right + "/PageItem2/BtnMake"));
			// the necklace left in the bag is sold
			game.Click(Right + "/Pages/Page3");
			game.Click(Right + "/PageItem3/DragPanel/GridSlot/Material02");
			Assert.Equal(61, Client.getArmorUIInstance().selectOrnaID);
			game.Click(Right + "/PageItem3/SelectOrOperBtns/BtnSell");
			game.Click("RootOfAllUI/MsgPanel/Anchor-Center/offset/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => OrnamentMgr.Instance().GetPlayerOrna(61) == null));

			// at the next login the hero wears the made fashion and the ring, and the sold necklace is gone
			game.Restart();
			game.LoginAsGuest();
			OpenArmor(game);
			hero = PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());
			Assert.Equal(3, hero.curSkin);
			Assert.Equal(60, hero.GetOrnament(1));
			Assert.Null(OrnamentMgr.Instance().GetPlayerOrna(61));
			game.Click(Right + "/Pages/Page3");
			Assert.True(game.Shown(Left + "/PageItem3/OrInfo/InfoGrid/Or1/Info"));
			game.Click(Right + "/Pages/Page2");
			game.Click(Right + "/PageItem2/FashionGrid/Item3");
			Assert.False(game.Shown(Right + "/PageItem2/BtnMake"));
			NoErrors(game);
		}
	}

	[Fact]
	public void TalentPointsAreSpentAndConfirmed()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort02");
			Assert.True(game.WaitFor(() => game.Shown(Tavern)));
			PlayerHero hero = PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());
			game.Click(TavernLeft + "/HeroBuyItem/HeroLevel/BtnUpLevel");
			Assert.True(game.WaitFor(() => hero.level == 6));
			game.Click(Tavern + "/PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame/Pages/Page3");
			string page = Tavern + "/PanelOther/Anchor-Center/offset/BaseItem/RightItem/HeroInformationFrame/PageItem3";
			string[] tabs = { "Stats", "Skins", "Talents", "Skills" };
			for (int i = 1; i <= 4; i++)
				Assert.Equal(tabs[i - 1], game.Label(Tavern + "/PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame/Pages/Page" + i + "/Label"));
			Assert.Equal("Attack", game.Label(page + "/Talentframe/Talent1/Name"));
			Assert.Equal("Health", game.Label(page + "/Talentframe/Talent2/Name"));
			Assert.Equal("5", game.Label(page + "/RemainPointValue"));
			game.Click(page + "/Talentframe/Talent1/TalentAdd");
			game.Click(page + "/Talentframe/Talent1/TalentAdd");
			game.Click(page + "/Talentframe/Talent2/TalentAdd");
			game.Click(page + "/Talentframe/Talent1/TalentReduce");
			Assert.Equal("3", game.Label(page + "/RemainPointValue"));
			Assert.Equal("1/25", game.Label(page + "/Talentframe/Talent1/NumLabel"));
			game.Click(page + "/BtnConfirm");
			Assert.True(game.WaitFor(() => hero.talent1 == 1 && hero.talent2 == 1));
			Assert.Equal("3", game.Label(page + "/RemainPointValue"));
			Assert.Equal("1/25", game.Label(page + "/Talentframe/Talent2/NumLabel"));

			// the next login shows the talents as confirmed
			game.Restart();
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort02");
			Assert.True(game.WaitFor(() => game.Shown(Tavern)));
			hero = PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());
			game.Click(Tavern + "/PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame/Pages/Page3");
			Assert.Equal("3", game.Label(page + "/RemainPointValue"));
			Assert.Equal("1/25", game.Label(page + "/Talentframe/Talent1/NumLabel"));
			Assert.Equal("1/25", game.Label(page + "/Talentframe/Talent2/NumLabel"));

			// retraining (66 gems, asked first) gives all the points back
			game.Click(page + "/BtnReTrain");
			game.Click("RootOfAllUI/MsgPanel/Anchor-Center/offset/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => hero.talent1 == 0 && hero.talent2 == 0));
			Assert.Equal("5", game.Label(page + "/RemainPointValue"));
			Assert.Equal("34", game.Label(Tavern + "/PanelFrame/Anchor-Center/offset/Money/Gem"));
			NoErrors(game);
		}
	}

	[Fact]
	public void PotentialIsReplenishedWithAnEnergyBook()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.TopBar + "/BtnPotential");
			string page = "RootOfAllUI/MsgPanel/Anchor-Center/offset/PanelPotential/RightItem/page1";
			Assert.True(game.WaitFor(() => game.Shown(page)));
			game.Frames(2);
			Assert.Equal("3", game.Label(page + "/ItemNum"));
			Assert.Equal("Potential", game.Label("RootOfAllUI/MsgPanel/Anchor-Center/offset/PanelPotential/LeftItem/Checkbox1/Label"));
			Assert.Equal("Buy", game.Label(page + "/BtnBuy/Label"));
			Assert.Equal("Buy hero", game.Label(page + "/dragPos/DragPanel/Pos/Cell2/BtnBuyHero/Label"));
			Assert.Equal("Add", game.Label(page + "/dragPos/DragPanel/Pos/Cell1/AddPotentialBtn/Label"));
			game.Click(page + "/dragPos/DragPanel/Pos/Cell1/AddPotentialBtn");
			Assert.True(game.WaitFor(() => PlayerItemManager.Instance().getPlayerItemByID(3203).count == 2));
			game.Frames(61);
			Assert.Equal("2", game.Label(page + "/ItemNum"));
			Assert.Equal("65 %", game.Label(page + "/dragPos/DragPanel/Pos/Cell1/PotentialBar/Percent"));   // 40 and a quarter of 100
			NoErrors(game);
		}
	}

	// Job 8: training the potential of a hero at level 10 or more and 5 below the top hero (the Archer at 11, the Warrior
	// at 21) takes a training book and gives the hero a quarter of its level's exp ("Training done: +25%": 3025 of 12100).
	[Fact]
	public void TrainingThePotentialGivesTheHeroAQuarterOfItsLevel()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.RaiseHero(21);
			BuyArcher(game);
			game.RaiseHero(11);

			game.Click(GameHarness.TopBar + "/BtnPotential");
			string panel = "RootOfAllUI/MsgPanel/Anchor-Center/offset/PanelPotential";
			Assert.True(game.WaitFor(() => game.Shown(panel + "/LeftItem/Checkbox2")));
			Assert.Equal("Training", game.Label(panel + "/LeftItem/Checkbox2/Label"));
			game.Click(panel + "/LeftItem/Checkbox2");
			string cell = panel + "/RightItem/page2/dragPos/DragPanel/Pos/Cell2";
			Assert.Equal("Heroes under level [00ff00]16[-] can be trained.", game.Label(panel + "/RightItem/page2/Label_des_3"));
			Assert.Equal("Exp:0", game.Label(cell + "/ExpBar/PotenNum"));
			game.Click(cell + "/TrainBtn");
			PlayerHero archer = PlayerHeroManager.Instance().getHero(2);
			Assert.True(game.WaitFor(() => archer.exp == 3025));
			Assert.Equal("Training done: +25%", game.Label("RootOfAllUI/MsgPanel/Anchor-Center/offset/TemporaryInfoBox/Label"));
			Assert.Equal(12100, archer.maxExp);
			Assert.Equal(0, PlayerItemManager.getPlayerItemCount(3204));
			game.Frames(90);
			Assert.Equal("Exp:3025", game.Label(cell + "/ExpBar/PotenNum"));
			Assert.Equal(0.25f, game.Find(cell + "/ExpBar").GetComponent<UISlider>().sliderValue, 3);
			NoErrors(game);
		}
	}

	const string Account = "RootOfAllUI/PanelAccount/PanelBack/Anchor-Center/offset/AccountBaseItem";
	const string DealBox = "AccountUIDealBox/Anchor-Center/offset/AccountUIDealBox/Anchor-Center/offset/DealBoxItem";
	const string PlayerInfo = "RootOfAllUI/PanelAccount/PanelFrame/Anchor-Center/offset/AccountPlayerInfo";
	const string LvlUp = "RootOfAllUI/MsgPanel/Anchor-Center/offset/AccountLvlUp";

	// A won battle (the world map's first level, its monster killed with the first skill) opens the account screen.
	static void WinFirstBattle(GameHarness game)
	{
		string skill = "RootOfAllUI/Panel/PanelOther/Anchor-Right/offset/SkillGrid/Skill1";
		game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnBattleShort");
		string map = "RootOfAllUI/PanelWorldMap2/PanelOther/Anchor-Center/offset/MapDetail/DragPanel/Items/MapZones/mapPoint/SubMap01";
		Assert.True(game.WaitFor(() => game.Shown(map)));
		game.Click(map + "/MapIcon/MapIcon");
		Assert.Equal("100", game.Label("RootOfAllUI/MsgPanel/Anchor-Center/offset/GoBattle/Anchor-Center/offset/BattleItem/VictoryValue"));
		game.Click("RootOfAllUI/MsgPanel/Anchor-Center/offset/GoBattle/Anchor-Center/offset/BattleItem/BtnBattle");
		Assert.True(game.WaitFor(() => Client.FindObj(GameServer.Stand.BattleMonsterID) != null && game.Shown(skill)));
		ActorDB monster = Client.FindObj(GameServer.Stand.BattleMonsterID).GetComponent<ActorDB>();
		Assert.True(game.WaitFor(() => monster.transform.position.x < GameServer.Stand.BattleMonsterX));
		// the player taps the first skill until the monster falls (a tap during its cooldown does nothing)
		Assert.True(game.WaitFor(() => { if (monster.IsAlive) game.Click(skill); return !monster.IsAlive; }, 10));
		// the card lottery (AccountsMainClass) comes first, its four cards laid out, then the account screen
		Assert.True(game.WaitFor(() => AccountsMainClass.s_self != null && AccountsMainClass.s_self.Coins.Count == 4, 10));
		Assert.True(game.Shown("RootOfAllUI/AccountsSystem/Panel_AccountSystem/modUI(Clone)"));
		Assert.True(game.WaitFor(() => game.Shown(Account), 15));
		Assert.False(game.Shown("RootOfAllUI/AccountsSystem"));
	}

	// The first win fills level 1's bar: the level-up box comes first; a tap closes it once its 4 seconds are over.
	static void CloseLevelUp(GameHarness game)
	{
		Assert.True(game.WaitFor(() => game.Shown(LvlUp), 10));
		Assert.True(game.WaitFor(() => { if (game.Shown(LvlUp)) game.Click(LvlUp); return !game.Shown(LvlUp); }, 8));
	}

	[Fact]
	public void TheAccountScreenOpensAWonBoxAndShowsThePlayer()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			WinFirstBattle(game);
			CloseLevelUp(game);
			Assert.True(game.WaitFor(() => game.Shown(DealBox + "/BtnEquip")));
			game.Click(DealBox + "/BtnEquip");
			Assert.True(game.WaitFor(() => PlayerEquipManager.Instance().getPlayerEquipByItemID(5, true) != null));
			Assert.True(game.WaitFor(() => game.Shown(Account + "/PlayerGrid/AccountPlayer1/Treasures/Treasure1/OpenedItem")));
			Assert.Equal("Axe1", game.Find(Account + "/PlayerGrid/AccountPlayer1/Treasures/Treasure1/OpenedItem").GetComponent<UISprite>().spriteName);
			Assert.False(game.Shown(DealBox));

			Assert.Equal("You", game.Label(Account + "/PlayerGrid/AccountPlayer1/Name"));
			Assert.Equal("Info", game.Label(Account + "/PlayerGrid/AccountPlayer1/BtnInfo/Label"));
			game.Click(Account + "/PlayerGrid/AccountPlayer1/BtnInfo");
			Assert.Equal("2", game.Label(PlayerInfo + "/HeroItem/HeroLvl"));
			Assert.Equal("Player ID", game.Label(PlayerInfo + "/StateItem/UserIDDesc"));
			Assert.Equal("Strength:", game.Label(PlayerInfo + "/StateItem/PlayerFsDesc"));
			Assert.Equal("23", game.Label(PlayerInfo + "/StateItem/PlayerFs"));   // PlayerFs.csv: a level 2 hero 20, its armor 3
			Assert.Equal("Close", game.Label(PlayerInfo + "/BtnClose/Label"));
			game.Click(PlayerInfo + "/EquipItem/EquipGrid/Equip2/Quality");
			Assert.True(game.Shown(PlayerInfo + "/EquipItem/SelectedEquipItem/NotRetainInfo"));
			game.Click(PlayerInfo + "/BtnClose");
			Assert.False(game.Shown(PlayerInfo));
			Assert.True(game.WaitFor(() => game.Shown(Account + "/BtnClose")));
			Assert.Equal("Close", game.Label(Account + "/BtnClose/Label"));
			game.Click(Account + "/BtnClose");
			Assert.False(game.Shown(Account));
			NoErrors(game);
		}
	}

	// Job 7: the armor's next level takes the gold shown (1000), a sold ornament pays its price (300), and a fashion
	// made with gems takes the gold held and the gems shown for the rest ((5000 - 300) / 100) and for the 2 ore missing
	// (3 gems each).
	[Fact]
	public void ArmorOrnamentAndFashionMoveTheGoldAndGemsShown()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort02");
			Assert.True(game.WaitFor(() => game.Shown(Tavern)));
			game.Click(TavernLeft + "/HeroBuyItem/HeroLevel/BtnUpLevel");
			Assert.True(game.WaitFor(() => PlayerHeroManager.Instance().getHero(1).level == 6));
			game.Click(Tavern + "/PanelFrame/Anchor-Center/offset/BtnBack");
			Assert.True(game.WaitFor(() => game.Shown(GameHarness.MainMenu)));
			OpenArmor(game);
			const string Money = Armor + "/Money";
			Assert.Equal("1000", game.Label(Money + "/Gold"));
			game.Click(Right + "/PageItem1/BtnUpgrade");
			Assert.True(game.WaitFor(() => game.Label(Money + "/Gold") == "0"), "armor not charged");

			game.Click(Right + "/Pages/Page3");
			game.Click(Right + "/PageItem3/DragPanel/GridSlot/Material01");
			game.Click(Right + "/PageItem3/SelectOrOperBtns/BtnSell");
			Assert.Equal("Sell [0076ff]Ruby Ring[-] for 300 gold?", game.Label("RootOfAllUI/MsgPanel/Anchor-Center/offset/MessageBox/Content"));
			game.Click("RootOfAllUI/MsgPanel/Anchor-Center/offset/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => game.Label(Money + "/Gold") == "300"), "ornament not paid");

			game.Click(Right + "/Pages/Page2");
			game.Click(Right + "/PageItem2/FashionGrid/Item3");
			game.Click(Right + "/PageItem2/BtnMake");
			string gemBox = "RootOfAllUI/MsgPanel/Anchor-Center/offset/MakeSkinWithGem/AnimItem/BtnConfirm";
			Assert.Equal("53", game.Label(gemBox + "/Label"));
			game.Click(gemBox);
			Assert.True(game.WaitFor(() => game.Label(Money + "/Gem") == "47"), "fashion not charged");
			Assert.Equal("0", game.Label(Money + "/Gold"));
			NoErrors(game);
		}
	}

	// Job 7: a fashion made from what is held (the third: 5000 gold, 10 ore and 8 dust) takes them, at the next login too.
	[Fact]
	public void AFashionFromHeldMaterialsTakesItsGoldAndMaterials()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.TopBar + "/BtnAskGold");
			Assert.True(game.WaitFor(() => game.Label(GameHarness.TopBar + "/Gold") == "101000"));
			OpenArmor(game);
			game.Click(Right + "/Pages/Page2");
			game.Click(Right + "/PageItem2/FashionGrid/Item3");
			game.Click(Right + "/PageItem2/BtnMake");
			Assert.True(game.WaitFor(() => game.Label(Armor + "/Money/Gold") == "96000"), "fashion not charged");
			Assert.Equal(3, PlayerHeroManager.Instance().getHero(1).curSkin);

			game.Restart();
			game.LoginAsGuest();
			Assert.Equal("96000", game.Label(GameHarness.TopBar + "/Gold"));
			Assert.Equal(0, PlayerItemManager.getPlayerItemCount(40));
			Assert.Equal(2, PlayerItemManager.getPlayerItemCount(41));
			NoErrors(game);
		}
	}

	// Job 7: a plain Make short of gold (the third fashion: 5000, with 1000) is refused and takes nothing; a Make with gems
	// (2 ore short after the armor) is refused when the account no longer holds the gems shown (another host spent them):
	// its box closes without the fashion. The box also closes with its close button.
	[Fact]
	public void AMakeShortOfGoldOrGemsIsRefusedAndTakesNothing()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.RaiseHero(2);
			OpenArmor(game);
			GameServer.Stand.TavernShopAccount held = game.Server.TavernShopAccounts[Client.getPlayerInfo().getUserID()];
			PlayerHero hero = PlayerHeroManager.Instance().getHero(1);
			string note = "RootOfAllUI/MsgPanel/Anchor-Center/offset/TemporaryInfoBox/Label";
			game.Click(Right + "/Pages/Page2");
			game.Click(Right + "/PageItem2/FashionGrid/Item3");
			game.Click(Right + "/PageItem2/BtnMake");
			Assert.True(game.WaitFor(() => game.Label(note) == "Not enough gold."));
			Assert.Equal("100", game.Label(Armor + "/Money/Gem"));
			Assert.Equal(10, held.Items[40]);
			Assert.NotEqual(3, hero.curSkin);

			game.Click(Right + "/Pages/Page1");
			game.Click(Right + "/PageItem1/BtnUpgrade");
			Assert.True(game.WaitFor(() => game.Label(Armor + "/Money/Gold") == "0"));
			game.Click(Right + "/Pages/Page2");
			game.Click(Right + "/PageItem2/FashionGrid/Item3");
			game.Click(Right + "/PageItem2/BtnMake");
			string box = "RootOfAllUI/MsgPanel/Anchor-Center/offset/MakeSkinWithGem";
			game.Click(box + "/AnimItem/BtnClose");
			game.Frames(1);
			Assert.False(game.Shown(box));
			game.Click(Right + "/PageItem2/BtnMake");
			held.Gem = 50;
			game.Click(box + "/AnimItem/BtnConfirm");
			Assert.True(game.WaitFor(() => game.Label(note) == "Not enough gems."));
			game.Frames(5);
			Assert.Equal(50, held.Gem);
			Assert.Equal(8, held.Items[40]);
			Assert.NotEqual(3, hero.curSkin);
			Assert.False(game.Shown(box));
			NoErrors(game);
		}
	}

	// A box kept on the account screen goes to the backpack; opened later from its treasure slot it gives its own weapon.
	[Fact]
	public void AKeptBoxOpensAsItsWeapon()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			WinFirstBattle(game);
			CloseLevelUp(game);
			Assert.True(game.WaitFor(() => game.Shown(DealBox + "/BtnKeep")));
			game.Click(DealBox + "/BtnKeep");
			Assert.True(game.WaitFor(() => PlayerEquipManager.Instance().getPlayerEquipByItemID(20, true) != null));
			string treasure = Account + "/PlayerGrid/AccountPlayer1/Treasures/Treasure1";
			Assert.True(game.Shown(treasure + "/Icon"));
			game.Click(treasure);
			Assert.True(game.WaitFor(() => game.Shown(DealBox + "/BtnEquip")));
			game.Click(DealBox + "/BtnEquip");
			Assert.True(game.WaitFor(() => game.Shown(treasure + "/OpenedItem")));
			Assert.Equal("Axe1", game.Find(treasure + "/OpenedItem").GetComponent<UISprite>().spriteName);
			Assert.Null(PlayerEquipManager.Instance().getPlayerEquipByItemID(20, true));
			NoErrors(game);
		}
	}

	// Job 18: a won level gives the "Victory bonus" its battle box showed (map.csv: 100 for 1-1) to the hero who entered
	// it (the Archer, bought and so selected): it fills level 1's bar (100), and the account screen shows the level-up
	// (level 2) before it offers the won box; the Warrior keeps level 1. A second win's 100 are kept on level 2's 400.
	[Fact]
	public void AWinGivesTheLevelsVictoryBonusToTheHeroWhoEnteredIt()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			BuyArcher(game);
			Assert.Equal(2, Client.getSelectedHeroID());

			WinFirstBattle(game);
			Assert.True(game.WaitFor(() => game.Shown(LvlUp), 10));
			Assert.Equal("2", game.Label(LvlUp + "/Level"));
			Assert.Equal("Lv.2", game.Label(Account + "/PlayerGrid/AccountPlayer1/ExpItem/Level"));
			Assert.False(game.Shown(DealBox));
			CloseLevelUp(game);
			Assert.True(game.WaitFor(() => game.Shown(DealBox + "/BtnAbandon")));
			PlayerHero archer = PlayerHeroManager.Instance().getHero(2);
			Assert.Equal(2, archer.level);
			Assert.Equal(1, PlayerHeroManager.Instance().getHero(1).level);
			game.Click(DealBox + "/BtnAbandon");
			Assert.True(game.WaitFor(() => game.Shown(Account + "/BtnClose")));
			game.Click(Account + "/BtnClose");
			game.Click("RootOfAllUI/Panel/PanelOther/Anchor-Center/offset/AfterAccount/BtnToTown");
			Assert.True(game.WaitFor(() => game.Shown(GameHarness.MainMenu), 10));
			game.Frames(30);

			WinFirstBattle(game);
			Assert.True(game.WaitFor(() => game.Shown(DealBox + "/BtnAbandon")));
			Assert.False(game.Shown(LvlUp));
			game.Click(DealBox + "/BtnAbandon");
			Assert.True(game.WaitFor(() => game.Shown(Account + "/BtnClose")));
			game.Click(Account + "/BtnClose");
			Assert.True(game.WaitFor(() => archer.exp == 100));
			Assert.Equal(2, archer.level);
			Assert.Equal(400, archer.maxExp);
			NoErrors(game);
		}
	}
}
