/*
 * Friends, mail, chat and guild tests drive the client through GameHarness by UI paths, while the
 * other players live on the harness's game server: Other and Archer write their accounts straight
 * into the server's records, and OnlinePlayer sockets with Send act as a second game sending
 * requests. Each test checks both sides: the client's labels and managers, and the server's
 * social, guild and gold records. Asked counts the requests the server logged, so a test can prove
 * a tap sent nothing. Me reads the logged-in player's id, so helpers that use it only make sense
 * after LoginAsGuest.
 */
using System.IO;
using System.Net.Sockets;
using System.Text;
using GameServer;
using Xunit;

// Jobs 10-13: friends, messages, chat and guild, played from the main menu as a player does.
public class SocialTests
{
	/// <summary>
	/// Root of the centre message boxes (note, message box, info box, friend and guild operation
	/// boxes); Note is the label where short notes appear after an action.
	/// </summary>
	const string Center = "RootOfAllUI/MsgPanel/Anchor-Center/offset";
	const string Note = Center + "/TemporaryInfoBox/Label";
	const string Friend = "RootOfAllUI/PanelFriend";
	/// <summary>
	/// The tests use Page1 for the friend list (GridDouble), Page2 for giving gifts (GridSingle
	/// with BtnGift1) and Page3 for the invite box that takes a name or an id.
	/// </summary>
	const string FriendTabs = Friend + "/PanelOther/Anchor-Center/offset/FriendFrameItem/FriendButton";
	const string FriendPage = Friend + "/PanelOther/Anchor-Center/offset/FriendDifferentPage";
	const string NoFriendTips = Friend + "/PanelOther/Anchor-Center/offset/NoFriendTips";
	const string NoGiftTips = Friend + "/PanelFrame/Anchor-Center/offset/NoGiftTips";
	const string Mail = "RootOfAllUI/PanelMessage";
	/// <summary>
	/// Page2 switches to system messages; friend mails and system mails both appear as rows
	/// (Friend1, SystemMsg1, ...) in the same GridSingle.
	/// </summary>
	const string MailTabs = Mail + "/PanelOther/Anchor-Center/offset/MsgFrameItem/MsgButton";
	const string MailList = Mail + "/PanelOther/Anchor-Center/offset/MsgDifferentPage/DragItem/GridSingle";
	const string NoMailTips = Mail + "/PanelFrame/Anchor-Center/offset/NoMessageTips";
	const string Chat = "RootOfAllUI/MsgPanel/Anchor-Left/offset/ChatDialog";
	const string Guild = "RootOfAllUI/PanelGuild";
	/// <summary>
	/// The six guild tabs change labels with membership: without a guild Page3-5 read Guilds,
	/// Create and Search; after creating one Page1, Page2 and Page6 read My Guild, Manage and
	/// Applicants.
	/// </summary>
	const string GuildTabs = Guild + "/PanelFrame/Anchor-Center/offset/GuildPage1";
	const string GuildPages = Guild + "/PanelFrame/Anchor-Center/offset/DiffPages1";

	// Another player of the server, by name.
	static Account Other(GameHarness game, string name)
	{
		// The login name is the lower-cased name, so FindAccount("bob") finds it, while DisName
		// keeps "Bob" as the chat, lists and mails show it.
		Account a = game.Server.NewAccount(name.ToLowerInvariant(), "");
		a.DisName = name;
		return a;
	}

	// Another player who picked his second hero, the Archer, at level 6 in her second skin (her furthest map 1-2, the
	// server's map progress).
	static Account Archer(GameHarness game, string name)
	{
		Account a = Other(game, name);
		// AddHero(2) gives the account the Archer and Hero = 2 makes her the picked hero.
		a.AddHero(2);
		a.Hero = 2;
		// Her level and skin sit in a TavernShopAccount keyed by the user id; this assignment
		// replaces any record that id already had, so level 6 and skin 2 are what the tests read
		// back as "6" and "hskin2_2".
		Stand.TavernShopAccount kept = new Stand.TavernShopAccount();
		kept.HeroLevels[2] = 6;
		kept.CurSkins[2] = 2;
		game.Server.TavernShopAccounts[a.UserID] = kept;
		return a;
	}

	static long Me()
	{
		return Message.Client.getPlayerInfo().getUserID();
	}

