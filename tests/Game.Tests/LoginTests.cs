using Message;
using UnityEngine;
using Xunit;

public class LoginTests
{
	// Job 1: a guest picks the server and reaches the main menu; started again, the game logs in to the same account.
	[Fact]
	public void GuestReachesTheMainMenuAndComesBackToTheSameAccount()
	{
		// Each test builds its own harness and disposes of it at the end of the block.
		using (GameHarness game = new GameHarness())
		{
			game.OpenSelectServer();
			Assert.Equal("Local", game.Label("RootOfAllUI/SelectServer/Page2/Name"));

			game.Click("RootOfAllUI/SelectServer/Page2/Enter");
			// Login replies arrive asynchronously. The top bar's name label reads null until the
			// main menu is up, so the test waits instead of reading it at once.
			Assert.True(game.WaitFor(() => game.Label(GameHarness.TopBar + "/Name") != null));
			long userID = Client.getPlayerInfo().getUserID();
			// The shown name is "[+]Hero" plus the user id, so user 42 shows "[+]Hero42".
			Assert.Equal("[+]Hero" + userID, game.Label(GameHarness.TopBar + "/Name"));
			Assert.Equal("1000", game.Label(GameHarness.TopBar + "/Gold"));
			Assert.Equal("100", game.Label(GameHarness.TopBar + "/Gem"));
			Assert.Equal("Lv.1", game.Label(GameHarness.TopBar + "/Level"));
			Assert.Equal("Storage", game.Label(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnShort01/Label"));
			// The guest name kept in PlayerPrefs under "name" follows the same id: "guest42" for
			// user 42.
			Assert.Equal("guest" + userID, PlayerPrefs.GetString("name"));
			Assert.Contains("game:Login", game.Seen());

			game.Restart();
			game.LoginAsGuest();
			Assert.Equal(userID, Client.getPlayerInfo().getUserID());
			Assert.Equal("[+]Hero" + userID, game.Label(GameHarness.TopBar + "/Name"));
			// A single account on the server shows that the second login reused the first account
			// and did not create another.
			Assert.Single(game.Server.Accounts);
			Assert.Empty(game.Errors);
		}
	}

	// A hero's first level 10 (heroExpChange, from any exp) has the client ask for the account's data again; nothing
	// it holds is added twice.
	[Fact]
	public void TheFirstLevel10AsksForTheDataAgainWithoutError()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			Client.heroExpChange(1, 10, 0, 12100);
			// One RequestExtraData comes with the login and a second after level 10, so the count
			// to wait for is 2.
			Assert.True(game.WaitFor(() => game.Seen().FindAll(s => s == "game:RequestExtraData").Count == 2));
			// The extra frames let the second reply be applied, so anything added twice would
			// surface in Errors.
			game.Frames(10);
			Assert.Empty(game.Errors);
		}
	}

	// The main menu's pop menu: each button's label names the screen it opens; its back button leads to the menu again.
	[Fact]
	public void ThePopMenusLabelsNameTheScreensTheirButtonsOpen()
	{
		// Each row holds the button's label, the panel it opens under RootOfAllUI, and the path of
		// that panel's back button. Button BtnShort04 uses row 3, "Pets".
		string[,] screens = {
			{ "Storage", "PanelStorage", "PanelFrame/Anchor-Center/offset/BaseFrame/BtnBack" },
			{ "Tavern", "PanelTavern", "PanelFrame/Anchor-Center/offset/BtnBack" },
			{ "Workshop", "PanelWorkShop", "PanelFrame/Anchor-Center/offset/BtnBack" },
			{ "Pets", "PanelPet", "PanelFrame/Anchor-Center/offset/BaseFrame/BtnBack" },
			{ "Arena", "PanelArenaNew", "PanelFrame/Anchor-TopLeft/offset/BtnBack" },
			{ "Friends", "PanelFriend", "PanelFrame/Anchor-Center/offset/BtnBack" },
			{ "Black Market", "PanelBlackMarket", "PanelFrame/Anchor-Center/offset/BtnBack" },
			{ "Guild", "PanelGuild", "PanelFrame/Anchor-Center/offset/BtnBack" },
			{ "Magic Gate", "PanelMagicGate", "PanelBack/ScaleCenter/offset/BtnBack" },
			{ "Ranks", "PanelRank", "PanelFrame/Anchor-Center/offset/BtnBack" } };
		using (GameHarness game = new GameHarness("Hero", 30, 2))
		{
			game.LoginAsGuest();
			for (int i = 1; i <= 10; i++)
			{
				// "00" pads the number: 1 gives BtnShort01 and 10 gives BtnShort10.
				string button = GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort" + i.ToString("00");
				Assert.Equal(screens[i - 1, 0], game.Label(button + "/Label"));
				game.Click(button);
				string screen = "RootOfAllUI/" + screens[i - 1, 1];
				// The label is the failure message, naming the row that broke.
				Assert.True(game.WaitFor(() => game.Shown(screen)), screens[i - 1, 0]);
				game.Click(screen + "/" + screens[i - 1, 2]);
				// The button showing again means the back button returned to the main menu.
				Assert.True(game.WaitFor(() => game.Shown(button)), screens[i - 1, 0]);
			}
			Assert.Empty(game.Errors);
		}
	}

