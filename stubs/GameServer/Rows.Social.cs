// Stand-in for the game's server: the reply rows for jobs 10-13 (friends, messages, chat, guild). It keeps each player's friends, blocked players, mail and guild as plain lists and passes them between players; no game rules.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Stand
    {
        // Message ids the client reads (Message.ClientHandle.OnMessage) and request ids (Message.Server).
        private static class Social
        {
            public const short ReqDialogCountAck = 35, DelFriendAck = 71, RefreshMsgListAck = 72, RefreshGiftListAck = 73,
                RefreshFriendListAck = 74, RefreshBlockListAck = 75, FriendMsgAgreeAck = 76, FriendMsgDisAgreeAck = 77,
                FriendMsgBlockAck = 78, AddNewFriend = 79, AddNewBlock = 80, AddNewMsg = 81, ReceiveGiftAck = 82,
                ReceiveRewardAck = 83, RequestMsgContentAck = 188, AddFriendAck = 216, Chat = 270,
                createGuildAck = 235, sendGuildInfo = 237, requestMyGuildAck = 238, requestRecommendGuildsAck = 285,
                requestSearchGuildsAck = 286, requestPointGuildAck = 287, applyJoinGuildAck = 288,
                agreeApplyMemberAck = 289, denyApplyMemberAck = 290, changeGuildSetAck = 292;

            public const short AddFriend_Req = 3, DelFriend_Req = 4, RefreshMsgList_Req = 5, DelMsg_Req = 6,
                RefreshFriendList_Req = 7, RefreshBlockList_Req = 8, FriendMsgAgree_Req = 9, FriendMsgDisAgree_Req = 10,
                FriendMsgBlock_Req = 11, SendGift_Req = 12, ReceiveGift_Req = 13, ReceiveReward_Req = 14,
                FriendBlock_Req = 15, FriendRemoveBlock_Req = 16, ReqDialogCount_Req = 111, RequestMsgContent_Req = 115,
                AddFriendByName_Req = 158, Chat_Req = 163, EnterBattleMap_Req = 29,
                requestMyGuild_Req = 143, createGuild_Req = 144, requestRecommendGuilds_Req = 169,
                requestSearchGuilds_Req = 170, requestPointGuild_Req = 171, applyJoinGuild_Req = 173,
                agreeApplyMember_Req = 174, denyApplyMember_Req = 175, upgradeGuidlMember_Req = 176,
                transferGuildMember_Req = 178, kickGuildMember_Req = 179, changeGuildSet_Req = 180,
                degradeGuildMember_Req = 181, RequestExtraData_Req = 167, Login_Req = 30;
        }

        // Mail types (Message.MsgData.type): 2 friend request, 3 gift from a friend, 7 system note, 8 system reward.
        public const byte MailFriendRequest = 2, MailGift = 3, MailSystem = 7, MailReward = 8;

        // What gifts hold: a friend's gift of each kind (the items the friend list's gift buttons show,
        // ClickHandselGift.GiftType 1 and 2), the new player's reward in the mail (gold, item 253).
        public const int FriendGift1 = 1314, FriendGift2 = 1312, GoldItem = 253, WelcomeGold = 1000;
        public const int GuildGold = 1000;   // what creating a guild costs (UIGuildUpdate: "Costs 1000 gold.")

        // AddFriendAck results: 0 request sent, 1 no such player, 2 already friends.
        public const byte AddFriendAdded = 0, AddFriendNoPlayer = 1, AddFriendAlready = 2;

        public class Mail
        {
            public long Id;
            public long From;
            public byte Type;
            public string FromName;
            public string Data;      // "title-summary-itemID-giftType", as UIMessageUpdate splits it
            public string Content;   // the whole text (RequestMsgContent)
            public int Item, Count;  // what a gift or reward holds: item config id (253 gold) and count
        }

        public class SocialData
        {
            public readonly List<long> Friends = new List<long>();
            public readonly List<long> Blocks = new List<long>();
            public readonly List<long> GiftsSent = new List<long>();
            public readonly List<Mail> Mails = new List<Mail>();
        }

        public class GuildMember
        {
            public long UserID;
            public byte Job;   // 1 member, 2 sub-chairman, 3 chairman
        }

        public class Guild
        {
            public int Id;
            public string Name;
            public string Announcement = "";
            public short ApplyType = 1;
            public byte LimitType = 1;
            public readonly List<GuildMember> Members = new List<GuildMember>();
            public readonly List<long> Applicants = new List<long>();
        }

        private readonly Dictionary<long, SocialData> mSocial = new Dictionary<long, SocialData>();
        public readonly List<Guild> Guilds = new List<Guild>();
        private long mNextMailID = 0;
        private int mNextGuildID = 0;

        private void RowsSocial()
        {
            // the account's data after login (other jobs answer it too): then the guild the player belongs to
            Func<Request, Reply[]> before;
            Game.TryGetValue(Social.RequestExtraData_Req, out before);
            Game[Social.RequestExtraData_Req] = r =>
            {
                List<Reply> replies = new List<Reply>(before == null ? new Reply[0] : before(r) ?? new Reply[0]);
                Guild g = r.Session.Account == null ? null : GuildOf(r.Session.Account.UserID);
                if (g != null)
                {
                    replies.Add(GuildInfo(new Reply(Social.sendGuildInfo), g));
                }
                return replies.ToArray();
            };

            // the login data (not a reconnect's lone LoginAck): then the count of the mails in the mailbox
            Func<Request, Reply[]> login;
            Game.TryGetValue(Social.Login_Req, out login);
            Game[Social.Login_Req] = r =>
            {
                Reply[] replies = login(r);
                if (replies == null || replies.Length < 2 || r.Session.Account == null)
                {
                    return replies;
                }
                List<Reply> all = new List<Reply>(replies);
                lock (mSocial) all.Add(NewMailCount(SocialOf(r.Session.Account.UserID).Mails.Count));
                return all.ToArray();
            };

            // friends
            Game[Social.RefreshFriendList_Req] = r => Mine(r, (me, s) =>
            {
                long[] friends, gifts;
                lock (mSocial)
                {
                    friends = s.Friends.ToArray();
                    gifts = s.GiftsSent.ToArray();
                }
                Reply list = new Reply(Social.RefreshFriendListAck).Int16((short)friends.Length);
                foreach (long id in friends)
                {
                    FriendData(list, id);
                }
                return new[] { list.Int64(1), new Reply(Social.RefreshGiftListAck).Int64s(gifts) };
            });
            Game[Social.RefreshBlockList_Req] = r => Mine(r, (me, s) =>
            {
                long[] blocks;
                lock (mSocial) blocks = s.Blocks.ToArray();
                Reply list = new Reply(Social.RefreshBlockListAck).Int16((short)blocks.Length);
                foreach (long id in blocks)
                {
                    BlockData(list, id);
                }
                return new[] { list.Int64(1) };
            });
            Game[Social.AddFriend_Req] = r => Mine(r, (me, s) => AddFriend(me, FindAccount(r.Int64())));
            Game[Social.AddFriendByName_Req] = r => Mine(r, (me, s) => AddFriend(me, FindAccountByName(r.String())));
            Game[Social.DelFriend_Req] = r => Mine(r, (me, s) =>
            {
                long id = r.Int64();
                Unfriend(me.UserID, id);
                Push(id, new Reply(Social.DelFriendAck).Int64(me.UserID));
                return new[] { new Reply(Social.DelFriendAck).Int64(id) };
            });
            Game[Social.FriendBlock_Req] = r => Mine(r, (me, s) => Block(me, r.Int64()));
            Game[Social.FriendRemoveBlock_Req] = r => Mine(r, (me, s) =>
            {
                long id = r.Int64();
                lock (mSocial) s.Blocks.Remove(id);
                return null;
            });
            Game[Social.SendGift_Req] = r => Mine(r, (me, s) =>
            {
                long id = r.Int64();
                int giftType = r.Int32();
                lock (mSocial)
                {
                    if (!s.GiftsSent.Contains(id)) s.GiftsSent.Add(id);
                }
                Mail m = SendMail(id, me, MailGift, "Gift-A gift from a friend-0-" + giftType, "A gift from " + Name(me));
                m.Item = giftType == 2 ? FriendGift2 : FriendGift1;
                m.Count = 1;
                return null;
            });
            Game[Social.ReqDialogCount_Req] = r => new[] { new Reply(Social.ReqDialogCountAck).Int32(0) };

            // mail
            Game[Social.RefreshMsgList_Req] = r => Mine(r, (me, s) =>
            {
                Mail[] mails;
                lock (mSocial) mails = s.Mails.ToArray();
                long max = 1;
                Reply list = new Reply(Social.RefreshMsgListAck).Int16((short)mails.Length);
                foreach (Mail m in mails)
                {
                    MailData(list, m, FindAccount(m.From));
                    max = Math.Max(max, m.Id);
                }
                return new[] { list.Int64(max) };
            });
            Game[Social.DelMsg_Req] = r => Mine(r, (me, s) => { TakeMail(s, r.Int64()); return null; });
            Game[Social.RequestMsgContent_Req] = r => Mine(r, (me, s) =>
            {
                long id = r.Int64();
                Mail m;
                lock (mSocial) m = s.Mails.Find(x => x.Id == id);
                return m == null ? null : new[] { new Reply(Social.RequestMsgContentAck).Int64(id).String(m.Content) };
            });
            Game[Social.ReceiveGift_Req] = r => Mine(r, (me, s) => TakeGift(r, Social.ReceiveGiftAck, s, r.Int64()));
            Game[Social.ReceiveReward_Req] = r => Mine(r, (me, s) => TakeGift(r, Social.ReceiveRewardAck, s, r.Int64()));
            Game[Social.FriendMsgAgree_Req] = r => Mine(r, (me, s) =>
            {
                r.Int64();
                return AgreeFriend(me, r.Int64());
            });
            Game[Social.FriendMsgDisAgree_Req] = r => Mine(r, (me, s) =>
            {
                r.Int64();
                return MailAck(Social.FriendMsgDisAgreeAck, s, r.Int64());
            });
            Game[Social.FriendMsgBlock_Req] = r => Mine(r, (me, s) =>
            {
                long from = r.Int64();
                long id = r.Int64();
                TakeMail(s, id);
                List<Reply> replies = new List<Reply> { new Reply(Social.FriendMsgBlockAck).Int32(0).Int64(id) };
                replies.AddRange(Block(me, from));
                return replies.ToArray();
            });

            // chat
            Game[Social.Chat_Req] = r => Mine(r, (me, s) => Chat(me, r.Byte(), r.String()));

            // a friend's map (the invitation in the chat): EnterBattleMap(0, battle, heroID) asks to go, and the map
            // (its id set by the client) loads (RequestMapIDAck(0)); EnterBattleMap(mapID, battle, heroID) from the
            // loaded map is answered as EnterMap (Rows.Battle.cs)
            Game[Social.EnterBattleMap_Req] = r =>
            {
                int map = r.Int32();
                r.Int64();
                int hero = r.Int32();
                return map == 0 ? new[] { new Reply(BattleId.RequestMapIDAck).Int32(0) } : EnterBattle(r, map, hero);
            };

            // guild
            Game[Social.requestRecommendGuilds_Req] = r => Mine(r, (me, s) => new[] { GuildList(Social.requestRecommendGuildsAck, me, "") });
            Game[Social.requestSearchGuilds_Req] = r => Mine(r, (me, s) => new[] { GuildList(Social.requestSearchGuildsAck, me, r.String()) });
            Game[Social.requestPointGuild_Req] = r => Mine(r, (me, s) =>
            {
                Guild g = FindGuild(r.Int32());
                return new[] { GuildInfo(new Reply(Social.requestPointGuildAck).Byte(g == null ? (byte)1 : (byte)0), g ?? new Guild()) };
            });
            Game[Social.requestMyGuild_Req] = r => Mine(r, (me, s) =>
            {
                Guild g = GuildOf(me.UserID);
                if (g == null)
                {
                    return new[] { new Reply(Social.requestMyGuildAck).Byte(1) };
                }
                return new[] { GuildInfo(new Reply(Social.sendGuildInfo), g), new Reply(Social.requestMyGuildAck).Byte(0) };
            });
            Game[Social.createGuild_Req] = r => Mine(r, (me, s) =>
            {
                Reply note = Short(r, GuildGold, 0);
                if (note != null)
                {
                    return new[] { note, new Reply(Social.createGuildAck).Byte(1) };
                }
                Guild g = CreateGuild(me, r.String());
                if (g == null)
                {
                    return new[] { new Reply(Social.createGuildAck).Byte(1) };   // the name is taken
                }
                return new[] { AddGoldGem(r, -GuildGold, 0), GuildInfo(new Reply(Social.sendGuildInfo), g), new Reply(Social.createGuildAck).Byte(0) };
            });
            Game[Social.applyJoinGuild_Req] = r => Mine(r, (me, s) =>
            {
                int id = r.Int32();
                Guild g = ApplyGuild(me, id);
                return new[] { new Reply(Social.applyJoinGuildAck).Byte(g == null ? (byte)1 : (byte)0).Int32(id) };
            });
            Game[Social.agreeApplyMember_Req] = r => MyGuild(r, (me, g, id) =>
            {
                lock (Guilds)
                {
                    if (g.Applicants.Remove(id) && GuildOf(id) == null)
                    {
                        g.Members.Add(new GuildMember { UserID = id, Job = 1 });
                    }
                }
                return new Reply(Social.agreeApplyMemberAck).Byte(0).Int64(id);
            });
            Game[Social.denyApplyMember_Req] = r => MyGuild(r, (me, g, id) =>
            {
                lock (Guilds) g.Applicants.Remove(id);
                return new Reply(Social.denyApplyMemberAck).Byte(0).Int64(id);
            });
            Game[Social.upgradeGuidlMember_Req] = r => MyGuild(r, (me, g, id) => { SetJob(g, id, 2); return null; });
            Game[Social.degradeGuildMember_Req] = r => MyGuild(r, (me, g, id) => { SetJob(g, id, 1); return null; });
            Game[Social.transferGuildMember_Req] = r => MyGuild(r, (me, g, id) =>
            {
                SetJob(g, id, 3);
                SetJob(g, me.UserID, 1);
                return null;
            });
            Game[Social.kickGuildMember_Req] = r => MyGuild(r, (me, g, id) =>
            {
                lock (Guilds) g.Members.RemoveAll(m => m.UserID == id);
                return null;
            });
            Game[Social.changeGuildSet_Req] = r => Mine(r, (me, s) =>
            {
                string announcement = r.String();
                int applyType = r.Int32();
                int limitType = r.Int32();
                Guild g = GuildOf(me.UserID);
                if (g == null)
                {
                    return new[] { new Reply(Social.changeGuildSetAck).Byte(1) };
                }
                lock (Guilds)
                {
                    g.Announcement = announcement;
                    g.ApplyType = (short)applyType;
                    g.LimitType = (byte)limitType;
                }
                return new[] { GuildInfo(new Reply(Social.sendGuildInfo), g), new Reply(Social.changeGuildSetAck).Byte(0) };
            });
        }

        // ---- what a player keeps ----

        public SocialData SocialOf(long userID)
        {
            lock (mSocial)
            {
                SocialData s;
                if (!mSocial.TryGetValue(userID, out s))
                {
                    s = new SocialData();
                    mSocial[userID] = s;
                    s.Mails.Add(NewMail(0, "System", MailSystem, "Welcome-Welcome to the game-0-0",
                        "Welcome to the game! Friends, mail, chat and guilds are in town."));
                    Mail gift = NewMail(0, "System", MailReward, "Welcome gift-Gold to start with-" + GoldItem + "-0",
                        WelcomeGold + " gold to start with.");
                    gift.Item = GoldItem;
                    gift.Count = WelcomeGold;
                    s.Mails.Add(gift);
                }
                return s;
            }
        }

        // Puts a mail into a player's mailbox (a friend's gift, a friend request, a note) and shows it if they are online.
        public Mail SendMail(long toUserID, Account from, byte type, string data, string content)
        {
            SocialData s = SocialOf(toUserID);
            Mail m = NewMail(from == null ? 0 : from.UserID, from == null ? "System" : Name(from), type, data, content);
            lock (mSocial) s.Mails.Add(m);
            Push(toUserID, MailData(new Reply(Social.AddNewMsg), m, from));
            Push(toUserID, NewMailCount(1));
            return m;
        }

        // New mail for the main menu's badge: RefreshMsgListAck(no mail, -count) (the client adds a time index <= 0 to its count).
        private static Reply NewMailCount(int count)
        {
            return new Reply(Social.RefreshMsgListAck).Int16(0).Int64(-count);
        }

        public Account FindAccountByName(string name)
        {
            lock (Accounts)
            {
                foreach (Account a in Accounts.Values)
                {
                    if (a.DisName == name || a.Name == name)
                    {
                        return a;
                    }
                }
                return null;
            }
        }

        private Mail NewMail(long from, string fromName, byte type, string data, string content)
        {
            lock (mSocial)
            {
                return new Mail { Id = ++mNextMailID, From = from, FromName = fromName, Type = type, Data = data, Content = content };
            }
        }

        private Mail TakeMail(SocialData s, long id)
        {
            lock (mSocial)
            {
                Mail m = s.Mails.Find(x => x.Id == id);
                if (m != null)
                {
                    s.Mails.Remove(m);
                }
                return m;
            }
        }

        private Reply[] MailAck(short ack, SocialData s, long id)
        {
            Mail m = TakeMail(s, id);
            return new[] { new Reply(ack).Int32(m == null ? 1 : 0).Int64(id) };
        }

        // A gift or reward taken from the mail gives what it holds: gold (the new gold and gems) or the item (into the
        // storage, gotPowerItem).
        private Reply[] TakeGift(Request r, short ack, SocialData s, long id)
        {
            Mail m = TakeMail(s, id);
            if (m == null || m.Count == 0)
            {
                return new[] { new Reply(ack).Int32(m == null ? 1 : 0).Int64(id) };
            }
            Reply given = m.Item == GoldItem ? AddGoldGem(r, m.Count, 0)
                : new Reply(StorageId.gotPowerItem).Int32(m.Item).Int32(StoragePut(r, m.Item, m.Count, 8)).Int32(8).Int32(1);
            return new[] { given, new Reply(ack).Int32(0).Int64(id) };
        }

        // A friend request: a mail to the other player and, when on line, a chat line (type 20, the mail's id) to tap.
        // Only their answer (AgreeFriend) makes the two friends; a player who blocked the asker gets nothing.
        public Reply[] AddFriend(Account me, Account other)
        {
            if (other == null || other.UserID == me.UserID)
            {
                return new[] { new Reply(Social.AddFriendAck).Byte(AddFriendNoPlayer) };
            }
            SocialData theirs = SocialOf(other.UserID);
            lock (mSocial)
            {
                if (theirs.Friends.Contains(me.UserID))
                {
                    return new[] { new Reply(Social.AddFriendAck).Byte(AddFriendAlready) };
                }
                if (theirs.Blocks.Contains(me.UserID) || theirs.Mails.Exists(x => x.Type == MailFriendRequest && x.From == me.UserID))
                {
                    return new[] { new Reply(Social.AddFriendAck).Byte(AddFriendAdded) };
                }
            }
            Mail m = SendMail(other.UserID, me, MailFriendRequest, "Friend-" + Name(me) + "-0-0", Name(me) + " wants to be your friend.");
            Push(other.UserID, new Reply(Social.Chat).Byte(0).Byte(20).Int64(me.UserID).String(Name(me)).String(m.Id.ToString()));
            return new[] { new Reply(Social.AddFriendAck).Byte(AddFriendAdded) };
        }

        // A player agrees to the friend request of that mail: both list each other (the asker sees it when on line).
        public Reply[] AgreeFriend(Account me, long mailID)
        {
            Mail m = TakeMail(SocialOf(me.UserID), mailID);
            Account other = m != null && m.Type == MailFriendRequest ? FindAccount(m.From) : null;
            if (other == null)
            {
                return new[] { new Reply(Social.FriendMsgAgreeAck).Int32(1).Int64(mailID) };
            }
            lock (mSocial)
            {
                List<long> mine = SocialOf(me.UserID).Friends, theirs = SocialOf(other.UserID).Friends;
                if (!mine.Contains(other.UserID)) mine.Add(other.UserID);
                if (!theirs.Contains(me.UserID)) theirs.Add(me.UserID);
            }
            Push(other.UserID, FriendData(new Reply(Social.AddNewFriend), me.UserID));
            return new[] { new Reply(Social.FriendMsgAgreeAck).Int32(0).Int64(mailID), FriendData(new Reply(Social.AddNewFriend), other.UserID) };
        }

        // A player enters a map asking friends: each friend on line gets a chat line (type 21, the map's id) to tap and
        // follow (EnterFriendMap.EnterMap with the player's id as the battle's).
        public void InviteFriends(Account me, int mapID)
        {
            long[] friends;
            lock (mSocial) friends = SocialOf(me.UserID).Friends.ToArray();
            foreach (long id in friends)
            {
                Push(id, new Reply(Social.Chat).Byte(0).Byte(21).Int64(me.UserID).String(Name(me)).String(mapID.ToString()));
            }
        }

        private void Unfriend(long a, long b)
        {
            lock (mSocial)
            {
                SocialOf(a).Friends.Remove(b);
                SocialOf(b).Friends.Remove(a);
            }
        }

        private Reply[] Block(Account me, long id)
        {
            SocialData s = SocialOf(me.UserID);
            lock (mSocial)
            {
                if (s.Blocks.Contains(id) || FindAccount(id) == null)
                {
                    return new Reply[0];
                }
                s.Blocks.Add(id);
            }
            return new[] { BlockData(new Reply(Social.AddNewBlock), id) };
        }

        // Chat(channel, text): 0 world, 1 guild, 2 private ("/name text"), 3 room; each listener gets Chat(channel, message)
        // unless they blocked the speaker.
        private Reply[] Chat(Account me, byte channel, string text)
        {
            if (channel == 2)
            {
                string body = text.StartsWith("/") ? text.Substring(1) : text;
                int space = body.IndexOf(' ');
                string toName = space < 0 ? body : body.Substring(0, space);
                string message = space < 0 ? "" : body.Substring(space + 1);
                Account to = FindAccountByName(toName);
                if (to == null)
                {
                    return null;
                }
                if (!Blocks(to.UserID, me.UserID))
                {
                    Push(to.UserID, ChatReply(channel, me.UserID, Name(me), message));
                }
                return new[] { ChatReply(channel, me.UserID, Name(to), message) };
            }
            Guild guild = channel == 1 ? GuildOf(me.UserID) : null;
            if (channel == 1 && guild == null)
            {
                return null;
            }
            foreach (Session session in GameSessions())
            {
                if (session.Account.UserID == me.UserID || Blocks(session.Account.UserID, me.UserID))
                {
                    continue;
                }
                if (guild == null || GuildOf(session.Account.UserID) == guild)
                {
                    session.Send(ChatReply(channel, me.UserID, Name(me), text));
                }
            }
            return new[] { ChatReply(channel, me.UserID, Name(me), text) };
        }

        // Whether a player has blocked another: their chat lines don't reach them.
        private bool Blocks(long userID, long blocked)
        {
            lock (mSocial) return SocialOf(userID).Blocks.Contains(blocked);
        }

        private static Reply ChatReply(byte channel, long userID, string name, string message)
        {
            return new Reply(Social.Chat).Byte(channel).Byte(channel).Int64(userID).String(name).String(message);
        }

        // ---- guilds ----

        public Guild CreateGuild(Account chairman, string name)
        {
            lock (Guilds)
            {
                if (Guilds.Exists(g => g.Name == name) || GuildOf(chairman.UserID) != null)
                {
                    return null;
                }
                Guild guild = new Guild { Id = ++mNextGuildID, Name = name };
                guild.Members.Add(new GuildMember { UserID = chairman.UserID, Job = 3 });
                Guilds.Add(guild);
                return guild;
            }
        }

        // A player asks to join a guild; its members who are online see the guild with the new applicant.
        public Guild ApplyGuild(Account a, int guildID)
        {
            Guild g;
            lock (Guilds)
            {
                g = FindGuild(guildID);
                if (g == null)
                {
                    return null;
                }
                if (!g.Applicants.Contains(a.UserID))
                {
                    g.Applicants.Add(a.UserID);
                }
            }
            PushGuild(g, a.UserID);
            return g;
        }

        public Guild FindGuild(int id)
        {
            lock (Guilds) return Guilds.Find(g => g.Id == id);
        }

        public Guild GuildOf(long userID)
        {
            lock (Guilds) return Guilds.Find(g => g.Members.Exists(m => m.UserID == userID));
        }

        private void SetJob(Guild g, long userID, byte job)
        {
            lock (Guilds)
            {
                GuildMember m = g.Members.Find(x => x.UserID == userID);
                if (m != null)
                {
                    m.Job = job;
                }
            }
        }

        // A request from a guild member about another player (userID): the change, then the guild as it is now.
        private Reply[] MyGuild(Request r, Func<Account, Guild, long, Reply> change)
        {
            return Mine(r, (me, s) =>
            {
                long id = r.Int64();
                Guild g = GuildOf(me.UserID);
                if (g == null)
                {
                    return null;
                }
                Reply ack = change(me, g, id);
                PushGuild(g, me.UserID);
                Reply info = GuildInfo(new Reply(Social.sendGuildInfo), g);
                return ack == null ? new[] { info } : new[] { info, ack };
            });
        }

        // Sends the guild as it is now to its online members other than 'except'.
        private void PushGuild(Guild g, long except)
        {
            List<long> ids = new List<long>();
            lock (Guilds)
            {
                foreach (GuildMember m in g.Members)
                {
                    if (m.UserID != except)
                    {
                        ids.Add(m.UserID);
                    }
                }
            }
            foreach (long id in ids)
            {
                Push(id, GuildInfo(new Reply(Social.sendGuildInfo), g));
            }
        }

        private Reply GuildList(short id, Account me, string keyword)
        {
            List<Guild> found = new List<Guild>();
            lock (Guilds)
            {
                foreach (Guild g in Guilds)
                {
                    if (found.Count < 20 && g.Name.Contains(keyword))
                    {
                        found.Add(g);
                    }
                }
            }
            Reply reply = new Reply(id).Byte(0).Int16((short)found.Count);
            foreach (Guild g in found)
            {
                lock (Guilds)
                {
                    reply.Int32(g.Id).String(g.Name).String(ChairmanName(g)).Int32(g.Members.Count)
                        .Byte(g.Applicants.Contains(me.UserID) ? (byte)1 : (byte)0);
                }
            }
            return reply;
        }

        private string ChairmanName(Guild g)
        {
            GuildMember chairman = g.Members.Find(m => m.Job == 3);
            return chairman == null ? "" : Name(FindAccount(chairman.UserID));
        }

        // GuildFullInfo(id, level, guildInfo(level, maxMember), name, chairmanName, limitType, applyType, exp,
        //               announcement, challengeScore, pvpScore, members[], applyMembers[])
        private Reply GuildInfo(Reply reply, Guild g)
        {
            lock (Guilds)
            {
                reply.Int32(g.Id).Byte(1).Byte(1).Byte(20).String(g.Name ?? "").String(ChairmanName(g)).Byte(g.LimitType)
                    .Int16(g.ApplyType).Int32(0).String(g.Announcement).Int32(0).Int32(0);
                reply.Int16((short)g.Members.Count);
                foreach (GuildMember m in g.Members)
                {
                    GuildMemberData(reply, m.UserID, m.Job);
                }
                reply.Int16((short)g.Applicants.Count);
                foreach (long id in g.Applicants)
                {
                    GuildMemberData(reply, id, 1);
                }
                return reply;
            }
        }

        // GuildMemberInfo(userID, name, job, sumLevel (the heroes' levels added), isOnline, pvpScore, challengeScore, memberFs)
        private void GuildMemberData(Reply reply, long userID, byte job)
        {
            Account a = FindAccount(userID);
            int sum = 0;
            for (int i = 0; a != null && i < a.Heroes.Count; i++)
            {
                sum += HeroLevel(a, a.Heroes[i]);
            }
            reply.Int64(userID).String(Name(a)).Byte(job).Int16((short)sum)
                .Byte(IsOnline(userID) ? (byte)1 : (byte)0).Int32(0).Int32(0).Int32(0);
        }

        // ---- plumbing ----

        // Runs a row for the account logged in on the request's session (no answer before a login).
        private Reply[] Mine(Request r, Func<Account, SocialData, Reply[]> row)
        {
            Account me = r.Session.Account;
            return me == null ? null : row(me, SocialOf(me.UserID));
        }

        private List<Session> GameSessions()
        {
            List<Session> list = new List<Session>();
            lock (mSessions)
            {
                foreach (Session s in mSessions)
                {
                    if (s.Role == "game" && s.Account != null)
                    {
                        list.Add(s);
                    }
                }
            }
            return list;
        }

        private bool IsOnline(long userID)
        {
            return GameSessions().Exists(s => s.Account.UserID == userID);
        }

        // Sends a message to a player's open game connections (a friend who is online).
        private void Push(long userID, Reply reply)
        {
            foreach (Session s in GameSessions())
            {
                if (s.Account.UserID == userID)
                {
                    try
                    {
                        s.Send(reply);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private static string Name(Account a)
        {
            return a == null ? "" : string.IsNullOrEmpty(a.DisName) ? a.Name : a.DisName;
        }

        // FrieldData(id, name, heroID, faceID, bestLevel, bestMap, online, msgCount, playerFs)
        private Reply FriendData(Reply reply, long userID)
        {
            Account a = FindAccount(userID);
            (int Hero, int Face, int Level, int Map) shown = PlayerShown(a);
            return reply.Int64(userID).String(Name(a)).Byte((byte)shown.Hero).Byte((byte)shown.Face).Byte((byte)shown.Level).Byte((byte)shown.Map)
                .Byte(IsOnline(userID) ? (byte)1 : (byte)0).Int16(0).Int32(Strength(a));
        }

        // BlockData(id, name, heroID, faceID)
        private Reply BlockData(Reply reply, long userID)
        {
            Account a = FindAccount(userID);
            (int Hero, int Face, int Level, int Map) shown = PlayerShown(a);
            return reply.Int64(userID).String(Name(a)).Int32(shown.Hero).Int32(shown.Face);
        }

        // MsgData(id, fromUserID, type, heroID, faceID, bestLevel, bestMap, fromName, data)
        private Reply MailData(Reply reply, Mail m, Account from)
        {
            (int Hero, int Face, int Level, int Map) shown = PlayerShown(from);
            return reply.Int64(m.Id).Int64(m.From).Byte(m.Type).Byte((byte)shown.Hero).Byte((byte)shown.Face).Byte((byte)shown.Level)
                .Byte((byte)shown.Map).String(m.FromName).String(m.Data);
        }
    }
}