	// The other player agrees to the player's friend request in their mail.
	static void Agrees(GameHarness game, Account other)
	{
		// The client sends the request asynchronously, so this waits until the other's mailbox
		// holds a friend request from Me before agreeing.
		Assert.True(game.WaitFor(() => game.Server.SocialOf(other.UserID).Mails.Exists(m => m.Type == Stand.MailFriendRequest && m.From == Me())));
		// Find takes the first friend request in the other's mailbox whoever sent it; with a fresh
		// account it is the one just waited for.
		game.Server.AgreeFriend(other, game.Server.SocialOf(other.UserID).Mails.Find(m => m.Type == Stand.MailFriendRequest).Id);
	}

	// How many times the client sent that request to the game server.
	static int Asked(GameHarness game, string request)
	{
		// Seen is locked while searched; a request name matches entries written as "game:" plus
		// it, so Asked(game, "AddFriend") counts "game:AddFriend".
		lock (game.Server.Seen) return game.Server.Seen.FindAll(x => x == "game:" + request).Count;
	}

	// A request from another player's game (TeamsTests.OnlinePlayer): its id, then Int32 and string fields.
	static void Send(TcpClient player, short id, params object[] fields)
	{
		// The body is built in memory first so its byte length is known for the Int32 prefix
		// written ahead of it.
		MemoryStream request = new MemoryStream();
		BinaryWriter w = new BinaryWriter(request);
		// Every body starts with this fixed short, then the request id as a short, then the fields
		// in order.
		w.Write((short)1980);
		w.Write(id);
		foreach (object field in fields)
		{
			if (field is string text)
			{
				// Strings go as a short UTF-8 byte count, then the bytes: "hi" is count 2 then two
				// bytes, while a character outside ASCII adds more than one to the count.
				w.Write((short)Encoding.UTF8.GetByteCount(text));
				w.Write(Encoding.UTF8.GetBytes(text));
			}
			else if (field is byte b) w.Write(b);
			else if (field is short n) w.Write(n);
			else w.Write((int)field);
		}
		// The writer over the socket's stream is left undisposed, which keeps the socket's stream
		// open for later requests and reads.
		BinaryWriter net = new BinaryWriter(player.GetStream());
		// The frame is the body length as a little-endian Int32, then the body bytes.
		net.Write((int)request.Length);
		net.Write(request.ToArray());
	}

	// Bob, on line, says a line in the world chat; the player's open chat shows it last.
	static string BobSays(GameHarness game, TcpClient bob, string text)
	{
		Send(bob, 163, (byte)0, text);	// Chat(channel 0: world, text)
		// The returned path is the chat line's object, which callers tap to open its ChatClick box
		// with Info and Block.
		string line = Chat + "/DialogBox/Content/DragPos/DragPanel/Pos/MsgObj";
		// On a timeout the failure message lists the client's logged errors.
		Assert.True(game.WaitFor(() => game.Label(line + "/Label") == "Bob: " + text), string.Join("\n", game.Errors));
		return line;
	}

	static void NoErrors(GameHarness game)
	{
		// Joining the errors into the message shows every logged client error when the test fails.
		Assert.True(game.Errors.Count == 0, string.Join("\n", game.Errors));
	}

