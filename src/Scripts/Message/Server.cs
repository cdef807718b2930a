/*
 * Builds and sends every client-to-server request message, one static method per request. Each
 * sender empties the shared BaseServer.gStream, writes the Int16 1980, then an Int16 message code,
 * then its arguments in parameter order through the BaseServer writers, and hands the stream to
 * Net.Send. All senders reuse that one stream, so a message must be fully written and sent before
 * another sender starts. A small set of senders first checks Net.self.mLockSend and returns
 * without sending while it is set; otherwise they call LockSend before building. The ID_ constants
 * at the end repeat the codes that the methods write as literals.
 */
using System;

namespace Message
{
	/// <summary>
	/// Declares no fields of its own. Every member is static, and each sender works only through
	/// BaseServer.gStream, the BaseServer Write_ methods and Net, so nothing needs to be
	/// constructed before a sender is called.
	/// </summary>
	internal class Server : BaseServer
	{
		/// <summary>
		/// Shows the layout that every sender here follows: truncate, write 1980, write the code,
		/// write the payload, send. This request has no payload, so the whole message is the two
		/// Int16 values 1980 and 206.
		/// </summary>
		public static void joinArenaQueue()
		{
			// Truncating first makes the message start empty. Without this step the bytes of the
			// previous request would still sit in the shared stream, and Net.Send would get the
			// old message joined to the new one.
			BaseServer.gStream.SetLength(0L);
			// 1980 is the same in every message in this class, so the Int16 written next is the
			// only thing that tells one request from another.
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(206);
			// Sending is always the last step. Any field written after this call would not go out
			// with this message, because the next sender truncates the stream before it writes.
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Has the same empty-payload shape as joinArenaQueue. Only the code differs: 207 here, 206
		/// there.
		/// </summary>
		public static void cancelArenaQueue()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(207);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The team ID is a 64-bit long. The message reads 1980, 208, teamID. The magic-gate team
		/// senders (codes 123 to 126) take an int team ID instead, so the two kinds of team ID are
		/// not interchangeable.
		/// </summary>
		public static void joinArenaTeam(long teamID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(208);
			BaseServer.Write_Int64(teamID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The team name is passed to Write_String unchecked. How an empty or null name ends up on
		/// the wire depends only on Write_String.
		/// </summary>
		public static void createArenaTeam(string teamName)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(209);
			BaseServer.Write_String(teamName);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Request with no payload, code 210. Codes 211 and 212 belong to TryBindFacebook and
		/// BindFacebookAck, so the arena requests do not form one contiguous block of codes.
		/// </summary>
		public static void requestChampionInfo()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(210);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Has the same layout as joinArenaTeam (a long after the code) but uses code 213.
		/// </summary>
		public static void requestSelfChampionTeam(long teamID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(213);
			BaseServer.Write_Int64(teamID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Joins a team chosen by the server. The client supplies no team ID, so the message is
		/// just 1980, 214.
		/// </summary>
		public static void randomJoinArenaTeam()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(214);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Marks ready with code 215. The matching cancel uses 217, while leaveChampionTeam sits
		/// between them at 216. Look codes up by name rather than assuming neighbours are
		/// sequential.
		/// </summary>
		public static void arenaTeamMemberReady(long teamID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(215);
			BaseServer.Write_Int64(teamID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Uses code 217, one higher than leaveChampionTeam's 216, even though it is declared
		/// before it.
		/// </summary>
		public static void arenaTeamMemberCancelReady(long teamID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(217);
			BaseServer.Write_Int64(teamID);
			Net.Send(BaseServer.gStream);
		}

		public static void leaveChampionTeam(long teamID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(216);
			BaseServer.Write_Int64(teamID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same long-payload layout as the other team calls, with code 218.
		/// </summary>
		public static void disbandChampionTeam(long teamID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(218);
			BaseServer.Write_Int64(teamID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The flag goes out as a full Int32, not a byte. The caller picks the value and nothing
		/// here limits it to 0 or 1.
		/// </summary>
		public static void remindChampionBegin(int isRemind)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(220);
			BaseServer.Write_Int32(isRemind);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Carries the invited friend's long user ID, not a team ID. The invitee's answer comes
		/// through joinTeamThroughInvite (222) or ignoreTeamInvite (224).
		/// </summary>
		public static void inviteFriendJoinTeam(long friendID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(221);
			BaseServer.Write_Int64(friendID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Sends the team ID taken from an invite. The code is 222, and the ignore path uses 224.
		/// </summary>
		public static void joinTeamThroughInvite(long teamID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(222);
			BaseServer.Write_Int64(teamID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Code 224 is higher than setChampionTeamState's 223, although this method is declared
		/// first.
		/// </summary>
		public static void ignoreTeamInvite(long teamID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(224);
			BaseServer.Write_Int64(teamID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The state is a single byte, so the type limits it to 0 through 255 before it reaches the
		/// stream. This is the only arena request that uses Write_Byte.
		/// </summary>
		public static void setChampionTeamState(byte state)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(223);
			BaseServer.Write_Byte(state);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The gold, gem and map-progress requests use codes 20, 21 and 22. None of them has a
		/// payload.
		/// </summary>
		public static void askForGold()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(20);
			Net.Send(BaseServer.gStream);
		}

		public static void askForGem()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(21);
			Net.Send(BaseServer.gStream);
		}

		public static void askForMapProgress()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(22);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Field order follows parameter order. For example, askHeroAddLevel(3, 10) writes 1980,
		/// 23, 3, 10, so swapping the arguments would send a level as a hero ID.
		/// </summary>
		public static void askHeroAddLevel(int heroID, int level)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(23);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(level);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Always writes all four hole values after the item ID. A caller with fewer holes must
		/// still pass a value for each, giving five Int32 fields after the code.
		/// </summary>
		public static void askNewEquip(int itemID, int hole1, int hole2, int hole3, int hole4)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(114);
			BaseServer.Write_Int32(itemID);
			BaseServer.Write_Int32(hole1);
			BaseServer.Write_Int32(hole2);
			BaseServer.Write_Int32(hole3);
			BaseServer.Write_Int32(hole4);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Single Int32 item ID with code 116. askNewEquip, which takes the extra hole fields, uses
		/// 114.
		/// </summary>
		public static void askNewItem(int itemID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(116);
			BaseServer.Write_Int32(itemID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same one-int layout as askNewItem, with code 152.
		/// </summary>
		public static void askNewGiftPackage(int giftID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(152);
			BaseServer.Write_Int32(giftID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Writes two strings and then an int. The reader must take both strings before it reaches
		/// heroID, so the order name, mapName, heroID has to stay as is.
		/// </summary>
		public static void EnterMapEx(string name, string mapName, int heroID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(24);
			BaseServer.Write_String(name);
			BaseServer.Write_String(mapName);
			BaseServer.Write_Int32(heroID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The command text is passed to Write_String exactly as the caller gives it, with no
		/// parsing or checking here.
		/// </summary>
		public static void GMCmd(string Cmd)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(25);
			BaseServer.Write_String(Cmd);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Writes the type, then an Int16 count, then each string. For example, billing("t", {"a",
		/// "b"}) writes 1980, 26, "t", 2, "a", "b". The count comes before the entries so the
		/// receiver knows how many strings follow.
		/// </summary>
		public static void billing(string type, string[] datas)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(26);
			BaseServer.Write_String(type);
			// The count is cast to short. Above 32767 the unchecked cast wraps (32768 becomes
			// -32768), yet the loop still writes every element. If datas is null, reading Length
			// throws after type was written, and nothing is sent.
			BaseServer.Write_Int16((short)datas.Length);
			// Writes the entries in array order. An empty array sends a count of 0 and no strings.
			for (int i = 0; i < datas.Length; i++)
			{
				BaseServer.Write_String(datas[i]);
			}
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The trophy requests use codes 194 to 198 out of declaration order: enter is 197, create
		/// is 198, team enter is 194, kick is 195 and lock is 196.
		/// </summary>
		public static void _trophy_enter()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(197);
			Net.Send(BaseServer.gStream);
		}

		public static void _trophy_teamCreate()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(198);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The id is a long, written after the code, with code 194.
		/// </summary>
		public static void _trophy_teamEnter(long id)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(194);
			BaseServer.Write_Int64(id);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same long layout as _trophy_teamEnter, with code 195.
		/// </summary>
		public static void _trophy_teamKickOut(long id)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(195);
			BaseServer.Write_Int64(id);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 196.
		/// </summary>
		public static void _trophy_teamLock()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(196);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Gated sender. While Net.self.mLockSend is true it returns before touching the stream, so
		/// the request is dropped rather than queued. Nothing in this class sets the flag back to
		/// false.
		/// </summary>
		public static void TestQuestion()
		{
			if (Net.self.mLockSend)
			{
				return;
			}
			// Takes the lock before building the message. The flag is shared by every gated sender
			// here, so after this call Binding, runeFuse and the rest are blocked too until the
			// flag is cleared.
			Net.self.LockSend();
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(27);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Gated in the same way as TestQuestion and shares the same flag. A pending TestQuestion
		/// therefore makes this call return silently.
		/// </summary>
		public static void QuestionBattleMaps()
		{
			if (Net.self.mLockSend)
			{
				return;
			}
			Net.self.LockSend();
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(28);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Mixes widths: an int map ID, a long battle map ID, then an int hero ID. Changing the
		/// argument order would shift every later field on the wire.
		/// </summary>
		public static void EnterBattleMap(int mapId, long batlleMapId, int heroID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(29);
			BaseServer.Write_Int32(mapId);
			BaseServer.Write_Int64(batlleMapId);
			BaseServer.Write_Int32(heroID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two single-byte fields, type then level, after code 172.
		/// </summary>
		public static void ClearMovie(byte type, byte level)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(172);
			BaseServer.Write_Byte(type);
			BaseServer.Write_Byte(level);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Both IDs are longs, user first and message second. FriendMsgAgree (code 9, declared near
		/// the end of the class) and FriendMsgBlock (11) use the same layout.
		/// </summary>
		public static void FriendMsgDisAgree(long userId, long msgID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(10);
			BaseServer.Write_Int64(userId);
			BaseServer.Write_Int64(msgID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same two-long layout as FriendMsgDisAgree, with code 11.
		/// </summary>
		public static void FriendMsgBlock(long userId, long msgID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(11);
			BaseServer.Write_Int64(userId);
			BaseServer.Write_Int64(msgID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// A long user ID followed by an int gift type, code 12.
		/// </summary>
		public static void SendGift(long userID, int giftType)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(12);
			BaseServer.Write_Int64(userID);
			BaseServer.Write_Int32(giftType);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Single long message ID. ReceiveReward uses the identical layout with code 14.
		/// </summary>
		public static void ReceiveGift(long msgID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(13);
			BaseServer.Write_Int64(msgID);
			Net.Send(BaseServer.gStream);
		}

		public static void ReceiveReward(long msgID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(14);
			BaseServer.Write_Int64(msgID);
			Net.Send(BaseServer.gStream);
		}

		public static void FriendBlock(long userID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(15);
			BaseServer.Write_Int64(userID);
			Net.Send(BaseServer.gStream);
		}

		public static void FriendRemoveBlock(long userID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(16);
			BaseServer.Write_Int64(userID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 17.
		/// </summary>
		public static void BonusLottery()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(17);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int bonus ID, code 117, which is not near BonusLottery's 17.
		/// </summary>
		public static void GetAccuBonus(int bonusID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(117);
			BaseServer.Write_Int32(bonusID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 202.
		/// </summary>
		public static void getMonthCardBonus()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(202);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The id is a short and goes out through Write_Int16, the same writer used for the header,
		/// so it takes the header's width rather than a 32-bit field.
		/// </summary>
		public static void GetLevelGift(short id)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(203);
			BaseServer.Write_Int16(id);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The string sits between two longs: userID, msg, index. The trailing index is a long like
		/// userID, not an int.
		/// </summary>
		public static void SendDialog(long userID, string msg, long index)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(18);
			BaseServer.Write_Int64(userID);
			BaseServer.Write_String(msg);
			BaseServer.Write_Int64(index);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Sends the same user/index pair as AckDialog but with code 19. AckDialog uses 97, so the
		/// two share a layout and differ only in code.
		/// </summary>
		public static void ReqDialog(long userID, long index)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(19);
			BaseServer.Write_Int64(userID);
			BaseServer.Write_Int64(index);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same two-long layout as ReqDialog, with code 97.
		/// </summary>
		public static void AckDialog(long userID, long index)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(97);
			BaseServer.Write_Int64(userID);
			BaseServer.Write_Int64(index);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 111.
		/// </summary>
		public static void ReqDialogCount()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(111);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Single long message ID, code 115.
		/// </summary>
		public static void RequestMsgContent(long msgID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(115);
			BaseServer.Write_Int64(msgID);
			Net.Send(BaseServer.gStream);
		}

		public static void requestPlayerAchieve()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(107);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, achievement ID then step, code 108. requestPlayerAchieve (107) sends no
		/// payload.
		/// </summary>
		public static void requestPlayerAchieveAward(int achieveID, int step)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(108);
			BaseServer.Write_Int32(achieveID);
			BaseServer.Write_Int32(step);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The int index is sent as given, with code 140.
		/// </summary>
		public static void getOnlineReward(int index)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(140);
			BaseServer.Write_Int32(index);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Gated like TestQuestion and shares the same flag. All other magic-gate senders below
		/// send without checking it.
		/// </summary>
		public static void requestMagicGateTeamLst()
		{
			if (Net.self.mLockSend)
			{
				return;
			}
			Net.self.LockSend();
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(120);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int index with code 121. startMagicGateBattle uses the same layout with 122.
		/// </summary>
		public static void createMagicGateTeam(int index)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(121);
			BaseServer.Write_Int32(index);
			Net.Send(BaseServer.gStream);
		}

		public static void startMagicGateBattle(int index)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(122);
			BaseServer.Write_Int32(index);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The team ID here is an int, unlike the long team IDs of the arena requests.
		/// </summary>
		public static void applyJoinTeam(int teamID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(123);
			BaseServer.Write_Int32(teamID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int team ID followed by a long user ID. Widths differ, so the order is fixed.
		/// </summary>
		public static void kickTeamMember(int teamID, long userID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(124);
			BaseServer.Write_Int32(teamID);
			BaseServer.Write_Int64(userID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int team ID, code 125. leaveTeam uses the same layout with 126.
		/// </summary>
		public static void disbandTeam(int teamID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(125);
			BaseServer.Write_Int32(teamID);
			Net.Send(BaseServer.gStream);
		}

		public static void leaveTeam(int teamID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(126);
			BaseServer.Write_Int32(teamID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 143.
		/// </summary>
		public static void requestMyGuild()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(143);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The guild name goes through Write_String unchanged, with code 144.
		/// </summary>
		public static void createGuild(string guildName)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(144);
			BaseServer.Write_String(guildName);
			Net.Send(BaseServer.gStream);
		}

		public static void requestRecommendGuilds()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(169);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The keyword is sent as typed, with code 170. requestRecommendGuilds (169) sends no
		/// keyword.
		/// </summary>
		public static void requestSearchGuilds(string keyword)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(170);
			BaseServer.Write_String(keyword);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int guild ID, code 171. applyJoinGuild uses the same layout with 173.
		/// </summary>
		public static void requestPointGuild(int guildID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(171);
			BaseServer.Write_Int32(guildID);
			Net.Send(BaseServer.gStream);
		}

		public static void applyJoinGuild(int guildID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(173);
			BaseServer.Write_Int32(guildID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Long user ID, code 174. denyApplyMember uses the same layout with 175.
		/// </summary>
		public static void agreeApplyMember(long userID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(174);
			BaseServer.Write_Int64(userID);
			Net.Send(BaseServer.gStream);
		}

		public static void denyApplyMember(long userID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(175);
			BaseServer.Write_Int64(userID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Code 176. The demote call uses 181, and 177 belongs to sendPoolGamble, so the
		/// member-rank requests are not sequential.
		/// </summary>
		public static void upgradeGuidlMember(long userID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(176);
			BaseServer.Write_Int64(userID);
			Net.Send(BaseServer.gStream);
		}

		public static void degradeGuildMember(long userID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(181);
			BaseServer.Write_Int64(userID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Long user ID, code 178. kickGuildMember uses 179.
		/// </summary>
		public static void transferGuildMember(long userID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(178);
			BaseServer.Write_Int64(userID);
			Net.Send(BaseServer.gStream);
		}

		public static void kickGuildMember(long userID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(179);
			BaseServer.Write_Int64(userID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// A string announcement followed by two ints, applyLimit then joinLimit, code 180. All
		/// three settings always go out together, so a caller changing one still passes the current
		/// values of the others.
		/// </summary>
		public static void changeGuildSet(string announcement, int applyLimit, int joinLimit)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(180);
			BaseServer.Write_String(announcement);
			BaseServer.Write_Int32(applyLimit);
			BaseServer.Write_Int32(joinLimit);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, pet then food, code 145.
		/// </summary>
		public static void feedPet(int petID, int foodID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(145);
			BaseServer.Write_Int32(petID);
			BaseServer.Write_Int32(foodID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int pet ID, code 146.
		/// </summary>
		public static void evoPet(int petID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(146);
			BaseServer.Write_Int32(petID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Code 147 starts a pet battle. The finish request uses 151, not 148, because 148 is
		/// playerUnlockPetPackage.
		/// </summary>
		public static void petStartBattle(int petID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(147);
			BaseServer.Write_Int32(petID);
			Net.Send(BaseServer.gStream);
		}

		public static void petFinishBattle(int petID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(151);
			BaseServer.Write_Int32(petID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The slot type is a single byte here, while BuyStorageSlot (code 68) sends its slot type
		/// as an Int32. Similar-looking requests do not share a payload width.
		/// </summary>
		public static void BuyPetSlot(byte buySlotType)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(149);
			BaseServer.Write_Byte(buySlotType);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int pet ID, code 150. sellPet (69) is a separate request that also takes an int pet ID.
		/// </summary>
		public static void releasePet(int petID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(150);
			BaseServer.Write_Int32(petID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int entrust ID, code 165. The refresh and bonus requests (159, 160) carry no payload.
		/// </summary>
		public static void readEntrust(int entrustID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(165);
			BaseServer.Write_Int32(entrustID);
			Net.Send(BaseServer.gStream);
		}

		public static void refreshEntrust()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(159);
			Net.Send(BaseServer.gStream);
		}

		public static void getEntrustBonus()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(160);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int guide ID, code 185.
		/// </summary>
		public static void finishGuide(int guideID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(185);
			BaseServer.Write_Int32(guideID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 186.
		/// </summary>
		public static void requestNewDailyQuest()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(186);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The exp amount is sent as an Int32 exactly as the caller computed it. Nothing here
		/// checks or caps it.
		/// </summary>
		public static void requestOffLineExp(int exp)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(184);
			BaseServer.Write_Int32(exp);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 201.
		/// </summary>
		public static void gotTimeLimitBonus()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(201);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int hero ID, code 99.
		/// </summary>
		public static void upgradeArmor(int heroID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(99);
			BaseServer.Write_Int32(heroID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, hero then ornament, code 101.
		/// </summary>
		public static void useOrnament(int heroID, int ornaID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(101);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(ornaID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints followed by a one-byte index, so the index is limited to 0 through 255 by its
		/// type.
		/// </summary>
		public static void unUseOrnament(int heroID, int ornaID, byte index)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(102);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(ornaID);
			BaseServer.Write_Byte(index);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, then two bytes: position, then ornaIndex. Swapping the two byte arguments
		/// would not change the message length, so a mix-up would pass unnoticed at this level.
		/// </summary>
		public static void sellOrnament(int heroID, int ornaID, byte position, byte ornaIndex)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(103);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(ornaID);
			BaseServer.Write_Byte(position);
			BaseServer.Write_Byte(ornaIndex);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, hero then fashion index, code 139. makeFashionWithGem sends the same two
		/// fields with code 225.
		/// </summary>
		public static void makeFashion(int heroID, int fashionIndex)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(139);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(fashionIndex);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same layout as makeFashion. Only the code (225) differs.
		/// </summary>
		public static void makeFashionWithGem(int heroID, int fashionIndex)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(225);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(fashionIndex);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The name is sent as given, with code 164.
		/// </summary>
		public static void checkNameExist(string name)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(164);
			BaseServer.Write_String(name);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 187. askFsRankInfo uses 188 and AskRankInfo uses 135, so the three rank
		/// requests are separate codes.
		/// </summary>
		public static void getSelfRankInfo()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(187);
			Net.Send(BaseServer.gStream);
		}

		public static void askFsRankInfo()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(188);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int hero ID, code 189. trainPotential sends the same field with 191.
		/// </summary>
		public static void addPotential(int heroId)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(189);
			BaseServer.Write_Int32(heroId);
			Net.Send(BaseServer.gStream);
		}

		public static void trainPotential(int heroId)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(191);
			BaseServer.Write_Int32(heroId);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The int type is sent as given, with code 177.
		/// </summary>
		public static void sendPoolGamble(int type)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(177);
			BaseServer.Write_Int32(type);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int hero ID, code 58.
		/// </summary>
		public static void selectedHeroChanged(int heroID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(58);
			BaseServer.Write_Int32(heroID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 190.
		/// </summary>
		public static void changeCityModule()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(190);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Three ints: hero, item, equip position, code 59. heroUnEquipWeapon sends the same three
		/// fields with 60.
		/// </summary>
		public static void heroEquipWeapon(int heroID, int itemID, int equipPos)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(59);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(itemID);
			BaseServer.Write_Int32(equipPos);
			Net.Send(BaseServer.gStream);
		}

		public static void heroUnEquipWeapon(int heroID, int playerItemID, int equipPos)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(60);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(playerItemID);
			BaseServer.Write_Int32(equipPos);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Four ints in order hero, item, flag, equip position, code 61.
		/// </summary>
		public static void sellItem(int heroID, int itemID, int flag, int equipPos)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(61);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(itemID);
			BaseServer.Write_Int32(flag);
			BaseServer.Write_Int32(equipPos);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int item ID only, code 62.
		/// </summary>
		public static void abandonItem(int itemID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(62);
			BaseServer.Write_Int32(itemID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same three-int layout as heroEquipWeapon, with code 63. The unequip counterpart uses 64.
		/// </summary>
		public static void heroEquipPowerItem(int heroID, int playerItemID, int equipPos)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(63);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(playerItemID);
			BaseServer.Write_Int32(equipPos);
			Net.Send(BaseServer.gStream);
		}

		public static void heroUnEquipPowerItem(int heroID, int playerItemID, int equipPos)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(64);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(playerItemID);
			BaseServer.Write_Int32(equipPos);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, hero then equip, code 65.
		/// </summary>
		public static void heroUnLockBox(int heroID, int playerEquipID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(65);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(playerEquipID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Adds an int type after the two fields that heroUnLockBox sends, with code 66.
		/// </summary>
		public static void heroUnLockBoxWithoutKey(int heroID, int playerEquipID, int type)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(66);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(playerEquipID);
			BaseServer.Write_Int32(type);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, box then type, code 67.
		/// </summary>
		public static void heroUnLockItemBox(int boxID, int type)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(67);
			BaseServer.Write_Int32(boxID);
			BaseServer.Write_Int32(type);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The slot type is an Int32 here, unlike the byte that BuyPetSlot sends.
		/// </summary>
		public static void BuyStorageSlot(int buySlotType)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(68);
			BaseServer.Write_Int32(buySlotType);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int pet ID, code 69. equipPet and unEquipPet use 70 and 71.
		/// </summary>
		public static void sellPet(int playerPetID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(69);
			BaseServer.Write_Int32(playerPetID);
			Net.Send(BaseServer.gStream);
		}

		public static void equipPet(int playerPetID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(70);
			BaseServer.Write_Int32(playerPetID);
			Net.Send(BaseServer.gStream);
		}

		public static void unEquipPet(int playerPetID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(71);
			BaseServer.Write_Int32(playerPetID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The three clear requests (72, 118 and 168) have no payload. They differ only in code.
		/// </summary>
		public static void clearStorageNew()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(72);
			Net.Send(BaseServer.gStream);
		}

		public static void clearRuneItemNew()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(118);
			Net.Send(BaseServer.gStream);
		}

		public static void clearPetNew()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(168);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int item ID, code 73.
		/// </summary>
		public static void activeStuff(int itemID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(73);
			BaseServer.Write_Int32(itemID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The three unlock-package requests each send one int, with codes 141, 142 and 148.
		/// </summary>
		public static void playerUnlockPackage(int playerPackageID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(141);
			BaseServer.Write_Int32(playerPackageID);
			Net.Send(BaseServer.gStream);
		}

		public static void playerUnlockRunePackage(int runePackageID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(142);
			BaseServer.Write_Int32(runePackageID);
			Net.Send(BaseServer.gStream);
		}

		public static void playerUnlockPetPackage(int playerPackageID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(148);
			BaseServer.Write_Int32(playerPackageID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, item then count, code 192.
		/// </summary>
		public static void sellStuffItem(int itemID, int count)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(192);
			BaseServer.Write_Int32(itemID);
			BaseServer.Write_Int32(count);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Four ints in order hero, box, box type, without-key type, code 74.
		/// </summary>
		public static void accountUnlockBox(int heroID, int boxID, int boxType, int withoutKeyType)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(74);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(boxID);
			BaseServer.Write_Int32(boxType);
			BaseServer.Write_Int32(withoutKeyType);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int box ID, code 75. accountAbandonBox uses 76.
		/// </summary>
		public static void accountKeepBox(int boxID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(75);
			BaseServer.Write_Int32(boxID);
			Net.Send(BaseServer.gStream);
		}

		public static void accountAbandonBox(int boxID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(76);
			BaseServer.Write_Int32(boxID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The ID is a short written with Write_Int16, with code 77. revive_SaveTeam has the same
		/// layout with 78.
		/// </summary>
		public static void revive_SelfUseItem(short ID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(77);
			BaseServer.Write_Int16(ID);
			Net.Send(BaseServer.gStream);
		}

		public static void revive_SaveTeam(short ID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(78);
			BaseServer.Write_Int16(ID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two shorts, saver first and saved second, code 79.
		/// </summary>
		public static void revive_ByOtherMember(short SeaverID, short BeseaveID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(79);
			BaseServer.Write_Int16(SeaverID);
			BaseServer.Write_Int16(BeseaveID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// One hero ID then four ints for the four talent changes, always all four. For example,
		/// talentChangeConfirm(2, 1, 0, 0, 3) writes 1980, 80, 2, 1, 0, 0, 3.
		/// </summary>
		public static void talentChangeConfirm(int heroID, int changedt1, int changet2, int changet3, int changet4)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(80);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(changedt1);
			BaseServer.Write_Int32(changet2);
			BaseServer.Write_Int32(changet3);
			BaseServer.Write_Int32(changet4);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int hero ID, code 81.
		/// </summary>
		public static void talentRetrain(int heroID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(81);
			BaseServer.Write_Int32(heroID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Three ints: item, count, buy type, code 82.
		/// </summary>
		public static void shopBuyExItem(int itemID, int count, int buyType)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(82);
			BaseServer.Write_Int32(itemID);
			BaseServer.Write_Int32(count);
			BaseServer.Write_Int32(buyType);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int item ID, code 83.
		/// </summary>
		public static void shopBuyBox(int itemID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(83);
			BaseServer.Write_Int32(itemID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The full and brief weapon lists use codes 84 and 85. Neither carries a payload.
		/// </summary>
		public static void requestShopWeaponFullList()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(84);
			Net.Send(BaseServer.gStream);
		}

		public static void requestShopWeaponBriefList()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(85);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int weapon ID, code 86.
		/// </summary>
		public static void shopBuyWeapon(int weaponID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(86);
			BaseServer.Write_Int32(weaponID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int pet ID, code 87.
		/// </summary>
		public static void buyPet(int petID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(87);
			BaseServer.Write_Int32(petID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The exchange code string is sent as entered, with code 110.
		/// </summary>
		public static void requestExhangeGift(string exchangeCode)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(110);
			BaseServer.Write_String(exchangeCode);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 182.
		/// </summary>
		public static void requestRecommendItems()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(182);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Three ints, index then item then count, code 183.
		/// </summary>
		public static void buyRecommendItem(int index, int itemID, int count)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(183);
			BaseServer.Write_Int32(index);
			BaseServer.Write_Int32(itemID);
			BaseServer.Write_Int32(count);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int equip ID, code 88.
		/// </summary>
		public static void equipDe(int playerEquipID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(88);
			BaseServer.Write_Int32(playerEquipID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Gated like TestQuestion, then writes the rune count as Int16, each rune as Int32, and
		/// then quality and itemID. For example, runeFuse({5, 9}, 2, 40) writes 1980, 89, 2, 5, 9,
		/// 2, 40.
		/// </summary>
		public static void runeFuse(int[] fuseRunes, int quality, int itemID)
		{
			if (Net.self.mLockSend)
			{
				return;
			}
			Net.self.LockSend();
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(89);
			// The count is cast to short, as in billing, so arrays longer than 32767 send a
			// wrapped count while the loop still writes every element.
			BaseServer.Write_Int16((short)fuseRunes.Length);
			for (int i = 0; i < fuseRunes.Length; i++)
			{
				BaseServer.Write_Int32(fuseRunes[i]);
			}
			// Quality and item ID follow the rune list, so the receiver must use the count to find
			// where they start.
			BaseServer.Write_Int32(quality);
			BaseServer.Write_Int32(itemID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Here the equip ID comes before the count, unlike runeFuse, where the count follows the
		/// code directly. The message reads 1980, 105, playerEquipID, n, then n rune IDs.
		/// </summary>
		public static void equipMosaic(int playerEquipID, int[] playerRuneIDs)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(105);
			BaseServer.Write_Int32(playerEquipID);
			BaseServer.Write_Int16((short)playerRuneIDs.Length);
			for (int i = 0; i < playerRuneIDs.Length; i++)
			{
				BaseServer.Write_Int32(playerRuneIDs[i]);
			}
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same layout as equipMosaic, with code 106 and the list holding the runes to remove.
		/// </summary>
		public static void equipRuneRemove(int playerEquipID, int[] removeRuneIDs)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(106);
			BaseServer.Write_Int32(playerEquipID);
			BaseServer.Write_Int16((short)removeRuneIDs.Length);
			for (int i = 0; i < removeRuneIDs.Length; i++)
			{
				BaseServer.Write_Int32(removeRuneIDs[i]);
			}
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int equip ID, code 193.
		/// </summary>
		public static void equipOpenHole(int playerEquipID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(193);
			BaseServer.Write_Int32(playerEquipID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// An int rune ID followed by a one-byte isLock flag, code 199.
		/// </summary>
		public static void runeLock(int playerRuneID, byte isLock)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(199);
			BaseServer.Write_Int32(playerRuneID);
			BaseServer.Write_Byte(isLock);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two floats through Write_Single, x then y, code 104. worldEnter sends the same pair with
		/// code 138.
		/// </summary>
		public static void worldMove(float x, float y)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(104);
			BaseServer.Write_Single(x);
			BaseServer.Write_Single(y);
			Net.Send(BaseServer.gStream);
		}

		public static void worldEnter(float x, float y)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(138);
			BaseServer.Write_Single(x);
			BaseServer.Write_Single(y);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, hero then map index, code 90.
		/// </summary>
		public static void getMapBonus(int heroID, int mapIndex)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(90);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(mapIndex);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 91.
		/// </summary>
		public static void clickEndBattle()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(91);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Gated like TestQuestion, sharing the same flag, with no payload.
		/// </summary>
		public static void askForRemainTime()
		{
			if (Net.self.mLockSend)
			{
				return;
			}
			Net.self.LockSend();
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(92);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, hero then map type, code 93.
		/// </summary>
		public static void buyTreasureMap(int heroID, int mapType)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(93);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(mapType);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Uses code 0. That is a real request code in this class, so a zero code after 1980 is not
		/// an empty or missing value.
		/// </summary>
		public static void sellTreasureMap(int mapType)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(0);
			BaseServer.Write_Int32(mapType);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int map type, code 1.
		/// </summary>
		public static void requestTreasureBonus(int mapType)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(1);
			BaseServer.Write_Int32(mapType);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Gated sender with code 2 and no payload. While another gated request holds the flag,
		/// this call sends nothing.
		/// </summary>
		public static void initTreasureMap()
		{
			if (Net.self.mLockSend)
			{
				return;
			}
			Net.self.LockSend();
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(2);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Gated sender that writes an int map type with code 200.
		/// </summary>
		public static void buyStockAdd(int mapType)
		{
			if (Net.self.mLockSend)
			{
				return;
			}
			Net.self.LockSend();
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(200);
			BaseServer.Write_Int32(mapType);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Adds by long user ID with code 3. AddFriendByName sends a string name instead, with code
		/// 158.
		/// </summary>
		public static void AddFriend(long id)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(3);
			BaseServer.Write_Int64(id);
			Net.Send(BaseServer.gStream);
		}

		public static void AddFriendByName(string name)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(158);
			BaseServer.Write_String(name);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Long user ID, code 4.
		/// </summary>
		public static void DelFriend(long id)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(4);
			BaseServer.Write_Int64(id);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Calling it with no argument sends 0 as startId, so the message is then 1980, 5, 0.
		/// </summary>
		public static void RefreshMsgList(long startId = 0)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(5);
			BaseServer.Write_Int64(startId);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Long message ID, code 6.
		/// </summary>
		public static void DelMsg(long msgId)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(6);
			BaseServer.Write_Int64(msgId);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// When the argument is omitted, timeIndex is 0. RefreshBlockList has the same default and
		/// layout, with code 8.
		/// </summary>
		public static void RefreshFriendList(long timeIndex = 0)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(7);
			BaseServer.Write_Int64(timeIndex);
			Net.Send(BaseServer.gStream);
		}

		public static void RefreshBlockList(long timeIndex = 0)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(8);
			BaseServer.Write_Int64(timeIndex);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same two-long layout as FriendMsgDisAgree and FriendMsgBlock, with code 9.
		/// </summary>
		public static void FriendMsgAgree(long userId, long msgID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(9);
			BaseServer.Write_Int64(userId);
			BaseServer.Write_Int64(msgID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Three strings in order platform, name, password, each passed to Write_String as given,
		/// with code 30.
		/// </summary>
		public static void Login(string platform, string name, string password)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(30);
			BaseServer.Write_String(platform);
			BaseServer.Write_String(name);
			BaseServer.Write_String(password);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same three-string layout as Login, with code 205. The two requests differ only in code.
		/// </summary>
		public static void LoginGuest(string platform, string name, string password)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(205);
			BaseServer.Write_String(platform);
			BaseServer.Write_String(name);
			BaseServer.Write_String(password);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Single string, code 204.
		/// </summary>
		public static void BindingID(string id)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(204);
			BaseServer.Write_String(id);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Gated sender with two strings, email then password, code 31. Binding has the same layout
		/// but uses 32.
		/// </summary>
		public static void ChangeUser(string email, string password)
		{
			if (Net.self.mLockSend)
			{
				return;
			}
			Net.self.LockSend();
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(31);
			BaseServer.Write_String(email);
			BaseServer.Write_String(password);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Gated with the same flag as ChangeUser, so only one of the two can be sent before the
		/// flag is cleared.
		/// </summary>
		public static void Binding(string email, string password)
		{
			if (Net.self.mLockSend)
			{
				return;
			}
			Net.self.LockSend();
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(32);
			BaseServer.Write_String(email);
			BaseServer.Write_String(password);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Three strings, key then id then pwd, code 211. BindFacebookAck (212) follows up with no
		/// payload.
		/// </summary>
		public static void TryBindFacebook(string key, string id, string pwd)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(211);
			BaseServer.Write_String(key);
			BaseServer.Write_String(id);
			BaseServer.Write_String(pwd);
			Net.Send(BaseServer.gStream);
		}

		public static void BindFacebookAck()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(212);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 219. ClearAD sends an int ID with code 226.
		/// </summary>
		public static void UpdateAD()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(219);
			Net.Send(BaseServer.gStream);
		}

		public static void ClearAD(int id)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(226);
			BaseServer.Write_Int32(id);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// A string name and then an int hero ID, code 95.
		/// </summary>
		public static void InitName(string name, int heroID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(95);
			BaseServer.Write_String(name);
			BaseServer.Write_Int32(heroID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 136.
		/// </summary>
		public static void ClearChengMi()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(136);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 167.
		/// </summary>
		public static void RequestExtraData()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(167);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Not gated, so this no-payload message (code 33) goes out even while mLockSend is set.
		/// </summary>
		public static void Heart()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(33);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The hp value goes out as an Int32 exactly as passed, with code 34.
		/// </summary>
		public static void DamageSelf(int hp)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(34);
			BaseServer.Write_Int32(hp);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Four ints in order object, type, count, then perOrVaule, code 35.
		/// </summary>
		public static void Collect(int objId, int type, int count, int perOrVaule)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(35);
			BaseServer.Write_Int32(objId);
			BaseServer.Write_Int32(type);
			BaseServer.Write_Int32(count);
			BaseServer.Write_Int32(perOrVaule);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// A one-byte channel comes before the chat text, so the channel is limited to 0 through
		/// 255. The message reads 1980, 163, channel, text.
		/// </summary>
		public static void Chat(byte channel, string chatstring)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(163);
			BaseServer.Write_Byte(channel);
			BaseServer.Write_String(chatstring);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Long user ID, code 100.
		/// </summary>
		public static void AskUserInfo(long UserId)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(100);
			BaseServer.Write_Int64(UserId);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// A string name then an int param, code 36.
		/// </summary>
		public static void mapRun(string name, int param)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(36);
			BaseServer.Write_String(name);
			BaseServer.Write_Int32(param);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, hero then zone index, code 37.
		/// </summary>
		public static void RequestMapID(int heroID, int zoneIndex)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(37);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(zoneIndex);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// A string and then four ints: map, hero, then the two flags as full Int32 values. The
		/// flags are not bytes or booleans on the wire.
		/// </summary>
		public static void EnterMap(string name, int mapId, int heroID, int isFriendOnly, int isRequestFriend)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(38);
			BaseServer.Write_String(name);
			BaseServer.Write_Int32(mapId);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(isFriendOnly);
			BaseServer.Write_Int32(isRequestFriend);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Writes time, then the x count and x values, then the y count and y values. For example,
		/// x = {1, 2} and y = {3, 4} writes time, 2, 1, 2, 2, 3, 4. Each array carries its own
		/// count, so unequal lengths still go out as given.
		/// </summary>
		public static void PlayerMove(float time, float[] x, float[] y)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(39);
			BaseServer.Write_Single(time);
			// The (short) cast wraps above 32767, as in billing. A null x or y throws here, and
			// nothing is sent.
			BaseServer.Write_Int16((short)x.Length);
			for (int i = 0; i < x.Length; i++)
			{
				BaseServer.Write_Single(x[i]);
			}
			// The y count is written only after every x value, so the receiver cannot know it
			// before reading all of x.
			BaseServer.Write_Int16((short)y.Length);
			for (int j = 0; j < y.Length; j++)
			{
				BaseServer.Write_Single(y[j]);
			}
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Three floats: x, y, speed, code 40.
		/// </summary>
		public static void SpecialMove(float x, float y, float speed)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(40);
			BaseServer.Write_Single(x);
			BaseServer.Write_Single(y);
			BaseServer.Write_Single(speed);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Adds g after the three fields of SpecialMove, with code 41.
		/// </summary>
		public static void JumpMove(float x, float y, float speed, float g)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(41);
			BaseServer.Write_Single(x);
			BaseServer.Write_Single(y);
			BaseServer.Write_Single(speed);
			BaseServer.Write_Single(g);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// A short monster ID comes first, then the x and y arrays in the same count-then-values
		/// form as PlayerMove.
		/// </summary>
		public static void navPath(short monsterId, float[] x, float[] y)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(42);
			BaseServer.Write_Int16(monsterId);
			BaseServer.Write_Int16((short)x.Length);
			for (int i = 0; i < x.Length; i++)
			{
				BaseServer.Write_Single(x[i]);
			}
			BaseServer.Write_Int16((short)y.Length);
			for (int j = 0; j < y.Length; j++)
			{
				BaseServer.Write_Single(y[j]);
			}
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The arrays come first and the bool comes last, through Write_Boolean. The receiver
		/// reaches force only after both lists.
		/// </summary>
		public static void navPathPet(float[] x, float[] y, bool force)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(43);
			BaseServer.Write_Int16((short)x.Length);
			for (int i = 0; i < x.Length; i++)
			{
				BaseServer.Write_Single(x[i]);
			}
			BaseServer.Write_Int16((short)y.Length);
			for (int j = 0; j < y.Length; j++)
			{
				BaseServer.Write_Single(y[j]);
			}
			BaseServer.Write_Boolean(force);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 166.
		/// </summary>
		public static void ResetPos()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(166);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, player then coin number, code 109.
		/// </summary>
		public static void pickCoin(int PlayerID, int CoinNumber)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(109);
			BaseServer.Write_Int32(PlayerID);
			BaseServer.Write_Int32(CoinNumber);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The four PVP room requests use codes 153 to 156 and carry no payload.
		/// </summary>
		public static void PVP_NewRoom()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(153);
			Net.Send(BaseServer.gStream);
		}

		public static void PVP_EnterRoom()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(154);
			Net.Send(BaseServer.gStream);
		}

		public static void PVP_ExitRoom()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(155);
			Net.Send(BaseServer.gStream);
		}

		public static void PVP_StartGame()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(156);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// One byte site, code 157.
		/// </summary>
		public static void ChangeSite(byte site)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(157);
			BaseServer.Write_Byte(site);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Writes two int arrays, heroes then pets, each with its own Int16 count. For example,
		/// heroes {4} and pets {} writes 1, 4, 0.
		/// </summary>
		public static void StartRushGame(int[] heroIds, int[] petIds)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(161);
			BaseServer.Write_Int16((short)heroIds.Length);
			for (int i = 0; i < heroIds.Length; i++)
			{
				BaseServer.Write_Int32(heroIds[i]);
			}
			BaseServer.Write_Int16((short)petIds.Length);
			for (int j = 0; j < petIds.Length; j++)
			{
				BaseServer.Write_Int32(petIds[j]);
			}
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 162.
		/// </summary>
		public static void RushGameLoadOk()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(162);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 98.
		/// </summary>
		public static void RushInfo()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(98);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int queue type, code 44.
		/// </summary>
		public static void getIngQueue(int TypeOfQueueMap)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(44);
			BaseServer.Write_Int32(TypeOfQueueMap);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int room ID, code 94. echo_forRateOfProgress sends the same field with 96.
		/// </summary>
		public static void echo_forRoom(int RoomID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(94);
			BaseServer.Write_Int32(RoomID);
			Net.Send(BaseServer.gStream);
		}

		public static void echo_forRateOfProgress(int RoomID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(96);
			BaseServer.Write_Int32(RoomID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int self ID, code 113.
		/// </summary>
		public static void QuitQueue(int SelfID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(113);
			BaseServer.Write_Int32(SelfID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int buff ID, code 112.
		/// </summary>
		public static void pvpoccupyBuff(int buffID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(112);
			BaseServer.Write_Int32(buffID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 127.
		/// </summary>
		public static void AskPVPFreeRoom()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(127);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int page, code 130. Page numbering is passed as given.
		/// </summary>
		public static void AskPFRpage(int Page)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(130);
			BaseServer.Write_Int32(Page);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int room ID, code 128.
		/// </summary>
		public static void AskJoinRoom(int roomID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(128);
			BaseServer.Write_Int32(roomID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int space, code 137. The other space requests use 129, 131 and 132 with the same layout.
		/// </summary>
		public static void AskKickOutSpace(int Space)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(137);
			BaseServer.Write_Int32(Space);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same one-int layout as AskKickOutSpace, with code 129.
		/// </summary>
		public static void AskCloseSpace(int space)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(129);
			BaseServer.Write_Int32(space);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same one-int layout, with code 131.
		/// </summary>
		public static void AskJoinSpace(int space)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(131);
			BaseServer.Write_Int32(space);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Same one-int layout, with code 132.
		/// </summary>
		public static void AskReOpenSapce(int space)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(132);
			BaseServer.Write_Int32(space);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 133. AskEndPVPRoom uses 134.
		/// </summary>
		public static void AskStartPVPRoomGame()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(133);
			Net.Send(BaseServer.gStream);
		}

		public static void AskEndPVPRoom()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(134);
			Net.Send(BaseServer.gStream);
		}

		public static void AskRankInfo()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(135);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// No payload, code 119.
		/// </summary>
		public static void OnSwoonBreakSkill()
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(119);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, enumVaule then tumple, code 45.
		/// </summary>
		public static void synchroAnimeToSever(int enumVaule, int tumple)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(45);
			BaseServer.Write_Int32(enumVaule);
			BaseServer.Write_Int32(tumple);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Ints and floats are interleaved: skill, randnID, x, y, Index. Every field keeps its
		/// fixed position, so reordering arguments would misplace the floats.
		/// </summary>
		public static void borcastUseSkill(int SkillID, int randnID, float x, float y, int Index)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(46);
			BaseServer.Write_Int32(SkillID);
			BaseServer.Write_Int32(randnID);
			BaseServer.Write_Single(x);
			BaseServer.Write_Single(y);
			BaseServer.Write_Int32(Index);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Seven fields: two ints, two floats, then three ints. BoolVaule goes out as a full Int32,
		/// not through Write_Boolean.
		/// </summary>
		public static void useSkill(int skillID, int randnID, float x, float y, int TargetID, int AnimeIndex, int BoolVaule)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(47);
			BaseServer.Write_Int32(skillID);
			BaseServer.Write_Int32(randnID);
			BaseServer.Write_Single(x);
			BaseServer.Write_Single(y);
			BaseServer.Write_Int32(TargetID);
			BaseServer.Write_Int32(AnimeIndex);
			BaseServer.Write_Int32(BoolVaule);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, saver then saved, code 48. endUpSaveAnime uses the same layout with 49.
		/// </summary>
		public static void playSaveAnime(int SaverID, int BesaverID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(48);
			BaseServer.Write_Int32(SaverID);
			BaseServer.Write_Int32(BesaverID);
			Net.Send(BaseServer.gStream);
		}

		public static void endUpSaveAnime(int SaverID, int BesaverID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(49);
			BaseServer.Write_Int32(SaverID);
			BaseServer.Write_Int32(BesaverID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int index, code 50.
		/// </summary>
		public static void useItem(int index)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(50);
			BaseServer.Write_Int32(index);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, the touched ID first and the toucher second, code 51.
		/// </summary>
		public static void touchoff(int BeTouchID, int ToucherID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(51);
			BaseServer.Write_Int32(BeTouchID);
			BaseServer.Write_Int32(ToucherID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Int ID, code 52.
		/// </summary>
		public static void calloff(int ID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(52);
			BaseServer.Write_Int32(ID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Count-prefixed int array, code 53, with the same Int16 count cast as the other array
		/// senders.
		/// </summary>
		public static void test_Array(int[] arr)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(53);
			BaseServer.Write_Int16((short)arr.Length);
			for (int i = 0; i < arr.Length; i++)
			{
				BaseServer.Write_Int32(arr[i]);
			}
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, crater then flag, code 54.
		/// </summary>
		public static void MonsterCraterACK(int CraterID, int Flag)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(54);
			BaseServer.Write_Int32(CraterID);
			BaseServer.Write_Int32(Flag);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The buy type comes before the hero ID here, while buyHeroSkin puts the hero ID first.
		/// Check the order when calling either one.
		/// </summary>
		public static void buyHero(int buyType, int heroID)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(55);
			BaseServer.Write_Int32(buyType);
			BaseServer.Write_Int32(heroID);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Three ints: hero, skin index, type, code 56.
		/// </summary>
		public static void buyHeroSkin(int heroID, int whichSkin, int type)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(56);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(whichSkin);
			BaseServer.Write_Int32(type);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// Two ints, hero then the chosen skin, code 57.
		/// </summary>
		public static void heroChangeSkin(int heroID, int changedSkin)
		{
			BaseServer.gStream.SetLength(0L);
			BaseServer.Write_Int16(1980);
			BaseServer.Write_Int16(57);
			BaseServer.Write_Int32(heroID);
			BaseServer.Write_Int32(changedSkin);
			Net.Send(BaseServer.gStream);
		}

		/// <summary>
		/// The senders above write their codes as literals and never read these constants. Changing
		/// a constant alone does not change any message on the wire, and changing a literal alone
		/// makes its constant disagree with what is sent, so the two must be kept in step.
		/// </summary>
		public const int ID_joinArenaQueue = 206;

		public const int ID_cancelArenaQueue = 207;

		public const int ID_joinArenaTeam = 208;

		public const int ID_createArenaTeam = 209;

		public const int ID_requestChampionInfo = 210;

		public const int ID_requestSelfChampionTeam = 213;

		public const int ID_randomJoinArenaTeam = 214;

		public const int ID_arenaTeamMemberReady = 215;

		/// <summary>
		/// 217 is one higher than ID_leaveChampionTeam below, so these constants are not in code
		/// order.
		/// </summary>
		public const int ID_arenaTeamMemberCancelReady = 217;

		public const int ID_leaveChampionTeam = 216;

		public const int ID_disbandChampionTeam = 218;

		public const int ID_remindChampionBegin = 220;

		public const int ID_inviteFriendJoinTeam = 221;

		public const int ID_joinTeamThroughInvite = 222;

		public const int ID_ignoreTeamInvite = 224;

		public const int ID_setChampionTeamState = 223;

		/// <summary>
		/// The resource and map-progress codes (20 to 23) sit far below the arena codes listed just
		/// above them.
		/// </summary>
		public const int ID_askForGold = 20;

		public const int ID_askForGem = 21;

		public const int ID_askForMapProgress = 22;

		public const int ID_askHeroAddLevel = 23;

		public const int ID_askNewEquip = 114;

		public const int ID_askNewItem = 116;

		public const int ID_askNewGiftPackage = 152;

		public const int ID_EnterMapEx = 24;

		public const int ID_GMCmd = 25;

		public const int ID_billing = 26;

		/// <summary>
		/// Trophy codes run from 194 to 198, but enter and create (197, 198) are listed before the
		/// team codes (194 to 196).
		/// </summary>
		public const int ID__trophy_enter = 197;

		public const int ID__trophy_teamCreate = 198;

		public const int ID__trophy_teamEnter = 194;

		public const int ID__trophy_teamKickOut = 195;

		public const int ID__trophy_teamLock = 196;

		public const int ID_TestQuestion = 27;

		public const int ID_QuestionBattleMaps = 28;

		public const int ID_EnterBattleMap = 29;

		public const int ID_ClearMovie = 172;

		/// <summary>
		/// Friend-message codes 10 to 16 continue from FriendMsgAgree's 9, which is listed further
		/// down.
		/// </summary>
		public const int ID_FriendMsgDisAgree = 10;

		public const int ID_FriendMsgBlock = 11;

		public const int ID_SendGift = 12;

		public const int ID_ReceiveGift = 13;

		public const int ID_ReceiveReward = 14;

		public const int ID_FriendBlock = 15;

		public const int ID_FriendRemoveBlock = 16;

		public const int ID_BonusLottery = 17;

		public const int ID_GetAccuBonus = 117;

		public const int ID_getMonthCardBonus = 202;

		public const int ID_GetLevelGift = 203;

		public const int ID_SendDialog = 18;

		public const int ID_ReqDialog = 19;

		public const int ID_AckDialog = 97;

		public const int ID_ReqDialogCount = 111;

		public const int ID_RequestMsgContent = 115;

		public const int ID_requestPlayerAchieve = 107;

		public const int ID_requestPlayerAchieveAward = 108;

		public const int ID_getOnlineReward = 140;

		public const int ID_requestMagicGateTeamLst = 120;

		public const int ID_createMagicGateTeam = 121;

		public const int ID_startMagicGateBattle = 122;

		public const int ID_applyJoinTeam = 123;

		public const int ID_kickTeamMember = 124;

		public const int ID_disbandTeam = 125;

		public const int ID_leaveTeam = 126;

		public const int ID_requestMyGuild = 143;

		public const int ID_createGuild = 144;

		public const int ID_requestRecommendGuilds = 169;

		public const int ID_requestSearchGuilds = 170;

		public const int ID_requestPointGuild = 171;

		public const int ID_applyJoinGuild = 173;

		public const int ID_agreeApplyMember = 174;

		public const int ID_denyApplyMember = 175;

		/// <summary>
		/// 176 is the upgrade code, while the downgrade below is 181. The codes in between (177 to
		/// 180) belong to other requests.
		/// </summary>
		public const int ID_upgradeGuidlMember = 176;

		public const int ID_degradeGuildMember = 181;

		public const int ID_transferGuildMember = 178;

		public const int ID_kickGuildMember = 179;

		public const int ID_changeGuildSet = 180;

		public const int ID_feedPet = 145;

		public const int ID_evoPet = 146;

		public const int ID_petStartBattle = 147;

		public const int ID_petFinishBattle = 151;

		/// <summary>
		/// 149 is used for the byte-typed slot purchase. The int-typed storage slot purchase is
		/// ID_BuyStorageSlot, 68.
		/// </summary>
		public const int ID_BuyPetSlot = 149;

		public const int ID_releasePet = 150;

		public const int ID_readEntrust = 165;

		public const int ID_refreshEntrust = 159;

		public const int ID_getEntrustBonus = 160;

		public const int ID_finishGuide = 185;

		public const int ID_requestNewDailyQuest = 186;

		public const int ID_requestOffLineExp = 184;

		public const int ID_gotTimeLimitBonus = 201;

		public const int ID_upgradeArmor = 99;

		public const int ID_useOrnament = 101;

		public const int ID_unUseOrnament = 102;

		public const int ID_sellOrnament = 103;

		public const int ID_makeFashion = 139;

		/// <summary>
		/// 225 is the gem variant of ID_makeFashion (139). Both senders share one payload layout.
		/// </summary>
		public const int ID_makeFashionWithGem = 225;

		public const int ID_checkNameExist = 164;

		public const int ID_getSelfRankInfo = 187;

		public const int ID_askFsRankInfo = 188;

		public const int ID_addPotential = 189;

		public const int ID_trainPotential = 191;

		public const int ID_sendPoolGamble = 177;

		public const int ID_selectedHeroChanged = 58;

		public const int ID_changeCityModule = 190;

		public const int ID_heroEquipWeapon = 59;

		public const int ID_heroUnEquipWeapon = 60;

		public const int ID_sellItem = 61;

		public const int ID_abandonItem = 62;

		public const int ID_heroEquipPowerItem = 63;

		public const int ID_heroUnEquipPowerItem = 64;

		public const int ID_heroUnLockBox = 65;

		public const int ID_heroUnLockBoxWithoutKey = 66;

		public const int ID_heroUnLockItemBox = 67;

		public const int ID_BuyStorageSlot = 68;

		public const int ID_sellPet = 69;

		public const int ID_equipPet = 70;

		public const int ID_unEquipPet = 71;

		public const int ID_clearStorageNew = 72;

		public const int ID_clearRuneItemNew = 118;

		public const int ID_clearPetNew = 168;

		public const int ID_activeStuff = 73;

		public const int ID_playerUnlockPackage = 141;

		public const int ID_playerUnlockRunePackage = 142;

		public const int ID_playerUnlockPetPackage = 148;

		public const int ID_sellStuffItem = 192;

		public const int ID_accountUnlockBox = 74;

		public const int ID_accountKeepBox = 75;

		public const int ID_accountAbandonBox = 76;

		public const int ID_revive_SelfUseItem = 77;

		public const int ID_revive_SaveTeam = 78;

		public const int ID_revive_ByOtherMember = 79;

		public const int ID_talentChangeConfirm = 80;

		public const int ID_talentRetrain = 81;

		public const int ID_shopBuyExItem = 82;

		public const int ID_shopBuyBox = 83;

		public const int ID_requestShopWeaponFullList = 84;

		public const int ID_requestShopWeaponBriefList = 85;

		public const int ID_shopBuyWeapon = 86;

		public const int ID_buyPet = 87;

		public const int ID_requestExhangeGift = 110;

		public const int ID_requestRecommendItems = 182;

		public const int ID_buyRecommendItem = 183;

		public const int ID_equipDe = 88;

		public const int ID_runeFuse = 89;

		public const int ID_equipMosaic = 105;

		public const int ID_equipRuneRemove = 106;

		public const int ID_equipOpenHole = 193;

		public const int ID_runeLock = 199;

		public const int ID_worldMove = 104;

		public const int ID_worldEnter = 138;

		public const int ID_getMapBonus = 90;

		public const int ID_clickEndBattle = 91;

		public const int ID_askForRemainTime = 92;

		public const int ID_buyTreasureMap = 93;

		/// <summary>
		/// Zero is a real code here, with 1 and 2 taken by the next two treasure requests.
		/// </summary>
		public const int ID_sellTreasureMap = 0;

		public const int ID_requestTreasureBonus = 1;

		public const int ID_initTreasureMap = 2;

		public const int ID_buyStockAdd = 200;

		/// <summary>
		/// The friend list codes 3 to 9 fill the gap between the treasure codes 0 to 2 and the
		/// message codes from 10.
		/// </summary>
		public const int ID_AddFriend = 3;

		public const int ID_AddFriendByName = 158;

		public const int ID_DelFriend = 4;

		public const int ID_RefreshMsgList = 5;

		public const int ID_DelMsg = 6;

		public const int ID_RefreshFriendList = 7;

		public const int ID_RefreshBlockList = 8;

		public const int ID_FriendMsgAgree = 9;

		/// <summary>
		/// Login is 30, while guest login and ID binding use 205 and 204, far from the other
		/// account codes 31 and 32.
		/// </summary>
		public const int ID_Login = 30;

		public const int ID_LoginGuest = 205;

		public const int ID_BindingID = 204;

		public const int ID_ChangeUser = 31;

		public const int ID_Binding = 32;

		public const int ID_TryBindFacebook = 211;

		public const int ID_BindFacebookAck = 212;

		public const int ID_UpdateAD = 219;

		public const int ID_ClearAD = 226;

		public const int ID_InitName = 95;

		public const int ID_ClearChengMi = 136;

		public const int ID_RequestExtraData = 167;

		/// <summary>
		/// The heartbeat code, sent by Heart with no payload and no lock check.
		/// </summary>
		public const int ID_Heart = 33;

		public const int ID_DamageSelf = 34;

		public const int ID_Collect = 35;

		public const int ID_Chat = 163;

		public const int ID_AskUserInfo = 100;

		public const int ID_mapRun = 36;

		public const int ID_RequestMapID = 37;

		public const int ID_EnterMap = 38;

		/// <summary>
		/// PlayerMove's code. The movement and path codes run from 39 to 43.
		/// </summary>
		public const int ID_PlayerMove = 39;

		public const int ID_SpecialMove = 40;

		public const int ID_JumpMove = 41;

		public const int ID_navPath = 42;

		public const int ID_navPathPet = 43;

		public const int ID_ResetPos = 166;

		public const int ID_pickCoin = 109;

		/// <summary>
		/// The PVP room codes run from 153 to 156, with ChangeSite at 157.
		/// </summary>
		public const int ID_PVP_NewRoom = 153;

		public const int ID_PVP_EnterRoom = 154;

		public const int ID_PVP_ExitRoom = 155;

		public const int ID_PVP_StartGame = 156;

		public const int ID_ChangeSite = 157;

		public const int ID_StartRushGame = 161;

		public const int ID_RushGameLoadOk = 162;

		public const int ID_RushInfo = 98;

		public const int ID_getIngQueue = 44;

		public const int ID_echo_forRoom = 94;

		public const int ID_echo_forRateOfProgress = 96;

		public const int ID_QuitQueue = 113;

		public const int ID_pvpoccupyBuff = 112;

		/// <summary>
		/// The free-room codes 127 to 137 are not in listing order; for example, AskPFRpage (130)
		/// is listed before AskJoinRoom (128).
		/// </summary>
		public const int ID_AskPVPFreeRoom = 127;

		public const int ID_AskPFRpage = 130;

		public const int ID_AskJoinRoom = 128;

		public const int ID_AskKickOutSpace = 137;

		public const int ID_AskCloseSpace = 129;

		public const int ID_AskJoinSpace = 131;

		public const int ID_AskReOpenSapce = 132;

		public const int ID_AskStartPVPRoomGame = 133;

		public const int ID_AskEndPVPRoom = 134;

		public const int ID_AskRankInfo = 135;

		public const int ID_OnSwoonBreakSkill = 119;

		public const int ID_synchroAnimeToSever = 45;

		public const int ID_borcastUseSkill = 46;

		public const int ID_useSkill = 47;

		public const int ID_playSaveAnime = 48;

		public const int ID_endUpSaveAnime = 49;

		public const int ID_useItem = 50;

		public const int ID_touchoff = 51;

		public const int ID_calloff = 52;

		/// <summary>
		/// The code for the count-prefixed test array message.
		/// </summary>
		public const int ID_test_Array = 53;

		public const int ID_MonsterCraterACK = 54;

		/// <summary>
		/// The hero and skin purchase codes 55 to 57 end just below ID_selectedHeroChanged, 58.
		/// </summary>
		public const int ID_buyHero = 55;

		public const int ID_buyHeroSkin = 56;

		public const int ID_heroChangeSkin = 57;
	}
}
