using System.Linq;
using Message;
using UnityEngine;
using Xunit;

// Jobs 17 and 18: the world map and its levels; the battle. Each test starts at the program's start, logs in as a
// guest, opens the world map with the main menu's battle button and plays on as a player does; the server stand-in's
// battle is its table in Rows.Battle.cs (the goblin of map 1, the ogre of map 2).
public class BattleTests
{
	const string MapPoints = "RootOfAllUI/PanelWorldMap2/PanelOther/Anchor-Center/offset/MapDetail/DragPanel/Items/MapZones/mapPoint";
	const string BattleItem = "RootOfAllUI/MsgPanel/Anchor-Center/offset/GoBattle/Anchor-Center/offset/BattleItem";
	const string Hud = "RootOfAllUI/Panel";
	const string HudHeads = Hud + "/PanelBack/Anchor-CenterIgnorScale/offset";
	const string PlayerState = Hud + "/PanelOther/Anchor-TopLeft/offset/PlayerState";
	const string Skill1 = Hud + "/PanelOther/Anchor-Right/offset/SkillGrid/Skill1";
	const string Anger = Hud + "/PanelOther/Anchor-BottomRight/offset/AngerPlanel";
	const string HudCenter = Hud + "/PanelOther/Anchor-Center/offset";
	const string Note = "RootOfAllUI/MsgPanel/Anchor-Center/offset/TemporaryInfoBox/Label";
	const string WorldMap = "RootOfAllUI/PanelWorldMap2/PanelOther";

	// The world map's level, its battle box's Battle button, then the map scene and the server's battle (and the
	// scene's first frames, before the player can act).
	static void EnterMap(GameHarness game, int level)
	{
		game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnBattleShort");
		Assert.True(game.WaitFor(() => game.Shown(MapPoints)));
		// The level is joined to "SubMap0" as is, so only levels 1 to 9 name a map point. Level 10
		// would give "SubMap010".
		game.Click(MapPoints + "/SubMap0" + level + "/MapIcon/MapIcon");
		game.Click(BattleItem + "/BtnBattle");
		// Both the goblin and the player's own hero must exist, the hero named after its battle
		// ID, before the scene is played.
		Assert.True(game.WaitFor(() => Client.FindObj(GameServer.Stand.BattleMonsterID) != null && Client.s_self != null
			&& Client.s_self.name == "ID_" + GameServer.Stand.BattlePlayerID));
		// Two frames for the scene to settle before the player acts.
		game.Frames(2);
	}

	static ActorDB Monster()
	{
		return Client.FindObj(GameServer.Stand.BattleMonsterID).GetComponent<ActorDB>();
	}

	static float Slider(GameHarness game, string path)
	{
		return game.Find(path).GetComponent<UISlider>().sliderValue;
	}

	static int Requests(GameHarness game, string request)
	{
		// Counted under the list's lock. Entries carry a "game:" prefix, so only that exact
		// request is counted.
		lock (game.Server.Seen) return game.Server.Seen.Count(s => s == "game:" + request);
	}

	[Fact]
	public void ALevelChosenOnTheWorldMapIsEntered()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnBattleShort");
			Assert.True(game.WaitFor(() => game.Shown(MapPoints)));
			Assert.Equal("Green Meadow", game.Label(MapPoints + "/SubMap01/Name"));
			// The default map progress of 2 opens 1-2 and keeps 1-3 locked.
			Assert.False(game.Shown(MapPoints + "/SubMap02/Lock"));
			Assert.True(game.Shown(MapPoints + "/SubMap03/Lock"));

			// the chapter's bonus before its last level (1-3) is done: refused, nothing given
			game.Click("RootOfAllUI/PanelWorldMap2/PanelOther/Anchor-TopLeft/offset/MapBonus");
			Assert.Contains("game:getMapBonus", game.Seen());
			// The refused bonus leaves item 32 at the 5 held.
			Assert.Equal(5, Config.PlayerItemManager.getPlayerItemCount(32));
			Assert.False(Config.PlayerHeroManager.Instance().getHero(1).isGotBonus(1));

