using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Config;
using Message;
using MessageBoxSpace;
using Xunit;

// Jobs 14-16: the magic gate's teams, the arena and championship, the PVP rooms; each opened from the main menu.
public class TeamsTests
{
	const string Menu = GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/";
	const string Boxes = "RootOfAllUI/MsgPanel/Anchor-Center/offset/";
	const string Note = Boxes + "TemporaryInfoBox/Label";

	const string Gate = "RootOfAllUI/PanelMagicGate/PanelFrame/Anchor-Center/offset/";
	const string Team = Gate + "MGPage4/MemberItem/";

	const string Arena = "RootOfAllUI/PanelArenaNew/PanelFrame/";
	const string ArenaTeam = Arena + "Anchor-Center/offset/TeamFrame/";

	const string Pvp = Boxes + "PVPUI/";
	const string Rooms = "RootOfAllUI/PanelPVPFreeRoom/PanelFrame/Anchor-Center/offset/";
	const string Room = "RootOfAllUI/PanelPVPRoomInfo/PanelFrame/Anchor-Center/offset/";

	/// <summary>
	/// championType selects the championship the server offers: the default 2 gives the 2v2 team
	/// page, 1 the one-player queue.
	/// </summary>
	static GameHarness LogIn(int championType = 2)
	{
		GameHarness game = new GameHarness();
		// a fresh program's statics (the login resets the storage's and heroes' managers, not these)
		UIMagicGateUpdate.leaderPunishTime = -60f;
		ArenaSysMgr.Instance().curChampions = null;
		ArenaSysMgr.Instance().UnInit();
		ChampionInviteFriend.invitedFriends = null;
		RankDataMgr.Instance().playerArena = null;
		UIArenaUpdate.mType = UIArenaUpdate.ClickType.Other;
		// Set before the login, whose extra data brings the championship.
		game.Server.ChampionType = championType;
		game.LoginAsGuest();
		// the championship and the gate keys come after the login (RequestExtraData)
		Assert.True(game.WaitFor(() => ArenaSysMgr.Instance().curChampions != null && PlayerItemManager.getPlayerItemCount(70) > 0), "no login data");
		return game;
	}

	// waits for an answer to show, then a frame: a screen made by the answer has run its Start when the player taps it
	static void WaitFor(GameHarness game, Func<bool> condition, string what)
	{
		// The server's lines go into the failure message, so a timeout shows what the server saw.
		Assert.True(game.WaitFor(condition), what + "\n" + string.Join("\n", game.ServerLines));
		game.Frames(1);
	}

	static bool Sent(GameHarness game, string request)
	{
		// Seen is locked here as it is where it is cleared, so a read never meets the list
		// mid-change.
		lock (game.Server.Seen) return game.Server.Seen.Contains("game:" + request);
	}

	static void NoErrors(GameHarness game)
	{
		lock (game.Errors) Assert.True(game.Errors.Count == 0, string.Join("\n", game.Errors));
	}

	static string Seat(int site)
	{
		// Places run 1 to 8; in these tests places 1 and 2 are on the blue side and 5 and 8 on the
		// red.
		return Room + "PlayerPos/PlayerPos_" + site + "/PVPRoomPlayerInfo/";
	}

	// The tavern's level-up button (+5 levels a tap) until the hero reaches the level, then back to the main menu.
	// Another player's game logged in on the server on its own connection (the player is online).
	internal static TcpClient OnlinePlayer(GameHarness game, string name)
	{
		// The account name is stored in lower case, as FindAccount is called with it; the display
		// name keeps the case given.
		GameServer.Account a = game.Server.NewAccount(name.ToLowerInvariant(), "");
		a.DisName = name;
		TcpClient other = new TcpClient("127.0.0.1", game.Server.GamePort);
		// A read that waits more than 5 s throws, so a missing answer fails the test instead of
		// hanging it.
		other.ReceiveTimeout = 5000;
		MemoryStream request = new MemoryStream();
		BinaryWriter w = new BinaryWriter(request);
		// Every message body starts with this short, then the message id.
		w.Write((short)1980);
		w.Write((short)30);	// Login(platform, name, password)
		foreach (string field in new[] { "", a.Name, a.Password })
		{
			// Each string is a short byte count, then its UTF-8 bytes; the count is in bytes, so a
			// non-ASCII name counts more than its letters.
			w.Write((short)Encoding.UTF8.GetByteCount(field));
			w.Write(Encoding.UTF8.GetBytes(field));
		}
		BinaryWriter net = new BinaryWriter(other.GetStream());
		// A frame is the body's length as an int, then the body.
		net.Write((int)request.Length);
		net.Write(request.ToArray());
		BinaryReader r = new BinaryReader(other.GetStream());
		// Every frame before the login's answer is read and dropped; the connection is in the game
		// once the answer arrives.
		while (BitConverter.ToInt16(r.ReadBytes(r.ReadInt32()), 0) != GameServer.Stand.ID_LoginAck) { }
		return other;
	}

	// A request from the other player's game: its id and fields as Message.Server writes them.
	internal static void Send(TcpClient other, short id, Action<BinaryWriter> fields = null)
	{
		MemoryStream request = new MemoryStream();
		BinaryWriter w = new BinaryWriter(request);
		w.Write((short)1980);
		w.Write(id);
		// Without fields the message is just the two shorts.
		if (fields != null) fields(w);
		BinaryWriter net = new BinaryWriter(other.GetStream());
		net.Write((int)request.Length);
		net.Write(request.ToArray());
	}

	// The next message of that id the server sent the other player's game (its fields after the id).
	internal static BinaryReader Received(TcpClient other, short id)
	{
		BinaryReader r = new BinaryReader(other.GetStream());
		while (true)
		{
			byte[] message = r.ReadBytes(r.ReadInt32());
			// The id is the frame's first two bytes, and the reader returned starts after them.
			// Frames with other ids are read and lost, so a later wait can't find them.
			if (BitConverter.ToInt16(message, 0) == id) return new BinaryReader(new MemoryStream(message, 2, message.Length - 2));
		}
	}