	// A new player names the hero: an empty name is refused with the note the code gives; a name goes to the server's
	// check and on to the hero choice, where a tap on a hero (SelectHero's ray from the camera) shows it and its
	// confirm button names the account with that hero (InitName) and enters the first battle.
	[Fact]
	public void NewPlayerMustTypeANameBeforeChoosingAHero()
	{
		using (GameHarness game = new GameHarness(null, 0, 1))
		{
			game.OpenSelectServer();
			game.Click("RootOfAllUI/SelectServer/Page2/Enter");
			Assert.True(game.WaitFor(() => game.Shown("RootOfAllUI/SettingNewUser/BtnDone")));
			Assert.Equal("Name your hero", game.Label("RootOfAllUI/SettingNewUser/TitleLabel"));
			Assert.Equal("Names can't be empty or too long.", game.Label("RootOfAllUI/SettingNewUser/LabelInputLimit"));
			Assert.Equal("Tap to type", game.Label("RootOfAllUI/SettingNewUser/Input/Label"));
			Assert.Equal("OK", game.Label("RootOfAllUI/SettingNewUser/BtnDone/Label"));

			// With the input empty, the refusal comes from the client, and no checkNameExist
			// request reaches the server.
			game.Click("RootOfAllUI/SettingNewUser/BtnDone");
			Assert.Equal("Please type a name.", game.Label("RootOfAllUI/MsgPanel/Anchor-Center/offset/TemporaryInfoBox/Label"));
			Assert.DoesNotContain("game:checkNameExist", game.Seen());

			game.Type("RootOfAllUI/SettingNewUser/Input", "Alice");
			game.Click("RootOfAllUI/SettingNewUser/BtnDone");
			Assert.True(game.WaitFor(() => Application.loadedLevelName == "SelectHero"));
			Assert.Contains("game:checkNameExist", game.Seen());
			Assert.Equal("Alice", UIChooseHeroUpdate.playerName);
			Assert.False(game.Shown("RootOfAllUI/SettingNewUser"));
			// GameObject.Find finds only active objects, while Transform.Find also finds inactive
			// children. So this checks that the panel exists whether or not it is shown.
			Assert.NotNull(GameObject.Find("RootOfAllUI").transform.Find("PanelChooseHero"));

			const string choice = "RootOfAllUI/PanelChooseHero/PanelFrame";
			game.Tap("scene/2");
			Assert.True(game.Shown(choice + "/Anchor-Right/offset/UI_hero2"));
			Assert.False(game.Shown(choice + "/Anchor-Right/offset/UI_hero1"));
			// Once a hero is shown, the tappable scene models are hidden.
			Assert.False(game.Shown("scene"));
			Assert.Equal("Confirm", game.Label(choice + "/Anchor-Bottom/offset/BtnConfirm/Label"));
			Assert.Equal("Back", game.Label(choice + "/Anchor-Bottom/offset/BtnBack/Label"));
			game.Click(choice + "/Anchor-Bottom/offset/BtnConfirm");
			Assert.True(game.WaitFor(() => Client.s_self != null));
			Assert.Contains("game:InitName", game.Seen());
			Assert.Equal("Map01", Application.loadedLevelName);
			Assert.Equal(MapType.FirstBattle, Client.getEnterMapType());
			Assert.Equal(2, Client.getSelectedHeroID());
			Assert.Equal("[+]Alice", Net.disName);
			const string icon = "RootOfAllUI/Panel/PanelOther/Anchor-TopLeft/offset/PlayerState/PlayerIcon";
			// Hero 2 gives the icon sprite "hskin2_1". The wait covers the battle scene building
			// its UI.
			Assert.True(game.WaitFor(() => game.Shown(icon) && game.Find(icon).GetComponent<UISprite>().spriteName == "hskin2_1"));
			Assert.Empty(game.Errors);
		}
	}

	// Job 1: a name another account holds is refused with the game's message; the player stays on the name screen.
	[Fact]
	public void ATakenNameIsRefused()
	{
		using (GameHarness game = new GameHarness(null, 0, 1))
		{
			// The name is held before the new player types it, so the server's check refuses it.
			game.Server.NewAccount("zoe@mail.com", "pw").DisName = "Zoe";
			game.OpenSelectServer();
			game.Click("RootOfAllUI/SelectServer/Page2/Enter");
			Assert.True(game.WaitFor(() => game.Shown("RootOfAllUI/SettingNewUser/BtnDone")));
			game.Type("RootOfAllUI/SettingNewUser/Input", "Zoe");
			game.Click("RootOfAllUI/SettingNewUser/BtnDone");
			Assert.True(game.WaitFor(() => game.Label("RootOfAllUI/MsgPanel/Anchor-Center/offset/TemporaryInfoBox/Label") == "That name is taken."));
			// The frames after the refusal confirm that no late scene change follows it.
			game.Frames(10);
			Assert.True(game.Shown("RootOfAllUI/SettingNewUser/BtnDone"));
			Assert.NotEqual("SelectHero", Application.loadedLevelName);
			Assert.Empty(game.Errors);
		}
	}
}