			// beyond the hero's map progress (2) a level doesn't open
			game.Click(MapPoints + "/SubMap03/MapIcon/MapIcon");
			Assert.False(game.Shown(BattleItem));

			game.Click(MapPoints + "/SubMap02/MapIcon/MapIcon");
			Assert.Equal("1-2 Old Mill", game.Label(BattleItem + "/NameAndProgress"));
			game.Click(BattleItem + "/BtnBattle");
			Assert.True(game.WaitFor(() => Client.FindObj(GameServer.Stand.BattleMonsterID) != null));

			Assert.Equal("Map02", Application.loadedLevelName);
			Assert.Equal(2, Client.getEnterMapID());
			Assert.Equal("ID_" + GameServer.Stand.BattlePlayerID, Client.s_self.name);
			Assert.Equal("Ogre", Monster().ActorName);
			Assert.Equal("1", game.Label(PlayerState + "/Count1"));
			Assert.False(game.Shown("RootOfAllUI/PanelLoading"));
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void ASkillKillsTheMonsterAndTheBattleEndsWithItsRewards()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			EnterMap(game, 1);
			Assert.Equal(100, Monster().getHP());
			// The goblin has left its starting x, so it is already on the move when the skill is
			// used.
			Assert.True(game.WaitFor(() => Monster().transform.position.x < GameServer.Stand.BattleMonsterX));

			// the hammer's skill: the server's damage lowers the goblin's hit points, its bar and the number over it
			game.Click(Skill1);
			// 100 hit points less the skill's 60 leave 40.
			Assert.True(game.WaitFor(() => Monster().getHP() == 40));
			Assert.Equal("-60", game.Label(HudHeads + "/Ef3(Clone)/Label"));
			// 40 / 100 = 0.4, compared to 3 decimals.
			Assert.Equal(0.4f, game.Find(HudHeads + "/HPObj(Clone)/Hp2").GetComponent<UISprite>().fillAmount, 3);
			// No empty label is made over the goblin's bar.
			Assert.Empty(game.Find(HudHeads + "/HPObj(Clone)").GetComponentsInChildren<UILabel>());	// no blank label over it
			// the goblin strikes back and slows the hero; the hero's anger grows
			Assert.True(game.WaitFor(() => Slider(game, PlayerState + "/PlayerHP") == 0.7f));
			Assert.NotNull(Client.s_self.transform.FindChild("Slow(Clone)"));
			Assert.Equal("50%", game.Label(Anger + "/AngerLabel/AngerValue"));
			// the skill cools down (2 s): once its swing is over, a tap is still refused
			Assert.True(Slider(game, Skill1 + "/SkillCD") > 0f);
			// The potion's wait below takes 95 frames for 3 s, so 40 frames fall short of the 2 s
			// cool-down and the next tap must go unsent. 40 + 30 = 70 frames clear it.
			game.Frames(40);
			game.Click(Skill1);
			game.Frames(5);
			// Exactly one useSkill shows that the tap during the cool-down never reached the
			// server.
			Assert.Equal(1, Requests(game, "useSkill"));