	// The friends job: the friend panel's invite page adds a player by name; then back to the main menu.
	static void AddFriend(GameHarness game, string name)
	{
		const string friends = "RootOfAllUI/PanelFriend/";
		const string page = friends + "PanelOther/Anchor-Center/offset/FriendDifferentPage/FriendInvite/";
		game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-TopRight/offset/BtnFriend");
		WaitFor(game, () => game.Shown(friends), "no friends");
		game.Click(friends + "PanelOther/Anchor-Center/offset/FriendFrameItem/FriendButton/Page3");
		game.Type(page + "Input", name);
		game.Click(page + "BtnAdd");
		WaitFor(game, () => game.Label(Note) == "Friend request sent.", "no friend request");
		// the other player agrees to the request in their mail, as in the friends job
		GameServer.Account other = game.Server.FindAccount(name.ToLowerInvariant());
		// The request arrives as a mail to the other account, and that mail's id is what
		// AgreeFriend takes.
		WaitFor(game, () => game.Server.SocialOf(other.UserID).Mails.Exists(m => m.Type == GameServer.Stand.MailFriendRequest), "no request mail");
		game.Server.AgreeFriend(other, game.Server.SocialOf(other.UserID).Mails.Find(m => m.Type == GameServer.Stand.MailFriendRequest).Id);
		WaitFor(game, () => Config.FriendManager.Instance().IsFriend(other.UserID), "no friend added");
		game.Click(friends + "PanelFrame/Anchor-Center/offset/BtnBack");
		WaitFor(game, () => game.Shown(Menu), "no main menu");
	}

	[Fact]
	public void MagicGateTeamIsCreatedAndKickedFrom()
	{
		using (GameHarness game = LogIn())
		{
			game.Click(Menu + "BtnShort09");
			// the arena opens at hero level 15
			Assert.Equal("LV15", game.Label(Gate + "MGPage1/Item3/BtnUnlockMake/Lvl"));
			game.Click(Gate + "MGPage1/Item2/Btn");
			WaitFor(game, () => game.Label(Gate + "MGPage3/TeamItem/TeamLst/DragPanel/Teams/SingleTeam1/LeaderName") == "Alice", "no team list");
			// Two gate keys (item 70); starting a gate battle uses one.
			Assert.Equal("x2", game.Label(Gate + "MGPage3/DescAndCreate/Items/Item1/Count"));

			// a leader may create a minute after the last disband (none: at -60 s), so not in the game's first second
			Assert.True(game.WaitFor(() => UnityEngine.Time.realtimeSinceStartup > 1f));
			game.Click(Gate + "MGPage3/DescAndCreate/BtnCreate");
			Assert.Equal("Goblin Gate", game.Label(Gate + "MGPage2/Battles/MGBattle1/Title"));
			Assert.False(game.Shown(Gate + "MGPage2/Battles/MGBattle2/Btn"));          // level 10 gate, level 1 hero
			game.Click(Gate + "MGPage2/Battles/MGBattle1/Btn");
			WaitFor(game, () => game.Shown(Team + "Members/SingleMember2"), "no team");
			// Kept for the checks made after the team is gone.
			int teamID = Client.getPlayerInfo().teamID;
			Assert.Equal(Client.getPlayerInfo().getUserID(), MagicGateMgr.Instance().GetTeam(teamID).leaderID);
			Assert.Equal("Bob", game.Label(Team + "Members/SingleMember2/Name"));
			Assert.Equal("2/4", game.Label(Team + "LeaderItem/MemberCount"));

			// kick Bob through the leader's member box
			game.Click(Team + "Members/SingleMember2/Icon");
			game.Click(Boxes + "MGLeaderOperate/BtnGrid/Btn3Kick");
			WaitFor(game, () => game.Label(Team + "LeaderItem/MemberCount") == "1/4", "no kick");
			Assert.Equal("Bob was kicked.", game.Label(Note));
			Assert.Equal(1, MagicGateMgr.Instance().GetTeam(teamID).memberLst.Length);

			// alone the team can't start: the box says so and nothing is sent
			lock (game.Server.Seen) game.Server.Seen.Clear();
			game.Click(Team + "LeaderItem/BtnStart");
			Assert.Equal("At least 2 players", game.Label(Boxes + "MessageBox/Content"));
			// An alert with only a confirm button.
			Assert.False(game.Shown(Boxes + "MessageBox/BtnCancel"));
			game.Click(Boxes + "MessageBox/BtnConfirm");
			game.Frames(5);
			Assert.False(Sent(game, "startMagicGateBattle"));

			// the leader's back disbands the team; a new one can be led a minute later
			game.Click("RootOfAllUI/PanelMagicGate/PanelBack/ScaleCenter/offset/BtnBack");
			Assert.Equal("Disband the team?", game.Label(Boxes + "MessageBox/Content"));
			game.Click(Boxes + "MessageBox/BtnConfirm");
			WaitFor(game, () => game.Shown(Gate + "MGPage1"), "not disbanded");
			Assert.Equal("The team was disbanded.", game.Label(Note));
			Assert.Null(MagicGateMgr.Instance().GetTeam(teamID));
			game.Click(Gate + "MGPage1/Item2/Btn");
			WaitFor(game, () => game.Shown(Gate + "MGPage3"), "no team list");
			game.Click(Gate + "MGPage3/DescAndCreate/BtnCreate");
			// Only the start of the note is checked; the time left in it changes with the clock.
			Assert.StartsWith("You can lead a new team in ", game.Label(Note));
			Assert.False(game.Shown(Gate + "MGPage2"));
			NoErrors(game);
		}
	}