	/// <summary>
	/// Bob, an Archer account, is found by name, agrees, then lists with level 6 and map 1-2; a
	/// gift reaches his mail, his info is viewed and he is deleted, each checked on the server too.
	/// </summary>
	[Fact]
	public void AFriendAddedByNameShowsInTheListGetsAGiftAndIsDeleted()
	{
		using (GameHarness game = new GameHarness())
		{
			Account bob = Archer(game, "Bob");
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-TopRight/offset/BtnFriend");
			// The empty-list tip shows at the start: the guest has no friends yet.
			Assert.True(game.WaitFor(() => game.Shown(NoFriendTips)), string.Join("\n", game.Errors));

			game.Click(FriendTabs + "/Page3");
			Assert.False(game.Shown(FriendPage + "/FriendInvite/InvalidDesc"));
			game.Type(FriendPage + "/FriendInvite/Input", "Bob");
			game.Click(FriendPage + "/FriendInvite/BtnAdd");
			Assert.True(game.WaitFor(() => game.Label(Note) == "Friend request sent."));
			// Sending the request alone makes no friend; only Agrees below does.
			Assert.False(Config.FriendManager.Instance().IsFriend(bob.UserID));
			Agrees(game, bob);
			Assert.True(game.WaitFor(() => Config.FriendManager.Instance().IsFriend(bob.UserID)));
			// Friendship is recorded both ways: Bob's server record lists the player as well.
			Assert.Contains(Me(), game.Server.SocialOf(bob.UserID).Friends);
			game.Click(FriendTabs + "/Page1");
			Assert.Equal("Bob", game.Label(FriendPage + "/DragItem/GridDouble/Friend01/Name"));
			Assert.Equal("6", game.Label(FriendPage + "/DragItem/GridDouble/Friend01/LevelValue"));
			Assert.Equal("1-2", game.Label(FriendPage + "/DragItem/GridDouble/Friend01/DungeonValue"));

			game.Click(FriendTabs + "/Page2");
			game.Click(FriendPage + "/DragItem/GridSingle/Friend01/BtnGift1");
			// The gift page shows its no-gift tip once the only friend's gift is given, while the
			// mail itself reaches the server later.
			Assert.True(game.Shown(NoGiftTips));
			Assert.True(game.WaitFor(() => game.Server.SocialOf(bob.UserID).Mails.Exists(m => m.Type == Stand.MailGift && m.From == Me())));

			game.Click(FriendTabs + "/Page1");
			game.Click(FriendPage + "/DragItem/GridDouble/Friend01/BaseFrame");
			game.Click(Center + "/FriendOpBox/BtnGrid/Btn1View");
			Assert.True(game.WaitFor(() => game.Label(Center + "/AccountPlayerInfo/StateItem/Name") == "Bob"));
			Assert.Equal("Strength:", game.Label(Center + "/AccountPlayerInfo/StateItem/PlayerFsDesc"));
			Assert.Equal("63", game.Label(Center + "/AccountPlayerInfo/StateItem/PlayerFs"));   // PlayerFs.csv: a level 6 hero 60, its armor 3
			Assert.Equal("Bow1", game.Find(Center + "/AccountPlayerInfo/EquipItem/EquipGrid/Equip2/Icon").GetComponent<UISprite>().spriteName);
			Assert.Equal("Close", game.Label(Center + "/AccountPlayerInfo/BtnClose/Label"));
			game.Click(Center + "/AccountPlayerInfo/BtnClose");
			game.Frames(1);
			Assert.False(game.Shown(Center + "/AccountPlayerInfo"));
			game.Click(FriendPage + "/DragItem/GridDouble/Friend01/BaseFrame");
			game.Click(Center + "/FriendOpBox/BtnGrid/Btn3Delete");
			game.Click(Center + "/MessageBox/BtnConfirm");
			// The list's empty tip shows at once after confirming; the server's record is only
			// waited for on the next line.
			Assert.True(game.Shown(NoFriendTips));
			Assert.True(game.WaitFor(() => !game.Server.SocialOf(bob.UserID).Friends.Contains(Me())));
			NoErrors(game);
		}
	}

