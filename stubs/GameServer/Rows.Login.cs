// Stand-in for the game's server: the reply rows for job 1 (start, pick a server, log in, new player name) and buying a hero.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Stand
    {
        // Message ids the client reads (Message.ClientHandle.OnMessage).
        public const short ID_Heart = 19;
        public const short ID_buyHeroAck = 29;
        public const short ID_LoginAck = 84;
        public const short ID_playerEquipInit = 130;
        public const short ID_playerHeroInit = 136;
        public const short ID_playerHeroSkin = 137;
        public const short ID_InitNameAck = 149;
        public const short ID_Version = 233;
        public const short ID_ServerInfos = 277;
        public const short ID_checkNameExistAck = 279;
        public const short ID_sendTimeLimitData = 331;
        public const short ID_LevelGiftInit = 334;
        public const short ID_sendUserFinishGuide = 313;
        public const short ID_playerExtraInfo = 236;

        // Request ids (Message.Server).
        public const short ID_Login = 30;
        public const short ID_Heart_Req = 33;
        public const short ID_buyHero = 55;
        public const short ID_InitName = 95;
        public const short ID_checkNameExist = 164;
        public const short ID_LoginGuest = 205;
        public const short ID_RequestExtraData = 167;

        // What every account's login data says of the guide steps done and the heroes' map progress (a new player: 0 and 1).
        public int FinishGuide = 0;
        public int MapProgress = 1;
        // The note the Version message carries: shown before the login when not empty.
        public string Note = "";

        private void RowsLogin()
        {
            // main server: the version, then the list of game servers
            Main[Connected] = r => new[] { Version() };
            Main[ID_Login] = r => new[] { ServerList() };
            Main[ID_LoginGuest] = Main[ID_Login];
            Main[ID_Heart_Req] = r => new[] { new Reply(ID_Heart) };

            // game server
            Game[Connected] = r => new[] { Version() };
            Game[ID_Login] = Login;
            Game[ID_LoginGuest] = Login;
            Game[ID_Heart_Req] = r => new[] { new Reply(ID_Heart) };
            Game[ID_checkNameExist] = r => new[] { new Reply(ID_checkNameExistAck).Byte(NameTaken(r.String()) ? (byte)1 : (byte)0) };   // 0: the name is free
            Game[ID_InitName] = InitName;
            Game[ID_buyHero] = BuyHero;

            // sent by the client after LoginAck; other jobs answer it too: playerExtraInfo(guildID, onlineTime,
            // onlineBonusGotCount) goes first (no guild, just online, no online bonus taken)
            Func<Request, Reply[]> before;
            Game.TryGetValue(ID_RequestExtraData, out before);
            Game[ID_RequestExtraData] = r =>
            {
                List<Reply> replies = new List<Reply>();
                replies.Add(new Reply(ID_playerExtraInfo).Int32(0).Int32(0).Int32(0));
                if (before != null)
                {
                    replies.AddRange(before(r) ?? new Reply[0]);
                }
                return replies.ToArray();
            };
        }

        // Whether an account the stand-in holds has that display name.
        private bool NameTaken(string name)
        {
            lock (Accounts)
            {
                foreach (Account account in Accounts.Values)
                {
                    if (account.DisName == name)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        // Version(version, note): 0 is never newer than the client's; an empty note goes on to log in.
        private Reply Version()
        {
            return new Reply(ID_Version).Int32(0).String(Note);
        }

        // ServerInfos: name, id, ip bytes, port, version, playerPer (4 = closed)
        private Reply ServerList()
        {
            return new Reply(ID_ServerInfos).Int16(1)
                .String("Local").Int16(1).Bytes(127, 0, 0, 1).Int16((short)GamePort).Int16(0).Byte(1);
        }

        // Login(platform, name, password); "reconnect" sends the user id as the name.
        private Reply[] Login(Request r)
        {
            string platform = r.String();
            string name = r.String();
            string password = r.String();
            if (platform == "reconnect")
            {
                long userID;
                Account old = long.TryParse(name, out userID) ? FindAccount(userID) : null;
                if (old == null)
                {
                    return new[] { LoginAck(0, new Account()) };
                }
                r.Session.Account = old;
                return new[] { LoginAck(1, old) };
            }
            Account account = FindAccount(name) ?? NewAccount(name, password);
            r.Session.Account = account;
            Reply[] replies = new Reply[account.Heroes.Count + 7];
            replies[0] = LoginAck(1, account);
            replies[1] = EquipInit(account, 0);
            replies[2] = HeroInit(account);
            for (int i = 0; i < account.Heroes.Count; i++)
            {
                replies[3 + i] = new Reply(ID_playerHeroSkin).Int32(account.Heroes[i]).Int32s(1);
            }
            replies[replies.Length - 4] = new Reply(ID_sendUserFinishGuide).Int32(FinishGuide);
            replies[replies.Length - 3] = new Reply(ID_sendTimeLimitData).Int32s().Bytes();   // no time-limited bonus
            RewardsAccount rewards = RewardsOf(account.UserID);
            lock (rewards)
            {
                replies[replies.Length - 2] = new Reply(ID_LevelGiftInit).Int16s(rewards.LevelGifts.ToArray());   // the level gifts taken (Rows.Rewards.cs)
            }
            replies[replies.Length - 1] = new Reply(ID_playerHeroSkin).Int32(0).Int32s();   // hero 0: login data done
            return replies;
        }

        // LoginAck(result, userID, email, disName, name, password, gold, gem, lootSlot, powerSlot, petSlot, stuffSlot,
        //          ventureMap, exclusiveMap, selectedHero, movieData[])
        private static Reply LoginAck(byte result, Account a)
        {
            int selected = a.Heroes.Count > 0 ? SelectedHero(a) : 0;
            return new Reply(ID_LoginAck).Byte(result).Int64(a.UserID).String("").String(a.DisName)
                .String(a.Name).String(a.Password).Int32(1000).Int32(100).Int32(a.LootSlots).Int32(10).Int32(a.PetSlots).Int32(20)
                .Int32(1).Int32(1).Int32(selected).Int64s();
        }

        // playerEquipInit(id[], equipID[], level[], position[], isNew[], hole1..4[], rune1..4[], dps[]) for the account's equips
        // from index 'from' that are not gone (position 0 worn, 1 in the storage)
        private static Reply EquipInit(Account a, int from)
        {
            List<int> kept = new List<int>(), keptCfgs = new List<int>();
            for (int i = from; i < a.EquipIDs.Count; i++)
            {
                if (!a.Gone.Contains(a.EquipIDs[i]))
                {
                    kept.Add(a.EquipIDs[i]);
                    keptCfgs.Add(a.EquipCfgs[i]);
                }
            }
            int n = kept.Count;
            int[] ids = kept.ToArray();
            int[] cfgs = keptCfgs.ToArray();
            short[] level = new short[n];
            short[] zero16 = new short[n];
            byte[] zero8 = new byte[n];
            byte[] position = new byte[n];
            float[] dps = new float[n];
            for (int i = 0; i < n; i++)
            {
                level[i] = 1;
                position[i] = EquipPosition(a, ids[i]);
            }
            return new Reply(ID_playerEquipInit).Int32s(ids).Int32s(cfgs).Int16s(level).Bytes(position).Bytes(zero8)
                .Bytes(zero8).Bytes(zero8).Bytes(zero8).Bytes(zero8)
                .Int16s(zero16).Int16s(zero16).Int16s(zero16).Int16s(zero16).Singles(dps);
        }

        // playerHeroInit(heroIDs, level, exp, maxExp, equip1..4, talent1..4, battleItem1..2, mapProgress, curSkin, mapBonus):
        // the values InitNameAck gives a new hero (level 1, its weapon in equip2, skin 1), with the map progress the heroes
        // won and the chapters' bonuses they took (the stand's map progress at first; Rows.Battle.cs), the levels and
        // experience the heroes reached and the skins they wear (Rows.TavernShop.cs, Rows.Battle.cs), the weapons and
        // power items they wear (Rows.Storage.cs) and their talents (Rows.ArmorTalent.cs)
        private Reply HeroInit(Account a)
        {
            int n = a.Heroes.Count;
            int[] progress = new int[n], bonuses = new int[n];
            int[] levels = new int[n], exps = new int[n], bars = new int[n];
            int[] skins = new int[n];
            int[][] equips = { new int[n], new int[n], new int[n], new int[n] };
            int[][] talents = { new int[n], new int[n], new int[n], new int[n] };
            int[][] items = { new int[n], new int[n] };
            for (int i = 0; i < n; i++)
            {
                progress[i] = MapProgressOf(a.UserID, a.Heroes[i]);
                bonuses[i] = HeroMapBonuses(a.UserID, a.Heroes[i]);
                levels[i] = HeroLevel(a, a.Heroes[i]);
                skins[i] = HeroSkin(a, a.Heroes[i]);
                int[] worn = HeroEquips(a, i);
                int[] talent = HeroTalents(a, a.Heroes[i]);
                for (int k = 0; k < 4; k++)
                {
                    equips[k][i] = worn[k];
                    talents[k][i] = talent[k];
                }
                int[] power = HeroPowerItems(a, a.Heroes[i]);
                items[0][i] = power[0];
                items[1][i] = power[1];
                a.Exps.TryGetValue(a.Heroes[i], out exps[i]);
                bars[i] = LevelExp(levels[i]);
            }
            return new Reply(ID_playerHeroInit).Int32s(a.Heroes.ToArray()).Int32s(levels).Int32s(exps).Int32s(bars)
                .Int32s(equips[0]).Int32s(equips[1]).Int32s(equips[2]).Int32s(equips[3])
                .Int32s(talents[0]).Int32s(talents[1]).Int32s(talents[2]).Int32s(talents[3])
                .Int32s(items[0]).Int32s(items[1]).Int32s(progress).Int32s(skins).Int32s(bonuses);
        }

        // InitName(name, heroID) -> the hero's weapon, then InitNameAck(name, heroID, equipID, mapID of the first battle)
        private Reply[] InitName(Request r)
        {
            string name = r.String();
            int heroID = r.Int32();
            Account account = r.Session.Account ?? NewAccount("", "");
            r.Session.Account = account;
            account.DisName = name;
            int equip = account.AddHero(heroID);
            return new[]
            {
                EquipInit(account, account.EquipIDs.Count - 1),
                new Reply(ID_InitNameAck).String(name).Int32(heroID).Int32(equip).Int32(1),
            };
        }

        // buyHero(buyType, heroID) -> the hero's weapon, then buyHeroAck(result 0, heroID, buyType, equipID)
        private Reply[] BuyHero(Request r)
        {
            int buyType = r.Int32();
            int heroID = r.Int32();
            Account account = r.Session.Account ?? NewAccount("", "");
            r.Session.Account = account;
            int equip = account.AddHero(heroID);
            lock (mMapProgress)
            {
                mMapProgress[(account.UserID, heroID)] = 1;   // as buyHeroAck starts the hero
            }
            return new[]
            {
                EquipInit(account, account.EquipIDs.Count - 1),
                new Reply(ID_buyHeroAck).Int32(0).Int32(heroID).Int32(buyType).Int32(equip),
            };
        }
    }
}