	// The player's row in a gate team shows the hero he picked and its level (the Archer at 6), in Alice's team he joins
	// and leaves, and in the team he creates then.
	[Fact]
	public void MagicGateTeamIsJoinedAndLeft()
	{
		using (GameHarness game = LogIn())
		{
			ArmorTalentTests.BuyArcher(game);
			game.RaiseHero(2);
			game.Click(Menu + "BtnShort09");
			game.Click(Gate + "MGPage1/Item2/Btn");
			string frame = Gate + "MGPage3/TeamItem/TeamLst/DragPanel/Teams/SingleTeam1/Frames/Frame";
			WaitFor(game, () => game.Shown(frame), "no team list");
			game.Click(frame);
			WaitFor(game, () => game.Shown(Team + "Members/SingleMember2"), "not in the team");
			Assert.Equal("Alice", game.Label(Team + "LeaderItem/Leader/Name"));
			// Rows show the display name.
			Assert.Equal(Net.disName, game.Label(Team + "Members/SingleMember2/Name"));
			Assert.Equal("Lv:6", game.Label(Team + "Members/SingleMember2/Level"));
			Assert.Equal("HeroHead2", game.Find(Team + "Members/SingleMember2/Icon").GetComponent<UISprite>().spriteName);
			Assert.False(game.Shown(Team + "LeaderItem/BtnStart"));                    // only the leader starts

			game.Click("RootOfAllUI/PanelMagicGate/PanelBack/ScaleCenter/offset/BtnBack");
			WaitFor(game, () => game.Shown(Gate + "MGPage3"), "still in the team");
			Assert.Equal("You left the team.", game.Label(Note));
			// Team 7 is the one joined, and its leader is left alone in it.
			Assert.Equal(1, MagicGateMgr.Instance().GetTeam(7).memberLst.Length);
			game.Click(Gate + "MGPage3/DescAndCreate/BtnCreate");
			game.Click(Gate + "MGPage2/Battles/MGBattle1/Btn");
			WaitFor(game, () => game.Shown(Team + "Members/SingleMember2"), "no team");
			Assert.Equal("Lv:6", game.Label(Team + "LeaderItem/Leader/Level"));
			Assert.Equal("HeroHead2", game.Find(Team + "LeaderItem/Leader/Icon").GetComponent<UISprite>().spriteName);
			NoErrors(game);
		}
	}

	[Fact]
	public void ChampionshipTeamIsCreatedInvitesAFriendAndReadyGetsItsMatch()
	{
		// Carol's connection stays logged in for the whole test, so she is online when the invite
		// list is built.
		using (GameHarness game = LogIn())
		using (TcpClient carol = OnlinePlayer(game, "Carol"))
		{
			game.Click(Menu + "BtnShort05");
			string matches = Arena + "Anchor-Center/offset/BaseFrame/RightFrame/MatchBtns/";
			Assert.Equal("2v2 Championship", game.Label(Arena + "Anchor-Center/offset/BaseFrame/RightFrame/SelfItems/Infos/Title"));

			// the championship is for level 30 heroes
			game.Click(matches + "BtnArena");
			// Below level 30 the arena button only shows a note, and no team panel opens.
			Assert.Equal("Reach level 30 first.", game.Label(Note));
			Assert.False(game.Shown(Boxes + "ChampionTeamPanel"));
			// the hero is levelled up in the tavern; the online Carol is added as a friend
			game.Click(Arena + "Anchor-TopLeft/offset/BtnBack");
			game.RaiseHero(30);
			AddFriend(game, "Carol");
			game.Click(Menu + "BtnShort05");
			game.Click(matches + "BtnArena");
			game.Click(Boxes + "ChampionTeamPanel/BtnCreate");

			// an empty name sends nothing
			game.Click(Boxes + "ChampionCreateTeam/Items/BtnConfirm");
			game.Frames(5);
			Assert.True(game.Shown(Boxes + "ChampionCreateTeam"));
			Assert.False(Sent(game, "createArenaTeam"));
			game.Type(Boxes + "ChampionCreateTeam/Items/Input", "Wolves");
			game.Click(Boxes + "ChampionCreateTeam/Items/BtnConfirm");
			WaitFor(game, () => game.Shown(ArenaTeam + "BtnReady"), "no team page");
			Assert.Equal("Wolves 2v2 Championship Team", game.Label(ArenaTeam + "Title"));
			Assert.Equal("1/2", game.Label(ArenaTeam + "MemberCount"));
			Assert.True(game.Shown(ArenaTeam + "LeaderItems/BtnInvite"));

			// the player's online friend is invited
			game.Click(ArenaTeam + "LeaderItems/BtnInvite");
			string friend = Boxes + "ChampionInviteFriend/Items/DragPanel/Grid/Friend01/";
			Assert.Equal("Carol", game.Label(friend + "Name"));
			// Rows are named with two digits (Friend01).
			Assert.False(game.Shown(Boxes + "ChampionInviteFriend/Items/DragPanel/Grid/Friend1"));
			Assert.Equal("Pow:13", game.Label(friend + "Fs"));
			game.Click(friend + "BtnInvite");
			WaitFor(game, () => game.Shown(friend + "AlreadyInvite"), "not invited");
			Assert.False(game.Shown(friend + "BtnInvite"));
			// The static list holds the id of each friend invited.
			Assert.Equal(new long[] { game.Server.FindAccount("carol").UserID }, ChampionInviteFriend.invitedFriends);

			// the leader's back disbands the team
			game.Click(Boxes + "ChampionInviteFriend/BtnClose");
			game.Click(Arena + "Anchor-TopLeft/offset/BtnBack");
			WaitFor(game, () => game.Shown(Arena + "Anchor-Center/offset/BaseFrame"), "team not disbanded");
			Assert.Null(ArenaSysMgr.Instance().selfTeam);

			// a new team, ready: the match against the stand-in's team (Bob) comes a moment later
			game.Click(matches + "BtnArena");
			game.Click(Boxes + "ChampionTeamPanel/BtnCreate");
			game.Type(Boxes + "ChampionCreateTeam/Items/Input", "Wolves");
			game.Click(Boxes + "ChampionCreateTeam/Items/BtnConfirm");
			WaitFor(game, () => game.Shown(ArenaTeam + "BtnReady"), "no team page again");
			game.Click(ArenaTeam + "BtnReady");
			WaitFor(game, () => game.Shown(ArenaTeam + "BtnCancelReady"), "not ready");
			Assert.True(game.Shown(ArenaTeam + "Members/Member1/State"));
			// State 3 is the leader's state after the ready tap.
			Assert.Equal(3, ArenaSysMgr.Instance().selfTeam.members[0].state);
			Assert.Equal("313", game.Label(ArenaTeam + "Members/Member1/Fs"));   // PlayerFs.csv: a level 31 hero 310, its armor 3
			ArenaMatchEnds(game, 1);

			// the match over, the team is not ready at the next login
			game.Restart();
			game.LoginAsGuest();
			WaitFor(game, () => ArenaSysMgr.Instance().curChampions != null, "no login data");
			game.Click(Menu + "BtnShort05");
			game.Click(matches + "BtnArena");
			WaitFor(game, () => game.Shown(ArenaTeam + "BtnReady"), "still ready after the match");
			NoErrors(game);
		}
	}