	/// <summary>
	/// The mail list shows Bob's friend request and gift with his hero's level, map and skin; the
	/// gift is received, the request agreed, then system mail is read and its first note ignored.
	/// </summary>
	[Fact]
	public void AGiftInMailIsReceivedAFriendRequestAgreedAndASystemNoteReadAndDeleted()
	{
		using (GameHarness game = new GameHarness())
		{
			Account bob = Archer(game, "Bob");
			game.LoginAsGuest();
			// the mail badge counts the welcome note and gift from the login, then each mail as it arrives
			string badge = GameHarness.MainMenu + "/PanelFrame/Anchor-Left/offset/BtnMsg/NumCount";
			Assert.Equal("2", game.Label(badge));
			game.Server.AddFriend(bob, game.Server.FindAccount(Me()));
			game.Server.SendMail(Me(), bob, Stand.MailGift, "Gift-Bob-0-1", "A gift from Bob");
			// Badge 2 becomes 4: the friend request from AddFriend and the gift mail.
			Assert.True(game.WaitFor(() => game.Label(badge) == "4"));
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Left/offset/BtnMsg");
			// Friend1 is Bob's request (BtnYES) and Friend2 his gift (BtnReceive); waiting for
			// Friend2 means both have arrived.
			Assert.True(game.WaitFor(() => game.Shown(MailList + "/Friend2")), string.Join("\n", game.Errors));
			Assert.Equal("Bob", game.Label(MailList + "/Friend1/Name"));
			Assert.Equal("6", game.Label(MailList + "/Friend1/LevelValue"));
			Assert.Equal("1-2", game.Label(MailList + "/Friend1/DungeonValue"));
			Assert.Equal("hskin2_2", game.Find(MailList + "/Friend1/HeadIcon").GetComponent<UISprite>().spriteName);

			game.Click(MailList + "/Friend2/BtnReceive");
			Assert.True(game.WaitFor(() => !game.Shown(MailList + "/Friend2")));
			game.Click(MailList + "/Friend1/BtnYES");
			Assert.True(game.WaitFor(() => Config.FriendManager.Instance().IsFriend(bob.UserID)));
			// With the gift received and the request agreed, the friend mail list is empty.
			Assert.True(game.Shown(NoMailTips));

			game.Click(MailTabs + "/Page2");
			Assert.Equal("Welcome", game.Label(MailList + "/SystemMsg1/LabelTitle"));
			game.Click(MailList + "/SystemMsg1/BtnCheck");
			Assert.True(game.WaitFor(() => game.Shown(Center + "/InfoBox")));
			Assert.StartsWith("Welcome to the game!", game.Label(Center + "/InfoBox/Content"));
			// Ignoring the first note deletes it, so the welcome gift moves up into SystemMsg1 and
			// the server keeps one mail.
			game.Click(MailList + "/SystemMsg1/BtnIgnore");
			Assert.Equal("Welcome gift", game.Label(MailList + "/SystemMsg1/LabelTitle"));
			Assert.True(game.WaitFor(() => game.Server.SocialOf(Me()).Mails.Count == 1));
			NoErrors(game);
		}
	}

