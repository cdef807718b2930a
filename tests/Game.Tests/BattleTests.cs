using Config;
using Message;
using UnityEngine;
using Xunit;

// Jobs 17 and 18: the world map and its levels; the battle. Each test starts at the program's start, logs in as a
// guest, opens the world map with the main menu's battle button and plays on as a player does.
public class BattleTests
{
	const string WorldMap = "RootOfAllUI/PanelWorldMap2/PanelOther";
	const string MapPoints = WorldMap + "/Anchor-Center/offset/MapDetail/DragPanel/Items/MapZones/mapPoint";
	const string Boxes = "RootOfAllUI/MsgPanel/Anchor-Center/offset";
	const string BattleItem = Boxes + "/GoBattle/Anchor-Center/offset/BattleItem";
	const string Hud = "RootOfAllUI/Panel";
	const string HudHeads = Hud + "/PanelBack/Anchor-CenterIgnorScale/offset";
	const string Skill1 = Hud + "/PanelOther/Anchor-Right/offset/SkillGrid/Skill1";

	static void OpenWorldMap(GameHarness game)
	{
		game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnBattleShort");
		Assert.True(game.WaitFor(() => game.Shown(MapPoints)));
	}

	// The world map's first level, its battle box's Battle button, then the map scene and the server's battle.
	static void EnterFirstMap(GameHarness game)
	{
		OpenWorldMap(game);
		game.Click(MapPoints + "/SubMap01/MapIcon/MapIcon");
		game.Click(BattleItem + "/BtnBattle");
		Assert.True(game.WaitFor(() => Client.FindObj(GameServer.Stand.BattleMonsterID) != null && Client.s_self != null
			&& Client.s_self.name == "ID_" + GameServer.Stand.BattlePlayerID));
		game.Frames(2);
	}

	static ActorDB Monster()
	{
		return Client.FindObj(GameServer.Stand.BattleMonsterID).GetComponent<ActorDB>();
	}

	static bool Saw(GameHarness game, string request)
	{
		lock (game.Server.Seen) return game.Server.Seen.Contains("game:" + request);
	}

	[Fact]
	public void ALevelChosenOnTheWorldMapIsEntered()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			OpenWorldMap(game);
			Assert.Equal("Green Meadow", game.Label(MapPoints + "/SubMap01/Name"));
			Assert.False(game.Shown(MapPoints + "/SubMap02/Lock"));
			Assert.True(game.Shown(MapPoints + "/SubMap03/Lock"));

			game.Click(MapPoints + "/SubMap02/MapIcon/MapIcon");
			Assert.Equal("1-2 Old Mill", game.Label(BattleItem + "/NameAndProgress"));
			game.Click(BattleItem + "/BtnBattle");
			Assert.True(game.WaitFor(() => Client.FindObj(GameServer.Stand.BattleMonsterID) != null));

			Assert.Equal("Map02", Application.loadedLevelName);
			Assert.Equal(2, Client.getEnterMapID());
			Assert.Equal("ID_" + GameServer.Stand.BattlePlayerID, Client.s_self.name);
			Assert.Equal("1", game.Label(Hud + "/PanelOther/Anchor-TopLeft/offset/PlayerState/Count1"));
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
			EnterFirstMap(game);
			Assert.Equal(100, Monster().getHP());

			game.Click(Skill1);
			Assert.True(game.WaitFor(() => Monster().getHP() == 40));
			Assert.Equal("-60", game.Label(HudHeads + "/Ef3(Clone)/Label"));
			Assert.Equal(0.4f, game.Find(HudHeads + "/HPObj(Clone)/Hp2").GetComponent<UISprite>().fillAmount, 3);

			game.Frames(75);
			game.Click(Skill1);
			Assert.True(game.WaitFor(() => !Monster().IsAlive));
			Assert.True(game.WaitFor(() => Saw(game, "Collect") && game.Shown(Hud + "/PanelOther/Anchor-Center/offset/BattleEndVictor/BattleVictory(Clone)")));
			Assert.True(game.WaitFor(() => Client.getPlayerInfo().money == 1050));

			game.Frames(300);
			Assert.True(game.Shown("RootOfAllUI/PanelAccount/PanelBack/Anchor-Center/offset/AccountBaseItem"));
			System.IO.File.WriteAllText("/tmp/b2-test.log", string.Join("\n", game.Errors));
			Assert.Empty(game.Errors);
		}
	}
}