	// Job 15: the player's championship team is the player's at the next login: the arena button opens its page.
	[Fact]
	public void ChampionshipTeamIsKeptAtTheNextLogin()
	{
		string matches = Arena + "Anchor-Center/offset/BaseFrame/RightFrame/MatchBtns/";
		using (GameHarness game = LogIn())
		{
			game.RaiseHero(30);
			game.Click(Menu + "BtnShort05");
			game.Click(matches + "BtnArena");
			game.Click(Boxes + "ChampionTeamPanel/BtnCreate");
			game.Type(Boxes + "ChampionCreateTeam/Items/Input", "Wolves");
			game.Click(Boxes + "ChampionCreateTeam/Items/BtnConfirm");
			WaitFor(game, () => game.Shown(ArenaTeam + "BtnReady"), "no team page");

			game.Restart();
			game.LoginAsGuest();
			WaitFor(game, () => ArenaSysMgr.Instance().curChampions != null, "no login data");
			game.Click(Menu + "BtnShort05");
			game.Click(matches + "BtnArena");
			WaitFor(game, () => game.Shown(ArenaTeam + "BtnReady"), "no team page after the login");
			Assert.Equal("Wolves 2v2 Championship Team", game.Label(ArenaTeam + "Title"));
			Assert.False(game.Shown(Boxes + "ChampionTeamPanel"));
			NoErrors(game);
		}
	}

	// The arena's match: the PVP map with Bob on the red side; the side wins (as the game server's console says it):
	// the end screen marks the winners' rows (the arena's Win) and the player's result (1 won, 2 lost).
	static void ArenaMatchEnds(GameHarness game, int winner)
	{
		// Bob sits at place 5, so his object id is BattlePlayerID + 5.
		int bob = GameServer.Stand.BattlePlayerID + 5;
		WaitForMap(game, bob);
		Assert.Equal(MapType.PVP, Client.getEnterMapType());
		Assert.Equal(UIArenaUpdate.ClickType.Arena, UIArenaUpdate.mType);
		// The server must accept the end of the player's match with this side winning.
		Assert.True(game.Server.PvpWon(Client.getPlayerInfo().getUserID(), winner));
		string end = "RootOfAllUI/PVPendbattleUI/POSSystem/";
		WaitFor(game, () => game.Shown(end + "Team_2_1/PVPDataInfo(Clone)"), "no end screen");
		// WinScore shows only on the winning side's first row.
		Assert.Equal(winner == 1, game.Shown(end + "Team_1_1/PVPDataInfo(Clone)/Info/WinScore"));
		Assert.Equal(winner == 2, game.Shown(end + "Team_2_1/PVPDataInfo(Clone)/Info/WinScore"));
		// The player is on side 1, so the result equals the winner passed: 1 won, 2 lost.
		Assert.Equal(winner, Client.getResult());
	}

	[Fact]
	public void OnePlayerChampionshipIsQueuedCancelledAndQueuedForItsMatch()
	{
		using (GameHarness game = LogIn(1))
		{
			game.RaiseHero(30);
			game.Click(Menu + "BtnShort05");
			game.Click(Arena + "Anchor-Center/offset/BaseFrame/RightFrame/MatchBtns/BtnArena");
			WaitFor(game, () => game.Shown(Boxes + "PvpWT"), "not queued");
			Assert.Equal(UIArenaUpdate.ClickType.Arena, UIArenaUpdate.mType);

			game.Click(Boxes + "PvpWT/BtnClose");
			WaitFor(game, () => Sent(game, "cancelArenaQueue"), "not cancelled");
			game.Frames(2);
			Assert.False(game.Shown(Boxes + "PvpWT"));
			Assert.Equal(UIArenaUpdate.ClickType.Other, UIArenaUpdate.mType);
			// A 3 s wait that must time out: no PVP map is entered after the cancel.
			Assert.False(game.WaitFor(() => Client.getEnterMapType() == MapType.PVP, 3f));      // no match once cancelled

			// queued again: the match comes, and is lost
			game.Click(Arena + "Anchor-Center/offset/BaseFrame/RightFrame/MatchBtns/BtnArena");
			WaitFor(game, () => game.Shown(Boxes + "PvpWT"), "not queued again");
			ArenaMatchEnds(game, 2);
			NoErrors(game);
		}
	}