			game.Frames(30);
			game.Click(Skill1);
			Assert.True(game.WaitFor(() => !Monster().IsAlive));
			Assert.True(game.Shown(Anger + "/BtnAnger"));
			// its loot falls at the hero's feet and is picked up; the battle ends with its rewards
			Assert.True(game.WaitFor(() => Requests(game, "Collect") == 1 && game.Shown(HudCenter + "/BattleEndVictor/BattleVictory(Clone)")));
			// The level's 50 gold raises the money to 1050.
			Assert.True(game.WaitFor(() => Client.getPlayerInfo().money == 1050));
			// the level's 50 gold pops up once over the hero
			Assert.Single(UnityEngine.Object.FindObjectsOfType<UILabel>(), label => label.text == "Gold 50");
			game.Frames(300);
			Assert.True(game.Shown("RootOfAllUI/PanelAccount/PanelBack/Anchor-Center/offset/AccountBaseItem"));
			Assert.Empty(game.Errors);
		}
	}

	// Job 18: the level a won battle opens for the hero is open at the next login (a new hero: 1-1 only). And
	// a battle left by closing the game starts fresh at the next login (no ghost of the player's hero) and its win counts.
	[Fact]
	public void AWonBattlesMapProgressIsKeptAtTheNextLogin()
	{
		// Map progress 1: only 1-1 is open, so a won 1-1 must raise it to 2.
		using (GameHarness game = new GameHarness(mapProgress: 1))
		{
			game.LoginAsGuest();
			EnterMap(game, 1);
			game.Click(Skill1);
			Assert.True(game.WaitFor(() => Monster().getHP() == 40));
			game.Restart();
			game.LoginAsGuest();
			EnterMap(game, 1);
			Assert.Equal(100, Monster().getHP());
			// A hero left over from the closed game would appear under the next ID after the
			// player's own.
			Assert.Null(Client.FindObj(GameServer.Stand.BattlePlayerID + 1));
			game.Click(Skill1);
			Assert.True(game.WaitFor(() => Monster().getHP() == 40));
			// Past the skill's 2 s cool-down before the second, killing tap.
			game.Frames(70);
			game.Click(Skill1);
			Assert.True(game.WaitFor(() => Requests(game, "Collect") == 1 && game.Shown(HudCenter + "/BattleEndVictor/BattleVictory(Clone)")));
			// The win has raised map progress from 1 to 2.
			Assert.Equal(2, Config.PlayerHeroManager.Instance().getHero(1).mapProgress);

			game.Restart();
			game.LoginAsGuest();
			Assert.Equal(2, Config.PlayerHeroManager.Instance().getHero(1).mapProgress);
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnBattleShort");
			Assert.True(game.WaitFor(() => game.Shown(MapPoints)));
			Assert.False(game.Shown(MapPoints + "/SubMap02/Lock"));
			Assert.Empty(game.Errors);
		}
	}

	// A tap on the ground (inputAnswer's ray from the camera): the hero walks there and the server hears of the way.
	[Fact]
	public void TappingTheGroundMovesTheHeroThere()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			EnterMap(game, 1);
			Vector3 target = new Vector3(-3f, 0f, -2f);
			game.TapAt(target);
			Assert.True(game.WaitFor(() => Vector3.Distance(Client.s_self.transform.position, target) < 0.1f));
			Assert.True(game.WaitFor(() => Requests(game, "PlayerMove") == 1));
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void TheHeroStruckDownIsRevivedAndFightsOn()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			EnterMap(game, 2);
			game.Click(Skill1);
			// The ogre of map 2 strikes the hero down.
			Assert.True(game.WaitFor(() => game.Shown(HudCenter + "/DeathUI(Clone)")));
			Assert.False(Client.s_self.GetComponent<ActorDB>().IsAlive);

			Assert.Equal("10", game.Label(HudCenter + "/DeathUI(Clone)/RevivePart/offset/ButtonRevive/Label"));
			game.Click(HudCenter + "/DeathUI(Clone)/RevivePart/offset/ButtonRevive");
			Assert.True(game.WaitFor(() => !game.Shown(HudCenter + "/DeathUI(Clone)")));
			// 100 gems less the 10-gem revive.
			Assert.Equal(90, Client.getPlayerInfo().gem);
			Assert.True(Client.s_self.GetComponent<ActorDB>().IsAlive);
			// The revived hero is back at full hit points.
			Assert.Equal(1f, Slider(game, PlayerState + "/PlayerHP"));

			// The cool-down of the first skill must run out before the next tap.
			game.Frames(75);
			game.Click(Skill1);
			Assert.True(game.WaitFor(() => !Monster().IsAlive));
			Assert.Empty(game.Errors);
		}
	}

	// A revive without a scroll costs 10 gems: with none left (ten Green Keys bought in the shop for 10 each) it is refused
	// with the note, and the hero stays down with the gems as they were.
	[Fact]
	public void ARevivalWithTooFewGemsIsRefused()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			// Ten keys at 10 gems each spend the 100 gems held, leaving 0 for the revive.
			game.BuyInShop("Btn3", "ShopItemDetail2", "BtnGem", 10);
			Assert.Equal(0, Client.getPlayerInfo().gem);
			EnterMap(game, 2);
			game.Click(Skill1);
			Assert.True(game.WaitFor(() => game.Shown(HudCenter + "/DeathUI(Clone)")));

			game.Click(HudCenter + "/DeathUI(Clone)/RevivePart/offset/ButtonRevive");
			Assert.True(game.WaitFor(() => game.Label(Note) == "Not enough gems."));
			// A few frames let any late answer arrive before checking that nothing changed.
			game.Frames(5);
			Assert.True(game.Shown(HudCenter + "/DeathUI(Clone)"));
			Assert.False(Client.s_self.GetComponent<ActorDB>().IsAlive);
			Assert.Equal(0, Client.getPlayerInfo().gem);
			// The server's account is checked as well as the client's, so a refusal shown on
			// screen can't hide a charge on the server.
			Assert.Equal(0, game.Server.TavernShopAccounts[Client.getPlayerInfo().getUserID()].Gem);
			Assert.Empty(game.Errors);
		}
	}

	// Job 18: two Health Potions bought and worn; in battle a tap on one heals the hero (data/item.csv's hp) and its
	// count drops; both used, they are gone from the storage at the next login and no longer worn.
	[Fact]
	public void AWornPotionTappedInBattleHealsTheHero()
	{
		const string storage = "RootOfAllUI/PanelStorage";
		const string item = Hud + "/PanelOther/Anchor-Left/offset/PlayerItem1";
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.BuyInShop("Btn4", "ShopScrollItem01", "BtnGold", 2);
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnShort01");
			game.Click(storage + "/PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame/Pages/Page2");
			// Slot 30 on the second page holds the bought Health Potions, item 30.
			game.Click(StorageTests.Slot(30));
			game.Click(storage + "/PanelOther/Anchor-Center/offset/BaseItem/LeftItem/ItemDescFrame/Detail4/ButtonEquip");
			Assert.True(game.WaitFor(() => Config.PlayerHeroManager.Instance().getHero(1).battleItem1 == 30));
			game.Click(storage + "/PanelFrame/Anchor-Center/offset/BaseFrame/BtnBack");
			EnterMap(game, 1);
			game.Click(Skill1);
			// The goblin's blow leaves the hero at 0.7, so a heal shows as a rise back to 1.
			Assert.True(game.WaitFor(() => Slider(game, PlayerState + "/PlayerHP") == 0.7f));

			game.Click(item);
			Assert.True(game.WaitFor(() => Slider(game, PlayerState + "/PlayerHP") == 1f));
			// Two bought, one used: one left.
			Assert.Equal("x1", game.Label(Hud + "/PanelOther/Anchor-Left/offset/Image Button/Count1"));
			game.Frames(95);	// the item's cool-down (3 s)
			game.Click(item);
			// With the last one used, the slot is hidden.
			Assert.False(game.Shown(item));
			// Both taps sent a useItem.
			Assert.True(game.WaitFor(() => Requests(game, "useItem") == 2));

			game.Restart();
			game.LoginAsGuest();
			// Both potions spent, the item is gone after a fresh login and the hero's slot is
			// empty.
			Assert.Null(Config.PlayerItemManager.Instance().getPlayerItemByID(30));
			Assert.Equal(0, Config.PlayerHeroManager.Instance().getHero(1).battleItem1);
			Assert.Empty(game.Errors);
		}
	}

	// A boss level (1-3, for a level 2 hero) shows its boss bonus, an Equipment Box, with the times it can still be got;
	// its win puts the box in the storage and counts one down, at the next login too.
	[Fact]
	public void ABossLevelsWinGivesItsBossBonus()
	{
		string remain = BattleItem + "/BossBonus/RemainCanGot";
		// Map progress 3 opens 1-3, but the level also needs a level 2 hero, raised below.
		using (GameHarness game = new GameHarness(mapProgress: 3))
		{
			game.LoginAsGuest();
			game.RaiseHero(2);
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnBattleShort");
			Assert.True(game.WaitFor(() => game.Shown(MapPoints)));
			game.Click(MapPoints + "/SubMap03/MapIcon/MapIcon");
			Assert.Equal("x1", game.Label(BattleItem + "/BossBonus/Item/Count"));
			Assert.Equal("2 left", game.Label(remain));
			int boxes = Config.PlayerEquipManager.Instance().GetPlayerEquipCount();
			game.Click(BattleItem + "/BtnBattle");
			Assert.True(game.WaitFor(() => Client.FindObj(GameServer.Stand.BattleMonsterID) != null));
			game.Frames(2);
			game.Click(Skill1);
			game.Frames(70);
			game.Click(Skill1);
			// A longer wait than the default for this end.
			Assert.True(game.WaitFor(() => Requests(game, "Collect") == 1 && game.Shown(HudCenter + "/BattleEndVictor/BattleVictory(Clone)"), 10));
			Assert.Equal("You got [0076ff]Equipment Box[-]x1", game.Label(Note));
			Assert.Equal(boxes + 1, Config.PlayerEquipManager.Instance().GetPlayerEquipCount());
			Assert.Equal(20, Config.PlayerEquipManager.Instance().getPlayerEquipByItemID(20, true).equipID);
			Assert.Empty(game.Errors);

			game.Restart();
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnBattleShort");
			Assert.True(game.WaitFor(() => game.Shown(MapPoints)));
			game.Click(MapPoints + "/SubMap03/MapIcon/MapIcon");
			// The win took one of the two times left, and the server kept that.
			Assert.Equal("1 left", game.Label(remain));
			Assert.Empty(game.Errors);
		}
	}

	// The battle's exp bar starts at the hero's own exp, on the bar of the hero's level: the offline exp (300 a level, open
	// at map progress 6 and hero level 16) gives the hero 4800, then the tavern's level-up to 21: 4800 of 44100.
	[Fact]
	public void TheBattlesExpBarStartsAtTheHerosExp()
	{
		const string panel = "RootOfAllUI/MsgPanel/Anchor-Center/offset/EntrustPanel";
		using (GameHarness game = new GameHarness("Hero", 30, 6))
		{
			game.LoginAsGuest();
			game.RaiseHero(15);
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Left/offset/EntrustInfo");
			Assert.True(game.WaitFor(() => game.Shown(panel + "/LeftItem/Checkbox3")));
			game.Click(panel + "/LeftItem/Checkbox3");
			game.Click(panel + "/RightItem/RightPage5/Items/BtnGet");
			// The offline exp gives 300 a level for 16 levels: 16 × 300 = 4800.
			Assert.True(game.WaitFor(() => Config.PlayerHeroManager.Instance().getHero(1).exp == 4800));
			game.Click(panel + "/BtnClose");
			game.RaiseHero(21);

			EnterMap(game, 1);
			// 4800 / 44100 ≈ 0.109, compared to 3 decimals. A bar starting at 0 or at the old
			// level's total would fail here.
			Assert.Equal(4800f / 44100f, Slider(game, PlayerState + "/PlayerJY"), 3);
			Assert.Empty(game.Errors);
		}
	}

	// The bonus of a finished map (map 1, at map progress 6), from the server's list after login: the entrust panel's
	// map page shows the items the bonus holds for the player's hero (items 1 and 2 for heroes 1-2), its button takes it:
	// they reach the storage (5 and 5 held before); a second tap before the answer is refused.
	[Fact]
	public void AFinishedMapsBonusShowsTheHerosItemsAndIsTaken()
	{
		const string panel = "RootOfAllUI/MsgPanel/Anchor-Center/offset/EntrustPanel";
		const string page = panel + "/RightItem/RightPage1";
		using (GameHarness game = new GameHarness("Hero", 30, 6))
		{
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Left/offset/EntrustInfo");
			Assert.True(game.WaitFor(() => game.Shown(page + "/Btns/BtnGotBonus")));
			Assert.Equal("[ffffff]Strength Potion[-]", game.Label(page + "/BonusItem1/Name"));
			Assert.Equal("x5", game.Label(page + "/BonusItem1/Count"));
			Assert.Equal("[ffffff]Swift Potion[-]", game.Label(page + "/BonusItem2/Name"));
			Assert.Equal("x6", game.Label(page + "/BonusItem2/Count"));
			Assert.True(game.Shown(panel + "/LeftItem/Checkbox1/Award"));

			UICamera.Tap(game.Find(page + "/Btns/BtnGotBonus"));
			game.Click(page + "/Btns/BtnGotBonus");
			// Both taps reach the server before its answer, but the bonus is given once: item 32
			// goes 5 to 10 and item 33 goes 5 to 11, one bonus of x5 and x6.
			Assert.Equal(2, Requests(game, "getMapBonus"));
			Assert.True(game.WaitFor(() => !game.Shown(panel + "/LeftItem/Checkbox1/Award")));
			Assert.Equal(10, Config.PlayerItemManager.getPlayerItemCount(32));
			Assert.Equal(11, Config.PlayerItemManager.getPlayerItemCount(33));
			Assert.Equal("Bonus received!", game.Label("RootOfAllUI/MsgPanel/Anchor-Center/offset/TemporaryInfoBox/Label"));
			Assert.True(Config.PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID()).isGotBonus(1));

			// taken at the next login too, no badge
			game.Restart();
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Left/offset/EntrustInfo");
			Assert.True(game.WaitFor(() => game.Shown(panel + "/LeftItem/Checkbox1")));
			game.Frames(2);
			Assert.False(game.Shown(panel + "/LeftItem/Checkbox1/Award"));
			Assert.False(game.Shown(page + "/Btns/BtnGotBonus"));
			Assert.True(Config.PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID()).isGotBonus(1));
			Assert.Empty(game.Errors);
		}
	}

	// Job 18: the auto box (hero level 3 and up) starts unticked as auto attack starts off; the first tap ticks it and
	// turns auto attack on.
	[Fact]
	public void TheFirstTapOnTheAutoBoxTurnsAutoAttackOn()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.RaiseHero(3);
			EnterMap(game, 1);
			string auto = Hud + "/PanelOther/Anchor-Left/offset/Checkbox";
			ActionMaker maker = Client.s_self.GetComponent<ActionMaker>();
			// Box and auto attack both start off and must agree.
			Assert.False(game.Find(auto).GetComponent<UICheckbox>().isChecked);
			Assert.False(maker.AutoFindObjAttack);
			game.Click(auto);
			Assert.True(game.Find(auto).GetComponent<UICheckbox>().isChecked);
			Assert.True(maker.AutoFindObjAttack);
			Assert.Empty(game.Errors);
		}
	}

	// With full anger (the goblin's second blow) the anger button casts the hero's anger skill: a useSkill to the server.
	[Fact]
	public void TheAngerButtonCastsTheAngerSkill()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			EnterMap(game, 1);
			Assert.True(game.WaitFor(() => Monster().transform.position.x < GameServer.Stand.BattleMonsterX));
			game.Click(Skill1);
			Assert.True(game.WaitFor(() => Monster().getHP() == 40));
			game.Frames(70);
			game.Click(Skill1);
			Assert.True(game.WaitFor(() => game.Shown(Anger + "/BtnAnger")));

			// Frames before the anger button is tapped.
			game.Frames(40);
			game.Click(Anger + "/BtnAnger");
			// Three useSkill requests: the two hammer taps, then the anger button.
			Assert.True(game.WaitFor(() => Requests(game, "useSkill") == 3));
			// the server answers it: the anger is spent, its bar empties and its button goes
			Assert.True(game.WaitFor(() => Slider(game, Anger + "/AngerBar") == 0f));
			// Time for the button to go once the anger is spent.
			game.Frames(40);
			Assert.False(game.Shown(Anger + "/BtnAnger"));
			Assert.Empty(game.Errors);
		}
	}

	// A double tap on the ground dashes the hero 5.5 toward it, past the tapped point; the server hears where the dash
	// ends, so the loot falls at the hero's feet there and is picked up.
	[Fact]
	public void ADoubleTapDashesTheHero()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			EnterMap(game, 1);
			Vector3 target = new Vector3(-3f, 0f, -2f);
			game.TapAt(target);
			game.TapAt(target);
			// A walk would stop at the tapped point, √(3² + 2²) ≈ 3.6 from the origin, so a
			// distance past 5 can only come from the 5.5 dash.
			Assert.True(game.WaitFor(() => Client.s_self.transform.position.magnitude > 5f));
			Assert.Equal(1, Requests(game, "SpecialMove"));
			game.Click(Skill1);
			game.Frames(90);
			game.Click(Skill1);
			Assert.True(game.WaitFor(() => !Monster().IsAlive));
			Assert.True(game.WaitFor(() => Requests(game, "Collect") == 1 && game.Shown(HudCenter + "/BattleEndVictor/BattleVictory(Clone)"), 10));
			Assert.Empty(game.Errors);
		}
	}

	// The random map button offers one of the levels open, not always the same one: at map progress 3, 1-1 or 1-2;
	// 1-3 needs a level 2 hero (the map shows it locked, "Lv2").
	[Fact]
	public void TheRandomMapVariesAmongTheOpenLevels()
	{
		using (GameHarness game = new GameHarness(mapProgress: 3))
		{
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnBattleShort");
			Assert.True(game.WaitFor(() => game.Shown(MapPoints)));
			Assert.Equal("Lv2", game.Label(MapPoints + "/SubMap03/LvLock"));
			System.Collections.Generic.HashSet<string> offered = new System.Collections.Generic.HashSet<string>();
			// Twenty draws are enough that both open levels show up if the pick really varies.
			for (int i = 0; i < 20; i++)
			{
				game.Click("RootOfAllUI/PanelWorldMap2/PanelOther/Anchor-Bottom/offset/BtnRandom");
				Assert.True(game.WaitFor(() => Client.getEnterMapID() != 0));
				// At map progress 3 and hero level 1 only maps 1 and 2 may be offered.
				Assert.InRange(Client.getEnterMapID(), 1, 2);
				offered.Add(game.Label(BattleItem + "/NameAndProgress"));
			}
			// The set has no order, so it is sorted before the compare. Each name counts once
			// however often it was drawn.
			Assert.Equal(new[] { "1-1 Green Meadow", "1-2 Old Mill" }, offered.OrderBy(x => x));
			Assert.Empty(game.Errors);
		}
	}

	// The random map goes by the picked hero's own map progress: a bought Archer has only 1-1 open.
	[Fact]
	public void TheRandomMapIsOneOfThePickedHerosLevels()
	{
		using (GameHarness game = new GameHarness(mapProgress: 3))
		{
			game.LoginAsGuest();
			ArmorTalentTests.BuyArcher(game);
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnBattleShort");
			Assert.True(game.WaitFor(() => game.Shown(MapPoints)));
			// The bought Archer's own progress leaves 1-2 locked, whatever the first hero has
			// opened.
			Assert.True(game.Shown(MapPoints + "/SubMap02/Lock"));
			for (int i = 0; i < 10; i++)
			{
				game.Click(WorldMap + "/Anchor-Bottom/offset/BtnRandom");
				Assert.True(game.WaitFor(() => Client.getEnterMapID() != 0));
				Assert.Equal("1-1 Green Meadow", game.Label(BattleItem + "/NameAndProgress"));
			}
			Assert.Empty(game.Errors);
		}
	}
}