	[Fact]
	public void AChatLineSentShowsInTheChat()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(Chat + "/BtnChat");
			game.Type(Chat + "/Input", "hello all");
			// Submit is called on the input directly, as pressing Enter in the box would.
			game.Find(Chat + "/Input").GetComponent<UIInput>().Submit();
			string line = Chat + "/DialogBox/Content/DragPos/DragPanel/Pos/MsgObj/Label";
			Assert.True(game.WaitFor(() => game.Label(line) != null), string.Join("\n", game.Errors));
			Assert.Equal(Message.Net.disName + ": hello all", game.Label(line));
			// The input is cleared once the line is sent.
			Assert.Equal("", game.Find(Chat + "/Input").GetComponent<UIInput>().text);
			NoErrors(game);
		}
	}

	[Fact]
	public void AGuildIsFoundAppliedToCreatedAndItsMembersManaged()
	{
		using (GameHarness game = new GameHarness())
		{
			Account bob = Other(game, "Bob");
			// Knights is made on the server before login, so the guild list shows it with Bob as
			// chairman.
			Stand.Guild knights = game.Server.CreateGuild(bob, "Knights");
			Account ann = Archer(game, "Ann");
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort08");
			string found = GuildPages + "/PageItem3/Item1/DragItem/DragPanel/Grid/Guild01";
			Assert.True(game.WaitFor(() => game.Shown(found)), string.Join("\n", game.Errors));
			Assert.Equal("Knights", game.Label(found + "/Name"));
			Assert.Equal("Guilds", game.Label(GuildTabs + "/Page3/Label"));
			Assert.Equal("Create", game.Label(GuildTabs + "/Page4/Label"));
			Assert.Equal("Search", game.Label(GuildTabs + "/Page5/Label"));
			Assert.Equal("Bob", game.Label(found + "/ChairmanName"));
			game.Click(found + "/ApplyState/BtnApply");
			Assert.True(game.WaitFor(() => game.Shown(found + "/ApplyState/Applied")));
			// Applying puts the player's id in Knights' applicant list on the server.
			Assert.Contains(Me(), knights.Applicants);

			game.Click(GuildTabs + "/Page4");
			Assert.Equal("Costs 1000 gold.", game.Label(GuildPages + "/PageItem4/GoldAlert"));
			game.Type(GuildPages + "/PageItem4/NameInput", "Wolves");
			game.Click(GuildPages + "/PageItem4/BtnCreate");
			string members = GuildPages + "/PageItem1/MemberPanel/DragPanel/MemberGrid";
			Assert.True(game.WaitFor(() => game.Shown(members + "/Member01")));
			// Creating costs 1000 gold and the guest starts with 1000, so 1000 - 1000 leaves 0.
			Assert.Equal(0, Message.Client.getPlayerInfo().money);
			Assert.Equal("Wolves", game.Label(GuildPages + "/PageItem1/Name"));
			Assert.Equal("Leader", game.Label(members + "/Member01/Job"));
			Assert.Equal("My Guild", game.Label(GuildTabs + "/Page1/Label"));
			Assert.Equal("Manage", game.Label(GuildTabs + "/Page2/Label"));
			Assert.Equal("Applicants", game.Label(GuildTabs + "/Page6/Label"));

			// Ann applies on the server to the player's new guild; the client learns it through
			// its own guild's applyMembers.
			game.Server.ApplyGuild(ann, game.Server.GuildOf(Me()).Id);
			Assert.True(game.WaitFor(() => Config.GuildMgr.s_selfGuild.applyMembers.Length == 1));
			game.Click(GuildTabs + "/Page6");
			string apply = GuildPages + "/PageItem6/Item1/DragItem/DragPanel/Grid/Apply01";
			Assert.Equal("Ann", game.Label(apply + "/Name"));
			// An applicant's level is the sum of her heroes' levels, so Archer's level 6 hero adds
			// to the first.
			Assert.Equal("7", game.Label(apply + "/SumLvl"));   // her two heroes: levels 1 and 6
			game.Click(apply + "/BtnAgree");
			Assert.True(game.WaitFor(() => Config.GuildMgr.s_selfGuild.members.Length == 2));
			game.Click(GuildTabs + "/Page1");
			Assert.Equal("Ann", game.Label(members + "/Member02/Name"));

			game.Click(members + "/Member02/Backgroud");
			// Btn2 in the member operations box raises Ann to job 2, which the member list shows
			// as Vice Leader.
			game.Click(Center + "/GuildMemberOper/Items/Btn2");
			Assert.True(game.WaitFor(() => Config.GuildMgr.Instance().GetSelfGuildJob(ann.UserID) == 2));
			game.Click(GuildTabs + "/Page2");
			// Two members of a 20-member guild.
			Assert.Equal("Member:2/20", game.Label(GuildPages + "/PageItem2/MemberCount"));
			game.Click(GuildTabs + "/Page1");
			Assert.Equal("Vice Leader", game.Label(members + "/Member02/Job"));
			NoErrors(game);
		}
	}

	[Fact]
	public void AddingByIDSomeoneAlreadyAFriendIsAnsweredWithoutARequest()
	{
		using (GameHarness game = new GameHarness())
		{
			Account bob = Other(game, "Bob");
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-TopRight/offset/BtnFriend");
			Assert.True(game.WaitFor(() => game.Shown(NoFriendTips)));
			game.Click(FriendTabs + "/Page3");
			game.Type(FriendPage + "/FriendInvite/Input", bob.UserID.ToString());
			game.Click(FriendPage + "/FriendInvite/BtnAdd");
			Agrees(game, bob);
			Assert.True(game.WaitFor(() => Config.FriendManager.Instance().IsFriend(bob.UserID)));

			// Counting AddFriend requests after the first add lets the end prove the second add
			// sent none.
			int asked = Asked(game, "AddFriend");
			game.Click(FriendTabs + "/Page3");
			game.Type(FriendPage + "/FriendInvite/Input", bob.UserID.ToString());
			game.Click(FriendPage + "/FriendInvite/BtnAdd");
			// The client answers from its own friend list with a note and clears the input instead
			// of asking the server.
			Assert.Equal("Already your friend.", game.Label(Note));
			Assert.Equal("", game.Find(FriendPage + "/FriendInvite/Input").GetComponent<UIInput>().text);
			Assert.Equal(asked, Asked(game, "AddFriend"));
		}
	}

	[Fact]
	public void AGuildWithAnEmptyNameIsNotAskedFor()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort08");
			Assert.True(game.WaitFor(() => game.Shown(GuildPages + "/PageItem3")));
			game.Click(GuildTabs + "/Page4");
			game.Click(GuildPages + "/PageItem4/BtnCreate");
			Assert.Equal("Names can't be empty or too long.", game.Label(Note));
			game.Frames(5);
			// An empty name is refused on the client: no createGuild request reaches the server
			// and guildID stays 0.
			Assert.Equal(0, Asked(game, "createGuild"));
			Assert.Equal(0, Message.Client.getPlayerInfo().guildID);
			NoErrors(game);
		}
	}

	// With 900 gold (a potion bought for 100) a guild (1000 gold) is refused with the note: no guild, the gold kept.
	[Fact]
	public void AGuildIsNotCreatedWithTooLittleGold()
	{
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.BuyInShop("Btn4", "ShopScrollItem01", "BtnGold", 1);
			game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort08");
			Assert.True(game.WaitFor(() => game.Shown(GuildPages + "/PageItem3")));
			game.Click(GuildTabs + "/Page4");
			game.Type(GuildPages + "/PageItem4/NameInput", "Wolves");
			game.Click(GuildPages + "/PageItem4/BtnCreate");
			Assert.True(game.WaitFor(() => game.Label(Note) == "Not enough gold."));
			Assert.Equal(900, Message.Client.getPlayerInfo().money);
			// The server's gold also stays 900, so the refusal charged nothing on either side.
			Assert.Equal(900, game.Server.TavernShopAccounts[Me()].Gold);
			Assert.Null(game.Server.GuildOf(Me()));
			Assert.True(game.Shown(GuildPages + "/PageItem4/BtnCreate"));
			NoErrors(game);
		}
	}

	[Fact]
	public void AFriendRequestInTheChatIsTappedAndAgreed()
	{
		using (GameHarness game = new GameHarness())
		{
			Account bob = Other(game, "Bob");
			game.LoginAsGuest();
			// Bob asks the player on the server; the request arrives as a chat line and as a
			// friend request mail.
			game.Server.AddFriend(bob, game.Server.FindAccount(Me()));
			game.Click(Chat + "/BtnChat");
			string line = Chat + "/DialogBox/Content/DragPos/DragPanel/Pos/MsgObj";
			Assert.True(game.WaitFor(() => game.Label(line + "/Label") == "Bob wants to be your friend."), string.Join("\n", game.Errors));
			game.Click(line);
			game.Click(Center + "/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => Config.FriendManager.Instance().IsFriend(bob.UserID)));
			Assert.Contains(Me(), game.Server.SocialOf(bob.UserID).Friends);
			// Agreeing from the chat line also removes the friend request mail from the player's
			// mailbox.
			Assert.DoesNotContain(game.Server.SocialOf(Me()).Mails, m => m.Type == Stand.MailFriendRequest);
			NoErrors(game);
		}
	}

	[Fact]
	public void AFriendsGiftAndTheWelcomeRewardInMailGiveWhatTheyHold()
	{
		using (GameHarness game = new GameHarness())
		{
			Account bob = Other(game, "Bob");
			game.LoginAsGuest();
			// SendMail returns the mail record, and its item and count are set on it before the
			// client opens the mail list.
			Stand.Mail gift = game.Server.SendMail(Me(), bob, Stand.MailGift, "Gift-A gift from a friend-0-1", "A gift from Bob");
			gift.Item = Stand.FriendGift1;
			gift.Count = 1;
			game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Left/offset/BtnMsg");
			Assert.True(game.WaitFor(() => game.Shown(MailList + "/Friend1")), string.Join("\n", game.Errors));
			Assert.Equal("Gift1", Config.StorageItemCfg.Instance().getStorageItem(Stand.FriendGift1).icon);
			game.Click(MailList + "/Friend1/BtnReceive");
			Assert.True(game.WaitFor(() => Config.PlayerItemManager.getPlayerItemCount(Stand.FriendGift1) == 1));

			game.Click(MailTabs + "/Page2");
			Assert.Equal("Welcome gift", game.Label(MailList + "/SystemMsg2/LabelTitle"));
			int gold = Message.Client.getPlayerInfo().money;
			game.Click(MailList + "/SystemMsg2/BtnReceive");
			// Receiving the welcome gift adds exactly WelcomeGold to the gold read just before.
			Assert.True(game.WaitFor(() => Message.Client.getPlayerInfo().money == gold + Stand.WelcomeGold));
			Assert.False(game.Shown(MailList + "/SystemMsg2"));
			NoErrors(game);
		}
	}

	[Fact]
	public void AFriendsMapInvitationInTheChatIsTappedAndTheMapSharedWithTheFriend()
	{
		using (GameHarness game = new GameHarness())
		using (System.Net.Sockets.TcpClient bobGame = TeamsTests.OnlinePlayer(game, "Bob"))
		{
			Account bob = game.Server.FindAccount("bob");
			game.LoginAsGuest();
			// The friendship is written into both players' server records directly, with no
			// request or mail.
			game.Server.SocialOf(bob.UserID).Friends.Add(Me());
			game.Server.SocialOf(Me()).Friends.Add(bob.UserID);
			// Bob enters level 1-2 asking friends: EnterMap(name, map, hero, friendOnly, requestFriend)
			TeamsTests.Send(bobGame, 38, w => { w.Write((short)0); w.Write(2); w.Write(2); w.Write(0); w.Write(1); });
			game.Click(Chat + "/BtnChat");
			string line = Chat + "/DialogBox/Content/DragPos/DragPanel/Pos/MsgObj";
			Assert.True(game.WaitFor(() => game.Label(line + "/Label") == "Bob asks you to join in Old Mill."), string.Join("\n", game.Errors));
			game.Click(line);
			game.Click(Center + "/MessageBox/BtnConfirm");
			// Entering the map loads a scene, so the wait for the map's monster is given 10
			// seconds.
			Assert.True(game.WaitFor(() => Message.Client.FindObj(Stand.BattleMonsterID) != null, 10f), string.Join("\n", game.Errors));
			Assert.Equal("Map02", UnityEngine.Application.loadedLevelName);
			Assert.Equal(2, Message.Client.getEnterMapID());
			// Two map entries are logged: Bob's and the player's.
			Assert.Equal(2, Asked(game, "EnterBattleMap"));
			Assert.False(game.Shown("RootOfAllUI/PanelLoading"));

			// one battle: the player sees Bob's hero (the map's first place: BattlePlayerID + 1), Bob sees the player's
			// (the second: BattlePlayerID + 2) appear
			int bobHero = Stand.BattlePlayerID + 1, myHero = Stand.BattlePlayerID + 2;
			UnityEngine.GameObject bobObj = Message.Client.FindObj(bobHero);
			Assert.Equal("Player", bobObj.tag);
			TeamsTests.Received(bobGame, 97);	// the ogre (map 2's monster) on Bob's entering
			System.IO.BinaryReader appear = TeamsTests.Received(bobGame, 97);
			// A short-counted field and four further bytes come before the appearing object's id.
			appear.ReadBytes(appear.ReadInt16() + 4);
			Assert.Equal(myHero, appear.ReadInt16());

			// Bob walks (PlayerMove(time, x[], y[])) and hits the ogre with his hammer (useSkill): the player sees both
			TeamsTests.Send(bobGame, 39, w => { w.Write(0); w.Write((short)1); w.Write(100); w.Write((short)1); w.Write(0); });
			// Bob's move to x 100 puts his hero at x 1 in the player's scene, checked within 0.2.
			Assert.True(game.WaitFor(() => UnityEngine.Vector3.Distance(bobObj.transform.position, new UnityEngine.Vector3(1f, 0f, 0f)) < 0.2f));
			TeamsTests.Send(bobGame, 47, w => { w.Write(11); w.Write(1); w.Write(200); w.Write(0); w.Write(Stand.BattleMonsterID); w.Write(0); w.Write(0); });
			ActorDB ogre = Message.Client.FindObj(Stand.BattleMonsterID).GetComponent<ActorDB>();
			Assert.True(game.WaitFor(() => ogre.getHP() == 40));

			// the player walks and hits: Bob sees the player's hero move (ObjectMove) and cast (OnObjectUseSkill)
			game.TapAt(new UnityEngine.Vector3(-2f, 0f, -1f));
			Assert.True(game.WaitFor(() => Asked(game, "PlayerMove") == 2));	// Bob's and the player's
			Assert.Equal(myHero, TeamsTests.Received(bobGame, 96).ReadInt16());
			game.Click("RootOfAllUI/Panel/PanelOther/Anchor-Right/offset/SkillGrid/Skill1");
			Assert.True(game.WaitFor(() => Asked(game, "useSkill") == 2));
			Assert.Equal(myHero, TeamsTests.Received(bobGame, 117).ReadInt16());
			// The player's skill finishes the ogre that Bob's hit left at 40 health.
			Assert.True(game.WaitFor(() => !ogre.IsAlive));
			NoErrors(game);
		}
	}

	// Job 12: a chat line's Info shows the speaker's own hero, the one he picked: Bob, who owns the Archer too, picked her,
	// raised her to level 6, changed her skin and put his holed Battle Axe, an attack rune in its first hole, in her bow's
	// place; her furthest map is 1-2.
	[Fact]
	public void AnotherPlayersInfoFromTheChatIsTheirOwn()
	{
		using (GameHarness game = new GameHarness())
		using (TcpClient bob = TeamsTests.OnlinePlayer(game, "Bob"))
		{
			game.Server.FindAccount("bob").AddHero(2);
			game.LoginAsGuest();
			Send(bob, 58, 2);	// selectedHeroChanged(the Archer)
			Send(bob, 23, 2, 5);	// askHeroAddLevel(hero 2, 5 levels)
			Send(bob, 57, 2, 2);	// heroChangeSkin(hero 2, skin 2)
			Send(bob, 167);	// RequestExtraData
			Send(bob, 105, 901, (short)1, 2001);	// equipMosaic(the holed Battle Axe, the attack rune)
			Send(bob, 59, 2, 901, 2);	// heroEquipWeapon(hero 2, the holed Battle Axe, position 2)
			game.Click(Chat + "/BtnChat");
			game.Click(BobSays(game, bob, "hi"));
			game.Click(Center + "/ChatClick/BtnInfo");
			string info = Center + "/AccountPlayerInfo";
			Assert.True(game.WaitFor(() => game.Shown(info)), string.Join("\n", game.Errors));
			Assert.Equal("6", game.Label(info + "/HeroItem/HeroLvl"));
			Assert.Equal("hskin2_2", game.Find(info + "/HeroItem/HeroIcon").GetComponent<UISprite>().spriteName);
			Assert.Equal("1-2", game.Label(info + "/HeroItem/Dungeon"));
			Assert.Equal("Axe1", game.Find(info + "/EquipItem/EquipGrid/Equip2/Icon").GetComponent<UISprite>().spriteName);
			string holes = info + "/EquipItem/SelectedEquipItem/NotRetainInfo/HoleAndRuneGrid";
			Assert.True(game.Shown(holes + "/Hole1/RuneItem"));
			Assert.True(game.Shown(holes + "/Hole3/EmptyHole"));
			// The axe's info shows three holes: the rune in the first, the third empty, no fourth.
			Assert.False(game.Shown(holes + "/Hole4"));
			NoErrors(game);
		}
	}

	// Job 10: after the player blocks Bob from his chat line, Bob's lines no longer arrive.
	[Fact]
	public void ABlockedPlayersChatLinesDontArrive()
	{
		using (GameHarness game = new GameHarness())
		using (TcpClient bob = TeamsTests.OnlinePlayer(game, "Bob"))
		{
			game.LoginAsGuest();
			game.Click(Chat + "/BtnChat");
			game.Click(BobSays(game, bob, "hi"));
			game.Click(Center + "/ChatClick/BtnBlock");
			Account b = game.Server.FindAccount("bob");
			Assert.True(game.WaitFor(() => game.Server.SocialOf(Me()).Blocks.Contains(b.UserID)));
			Send(bob, 163, (byte)0, "still here");
			// Waiting for the server to log the second Chat request shows Bob's line was sent, so
			// its absence below means it was dropped, not late.
			Assert.True(game.WaitFor(() => Asked(game, "Chat") == 2));
			// Thirty frames give any forwarded line time to appear before the list is checked.
			game.Frames(30);
			Assert.Equal("Bob: hi", game.Label(Chat + "/DialogBox/Content/DragPos/DragPanel/Pos/MsgObj/Label"));
			Assert.False(game.Shown(Chat + "/DialogBox/Content/DragPos/DragPanel/Pos/MsgObj(Clone)"));   // no second line
			NoErrors(game);
		}
	}
}