	[Fact]
	public void PvpRoomIsJoinedKickedFromEndedAndStarted()
	{
		using (GameHarness game = LogIn())
		using (TcpClient carol = OnlinePlayer(game, "Carol"))
		{
			Send(carol, 153);	// PVP_NewRoom: Carol creates a room
			WaitFor(game, () => Sent(game, "PVP_NewRoom"), "no room created");
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnPVP");
			Assert.Equal("Room Battle", game.Label(Pvp + "Button_Type_2/Name"));
			Assert.DoesNotContain(game.Find(Boxes + "PVPUI").GetComponentsInChildren<UILabel>(), l => l.text == "");	// the rank labels come with the rank queue
			game.Click(Pvp + "QuitButton");	// the box is gone once its end effect is over, and opens again
			Assert.True(game.WaitFor(() => !game.Shown(Boxes + "PVPUI")), "the box stays after Quit");
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnPVP");

			// the ranks
			game.Click(Pvp + "Button_Rank");
			WaitFor(game, () => RankDataMgr.Instance().playerArena != null, "no ranks");
			Assert.Equal("Alice", RankDataMgr.Instance().playerArena[0].name);
			// The player is third in the arena ranks.
			Assert.Equal(3, RankDataMgr.Instance().selfArenaRank);

			// the room list; the empty room is joined: the player leads it, then Bob comes in
			game.Click(Pvp + "Button_Type_2");
			string newRoom = Rooms + "RoomPos/RoomRPoint_2/RoomRecord(Clone)";
			WaitFor(game, () => game.Shown(newRoom), "no room list");
			Assert.Equal("Alice", game.Label(Rooms + "RoomPos/RoomRPoint_1/RoomRecord(Clone)/RoomName"));
			Assert.Equal("New room", game.Label(newRoom + "/RoomName"));
			Assert.Equal("Carol", game.Label(Rooms + "RoomPos/RoomRPoint_3/RoomRecord(Clone)/RoomName"));
			Assert.Equal("2", game.Label(Rooms + "RoomPos/RoomRPoint_3/RoomRecord(Clone)/RoomNumber"));	// Carol and Bob
			game.Click(newRoom);
			game.Click(Rooms + "Button_StartGame");
			// Bob showing at place 5 marks the join as complete.
			WaitFor(game, () => game.Label(Seat(5) + "OnHavePlayer/Name") == "Bob", "not in the room");
			Assert.Equal("Room No. 102", game.Label(Room + "RoomNumber/Label"));
			Assert.Equal(Net.disName + "'s room", game.Label(Room + "MainTitel/Label"));
			Assert.True(game.Shown(Seat(1) + "OnHavePlayer/IsLeader"));
			// The leader's own seat has no kick button.
			Assert.False(game.Shown(Seat(1) + "OnHavePlayer/Button_keick"));

			// kick Bob; alone the room can't start
			game.Click(Seat(5) + "OnHavePlayer/Button_keick");
			WaitFor(game, () => game.Shown(Seat(5) + "OnNull"), "no kick");
			game.Click(Room + "Button_StartGame");
			Assert.Equal("Both teams need players.", game.Label(Note));
			// The start is refused in the game itself, so no request goes out.
			Assert.False(Sent(game, "AskStartPVPRoomGame"));

			// end: back to the room list; join again, Bob is back, and the game starts
			game.Click(Room + "Button_EndGame");
			WaitFor(game, () => game.Shown(newRoom), "no room list after the end");
			Assert.True(Sent(game, "AskEndPVPRoom"));
			game.Click(newRoom);
			game.Click(Rooms + "Button_StartGame");
			WaitFor(game, () => game.Label(Seat(5) + "OnHavePlayer/Name") == "Bob", "not in the room again");
			game.Click(Room + "Button_StartGame");
			WaitFor(game, () => !game.Shown("RootOfAllUI/PanelPVPRoomInfo"), "not started");
			Assert.Equal(1, Client.getEnterMapID());
			Assert.Equal(MapType.PVP, Client.getEnterMapType());
			NoErrors(game);
		}
	}

	// the hero and what the server put on the map (a player, a monster) are there
	static void WaitForMap(GameHarness game, int objectID)
	{
		// The hero's object is named from BattlePlayerID, and the wait also needs the given object
		// to be loaded.
		WaitFor(game, () => Client.s_self != null && Client.s_self.name == "ID_" + GameServer.Stand.BattlePlayerID
			&& Client.FindObj(objectID) != null, "no battle map");
	}

	[Fact]
	public void MagicGateBattleLoadsItsMapAndEndsOnTheGateVictory()
	{
		using (GameHarness game = LogIn())
		{
			game.Click(Menu + "BtnShort09");
			game.Click(Gate + "MGPage1/Item2/Btn");
			WaitFor(game, () => game.Shown(Gate + "MGPage3/DescAndCreate/BtnCreate"), "no team list");
			Assert.True(game.WaitFor(() => UnityEngine.Time.realtimeSinceStartup > 1f));
			game.Click(Gate + "MGPage3/DescAndCreate/BtnCreate");
			game.Click(Gate + "MGPage2/Battles/MGBattle1/Btn");
			WaitFor(game, () => game.Shown(Team + "Members/SingleMember2"), "no team");
			int teamID = Client.getPlayerInfo().teamID;

			// the leader starts: the Goblin Gate's map (3) loads with its monster
			game.Click(Team + "LeaderItem/BtnStart");
			game.Click(Boxes + "MessageBox/BtnConfirm");
			WaitForMap(game, GameServer.Stand.BattleMonsterID);
			Assert.Equal("Map03", UnityEngine.Application.loadedLevelName);
			// Bob, of the team, is on the map with the player (place 2 of the team: BattlePlayerID + 2)
			int bob = GameServer.Stand.BattlePlayerID + 2;
			Assert.NotNull(Client.FindObj(bob));
			Assert.Equal("Player", Client.FindObj(bob).tag);
			// Entering the gate used one of the two keys: 2 − 1 = 1.
			Assert.Equal(1, PlayerItemManager.getPlayerItemCount(70));

			// the goblin falls to two skills; its loot is taken and the gate is won
			string skill = "RootOfAllUI/Panel/PanelOther/Anchor-Right/offset/SkillGrid/Skill1";
			game.Click(skill);
			// 75 frames pass between the two casts.
			game.Frames(75);
			game.Click(skill);
			game.Frames(200);                                                         // the victory opens 6 s after
			string victory = "RootOfAllUI/Panel/PanelOther/Anchor-Center/offset/MagicGateVictory/Members/";
			WaitFor(game, () => game.Shown(victory + "Member2"), "no gate victory");
			Assert.Equal(Net.disName, game.Label(victory + "Member1/Name"));
			Assert.Equal("100", game.Label(victory + "Member1/Damage"));
			// the gate map's prize (map.csv's bossBonus: an equipment box) reaches the storage, the gold picked up the top bar
			Assert.Equal(StorageItemCfg.Instance().getStorageItem(20).GetName(), game.Label(victory + "Member1/Item/Name"));
			Assert.Equal("x1", game.Label(victory + "Member1/Bkp"));
			Assert.NotNull(PlayerEquipManager.Instance().getPlayerEquipByItemID(20, true));
			// The gold picked up is added to the starting 1000.
			Assert.Equal(1000 + GameServer.Stand.BattleGold, Client.getPlayerInfo().money);
			Assert.Equal("Bob", game.Label(victory + "Member2/Name"));
			Assert.Equal(teamID, Client.getPlayerInfo().teamID);
			Assert.False(game.Shown(victory + "Member3"));                             // rows past the team's two hidden

			// its button closes it, and the team is over
			game.Click("RootOfAllUI/Panel/PanelOther/Anchor-Center/offset/MagicGateVictory/BtnClose");
			Assert.False(game.Shown("RootOfAllUI/Panel/PanelOther/Anchor-Center/offset/MagicGateVictory"));
			// Closing the victory ends the team, so teamID is back to 0.
			Assert.Equal(0, Client.getPlayerInfo().teamID);
			NoErrors(game);
		}
	}

	[Fact]
	public void PvpRoomBattleLoadsBothSidesAndEndsOnItsEndScreen()
	{
		using (GameHarness game = LogIn())
		using (TcpClient carol = OnlinePlayer(game, "Carol"))
		{
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnPVPRoom");
			game.Click(Boxes + "PvpJoinTypeSelect/BtnCreate");
			// the created room is led by its creator
			WaitFor(game, () => game.Label(Seat(5) + "OnHavePlayer/Name") == "Bob", "no room");
			Assert.Equal(Net.disName, game.Label(Seat(1) + "OnHavePlayer/Name"));
			Assert.True(game.Shown(Seat(1) + "OnHavePlayer/IsLeader"));
			// Carol joins it from the room list (AskJoinRoom(room): 1000 and the leader's number): the room shows her
			int room = 1000 + (int)(Client.getPlayerInfo().getUserID() % 100000);
			Send(carol, 128, w => w.Write(room));
			WaitFor(game, () => game.Label(Seat(2) + "OnHavePlayer/Name") == "Carol", "Carol not in the room");
			game.Click(Room + "Button_StartGame");
			Assert.True(Sent(game, "PVP_StartGame"));
			// the start loads the map for Carol too; she enters it (EnterMap) and sees the player there
			Assert.Equal(1, Received(carol, 150).ReadInt32());
			Send(carol, 38, w => { w.Write((short)0); w.Write(1); w.Write(1); w.Write(0); w.Write(0); });

			// the PVP map: the player on the blue side, Bob (place 5) on the red
			int bob = GameServer.Stand.BattlePlayerID + 5;
			WaitForMap(game, bob);
			Assert.Equal(MapType.PVP, Client.getEnterMapType());
			Assert.Equal(1, Client.PVPflag);
			Assert.Equal("ID_" + bob, Client.FindObj(bob).name);
			Assert.NotNull(Client.FindObj(GameServer.Stand.BattlePlayerID + 2));        // Carol, place 2
			// The first 88 is the loading screen's; the second holds the map's objects.
			Received(carol, 88);                                                       // the loading screen's
			BinaryReader carolsMap = Received(carol, 88);
			// After 28 skipped bytes come a short object count and each object's int id.
			carolsMap.ReadBytes(28);
			Assert.Equal(2, carolsMap.ReadInt16());                                   // the player and Bob
			Assert.Equal(GameServer.Stand.BattlePlayerID + 1, carolsMap.ReadInt32()); // the player, place 1

			// the hero walks up to Bob; the hammer's skill hits him by the hero's attack (24 at level 1), Carol's once
			// (cast at him: x 4), until the hero's skill kills him
			ActorDB bobDB = Client.FindObj(bob).GetComponent<ActorDB>();
			// The hero must stand within 0.5 of the tapped point before the skill is cast.
			game.TapAt(new UnityEngine.Vector3(2f, 0f, 0f));
			WaitFor(game, () => UnityEngine.Vector3.Distance(Client.s_self.transform.position, new UnityEngine.Vector3(2f, 0f, 0f)) < 0.5f, "not walked");
			string skill = "RootOfAllUI/Panel/PanelOther/Anchor-Right/offset/SkillGrid/Skill1";
			game.Click(skill);
			// One hit of 24: 100 − 24 = 76.
			WaitFor(game, () => bobDB.getHP() == 76, "Bob not hit");
			// Bob's bar (his hit points, over him) shows his level
			D3D2 bobsBar = Array.Find(game.Find("RootOfAllUI/Panel/PanelBack/Anchor-CenterIgnorScale/offset").GetComponentsInChildren<D3D2>(),
				bar => bar.obj == bobDB.gameObject && bar.name.StartsWith("HPHero"));
			Assert.Equal("30", bobsBar.transform.FindChild("Lv").GetComponent<UILabel>().text);
			Send(carol, 47, w => { w.Write(1); w.Write(1); w.Write(400); w.Write(0); w.Write(bob); w.Write(0); w.Write(0); });
			// Carol's hit is also 24: 76 − 24 = 52.
			WaitFor(game, () => bobDB.getHP() == 52, "Bob not hit by Carol");
			// The hero's next two hits take 52 to 28 and then to 4; the cast after the loop kills
			// from 4.
			for (int hp = 28; hp >= 4; hp -= 24)
			{
				game.Frames(75);
				game.Click(skill);
				// A copy for each pass, since a lambda over the for variable reads the loop's
				// single hp.
				int left = hp;
				WaitFor(game, () => bobDB.getHP() == left, "Bob not hit again");
			}
			game.Frames(75);
			game.Click(skill);
			WaitFor(game, () => !bobDB.IsAlive, "Bob not dead");

			// the blue side wins: the end screen lists both sides with the battle's kills and deaths
			string end = "RootOfAllUI/PVPendbattleUI/POSSystem/";
			WaitFor(game, () => game.Shown(end + "Team_2_1/PVPDataInfo(Clone)"), "no end screen");
			Assert.Equal(Net.disName, game.Label(end + "Team_1_1/PVPDataInfo(Clone)/Info/PlayerName"));
			Assert.Equal("1", game.Label(end + "Team_1_1/PVPDataInfo(Clone)/Info/KillNumber"));
			Assert.Equal("0", game.Label(end + "Team_1_1/PVPDataInfo(Clone)/Info/DeathNumber"));
			Assert.Equal("Bob", game.Label(end + "Team_2_1/PVPDataInfo(Clone)/Info/PlayerName"));
			Assert.Equal("0", game.Label(end + "Team_2_1/PVPDataInfo(Clone)/Info/KillNumber"));
			Assert.Equal("1", game.Label(end + "Team_2_1/PVPDataInfo(Clone)/Info/DeathNumber"));
			Assert.Equal("0", game.Label(end + "Team_1_1/PVPDataInfo(Clone)/Info/assistsNumber"));
			Assert.Equal("Carol", game.Label(end + "Team_1_2/PVPDataInfo(Clone)/Info/PlayerName"));
			Assert.Equal("1", game.Label(end + "Team_1_2/PVPDataInfo(Clone)/Info/assistsNumber"));      // she hit Bob too
			Received(carol, 173);                                                      // Carol's end screen too
			Assert.Equal(1, Client.getResult());
			// a win's exp (data/PVPMapInfo.txt: 400; level.csv's bars: 100 to level 2, 300 of its 400) and honour are the account's
			Assert.Equal("Exp +400  Honor +10", game.Label(Note));
			Assert.Equal(10, Client.getPlayerInfo().honor);
			Assert.Equal(2, PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID()).level);

			// home: back to town
			game.Click("RootOfAllUI/PVPendbattleUI/BtnHome");
			WaitFor(game, () => game.Shown(GameHarness.MainMenu), "not back in town");
			Assert.True(Sent(game, "clickEndBattle"));
			// kept at the next login
			game.Restart();
			game.LoginAsGuest();
			WaitFor(game, () => Client.getPlayerInfo().honor == 10, "honour not kept");
			Assert.Equal(2, PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID()).level);

			// job 4: the honour is spent in the shop's Honor Shop (data/item.csv's honour prices)
			game.Click(GameHarness.TopBar + "/BtnShop");
			string shop = "RootOfAllUI/PanelShop/PanelOther/Anchor-Center/offset/";
			game.Click(shop + "ShopDetail/ShopWelcome/ShopWelcomGrid/Btn8");
			string scroll = shop + "DoubleItem/ShopScrollDoublePanel/GridDouble/ShopScrollItem01/";
			Assert.Equal("[0076ff]Revive Scroll[-]", game.Label(scroll + "Name"));
			Assert.Equal("10", game.Label(scroll + "BuyBtns/BtnHonor/Label"));
			// An honour item sells for honour only, so it has no gem button.
			Assert.False(game.Shown(scroll + "BuyBtns/BtnGem"));
			Assert.Equal("30", game.Label(shop + "DoubleItem/ShopScrollDoublePanel/GridDouble/ShopScrollItem02/BuyBtns/BtnHonor/Label"));
			game.Click(scroll + "BuyBtns/BtnHonor");
			game.Click(Boxes + "BatchBuyBox/Items/BtnConfirm");
			// 10 honour less the scroll's 10 leaves 0.
			WaitFor(game, () => Client.getPlayerInfo().honor == 0, "honour not spent");
			Assert.Equal(1, PlayerItemManager.Instance().getPlayerItemByID(1310).count);
			NoErrors(game);
		}
	}

	// The room as the other player's game hears it (brocasRoomInfo): its places' player ids [0] and levels [5]
	// (the lists after the names: ids, heroes, faces, leaders, open places, levels)
	static int[][] RoomHeard(TcpClient other)
	{
		BinaryReader r = Received(other, 210);
		// The names come first: a short count, then each name as a short length and its bytes, all
		// skipped.
		for (int n = r.ReadInt16(); n > 0; n--) r.ReadBytes(r.ReadInt16());
		int[][] lists = new int[6][];
		for (int l = 0; l < 6; l++)
		{
			// Each list is a short count, then that many ints; place p is at index p − 1.
			lists[l] = new int[r.ReadInt16()];
			for (int i = 0; i < lists[l].Length; i++) lists[l][i] = r.ReadInt32();
		}
		return lists;
	}

	[Fact]
	public void TwoPlayersInARoomSeeEachOthersSeatChangesAndFightFromBothSides()
	{
		using (GameHarness game = LogIn())
		using (TcpClient carol = OnlinePlayer(game, "Carol"))
		{
			game.RaiseHero(6);
			Send(carol, 153);	// PVP_NewRoom: Carol leads her room, Bob at place 5
			WaitFor(game, () => Sent(game, "PVP_NewRoom"), "no room created");
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnPVP");
			game.Click(Pvp + "Button_Type_2");
			string carols = Rooms + "RoomPos/RoomRPoint_3/RoomRecord(Clone)";
			WaitFor(game, () => game.Shown(carols), "no room list");
			// a room number not listed is refused
			game.Type(Rooms + "Input", "99999");
			game.Click(Rooms + "Button_StartGame");
			WaitFor(game, () => game.Label(Note) == "[ff0000]The room is full.", "unknown room not refused");
			Assert.False(game.Shown("RootOfAllUI/PanelPVPRoomInfo"));

			// the player joins Carol's room at place 2 with the hero's own level: Carol hears it
			game.Type(Rooms + "Input", "");
			game.Click(carols);
			game.Click(Rooms + "Button_StartGame");
			WaitFor(game, () => game.Label(Seat(2) + "OnHavePlayer/Name") == Net.disName, "not in Carol's room");
			Assert.Equal("LV:6", game.Label(Seat(2) + "OnHavePlayer/Lv"));
			// Each seat shows its own hero's level: the player's 6 and Carol's 1.
			Assert.Equal("LV:1", game.Label(Seat(1) + "OnHavePlayer/Lv"));
			int self = (int)Client.getPlayerInfo().getUserID();
			int[][] heard = RoomHeard(carol);
			// Place 2 is index 1.
			Assert.Equal(self, heard[0][1]);
			Assert.Equal(6, heard[5][1]);

			// the player leaves (the room's end button): Carol hears the place empty; the player joins again
			game.Click(Room + "Button_EndGame");
			WaitFor(game, () => game.Shown(carols), "no room list after leaving");
			// An empty place reads 0.
			Assert.Equal(0, RoomHeard(carol)[0][1]);
			game.Click(carols);
			game.Click(Rooms + "Button_StartGame");
			WaitFor(game, () => game.Label(Seat(2) + "OnHavePlayer/Name") == Net.disName, "not in Carol's room again");
			Assert.Equal(self, RoomHeard(carol)[0][1]);

			// Carol kicks the player, who is told and back at the main menu; the player joins again
			Send(carol, 137, w => w.Write(2));
			WaitFor(game, () => game.Label(Note) == "Carol kicked you out.", "the player not told of the kick");
			WaitFor(game, () => game.Shown(GameHarness.MainMenu) && !game.Shown("RootOfAllUI/PanelPVPRoomInfo"), "still in the room");
			Assert.Equal(0, RoomHeard(carol)[0][1]);
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnPVP");
			game.Click(Pvp + "Button_Type_2");
			WaitFor(game, () => game.Shown(carols), "no room list again");
			game.Click(carols);
			game.Click(Rooms + "Button_StartGame");
			WaitFor(game, () => game.Label(Seat(2) + "OnHavePlayer/Name") == Net.disName, "not back in Carol's room");
			// The join's broadcast is read off so the next RoomHeard gets the kick's.
			RoomHeard(carol);

			// Carol kicks Bob: the player sees the place empty; the player moves to the red side's last place: Carol hears it
			Send(carol, 137, w => w.Write(5));
			WaitFor(game, () => game.Shown(Seat(5) + "OnNull"), "Bob not kicked");
			RoomHeard(carol);                                                          // her kick's answer
			game.Click(Seat(8) + "OnNull/Button_Join");
			WaitFor(game, () => game.Label(Seat(8) + "OnHavePlayer/Name") == Net.disName, "not moved");
			heard = RoomHeard(carol);
			Assert.Equal(0, heard[0][1]);
			// Place 8 is index 7.
			Assert.Equal(self, heard[0][7]);

			// Carol starts: the player enters the map on the red side at its place's start (x 4, y 6, as Carol sees
			// the player), Carol (place 1) is on the blue
			Send(carol, 156);
			Assert.Equal(1, Received(carol, 150).ReadInt32());
			Send(carol, 38, w => { w.Write((short)0); w.Write(1); w.Write(1); w.Write(0); w.Write(0); });
			WaitForMap(game, GameServer.Stand.BattlePlayerID + 1);
			Assert.Equal(2, Client.PVPflag);
			// The map's y of 6 is the scene's z, compared to two decimal places.
			Assert.Equal(6f, Client.s_self.transform.position.z, 2);

			// Carol's skill, cast where the player stands, hits by 24 until the player dies: the blue side wins
			ActorDB hero = Client.s_self.GetComponent<ActorDB>();
			for (int i = 1; i <= 5; i++)
			{
				// A copy for each pass, as a lambda over i would read the loop's single variable.
				int serial = i;
				// Five casts with serials 1 to 5, each aimed at the object at place 8, which is
				// the player.
				Send(carol, 47, w => { w.Write(1); w.Write(serial); w.Write(400); w.Write(600); w.Write(GameServer.Stand.BattlePlayerID + 8); w.Write(0); w.Write(0); });
			}
			WaitFor(game, () => !hero.IsAlive, "the player not killed");
			string end = "RootOfAllUI/PVPendbattleUI/POSSystem/";
			WaitFor(game, () => game.Shown(end + "Team_2_1/PVPDataInfo(Clone)"), "no end screen");
			Assert.Equal("Carol", game.Label(end + "Team_1_1/PVPDataInfo(Clone)/Info/PlayerName"));
			Assert.Equal("1", game.Label(end + "Team_1_1/PVPDataInfo(Clone)/Info/KillNumber"));
			Assert.Equal(Net.disName, game.Label(end + "Team_2_1/PVPDataInfo(Clone)/Info/PlayerName"));
			Assert.Equal("1", game.Label(end + "Team_2_1/PVPDataInfo(Clone)/Info/DeathNumber"));
			// The player was on the red side, which lost, so the result is 2.
			Assert.Equal(2, Client.getResult());
			NoErrors(game);
		}
	}
}
