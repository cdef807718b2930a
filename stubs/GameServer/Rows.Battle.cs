// Stand-in for the game's server: the reply rows for job 17 (world map: map progress, random map, map bonus, entering a map) and job 18 (the battle).
using System.Collections.Generic;

namespace GameServer
{
    public partial class Stand
    {
        public static class BattleId
        {
            // Message ids the client reads (Message.ClientHandle.OnMessage).
            public const short askForMapProgressAck = 8;
            public const short heroMapProgressChange = 62;
            public const short getMapBonusAck = 63;
            public const short heroExpChange = 70;
            public const short RequestMapIDAck = 87;
            public const short EnterMapAck = 88;
            public const short EndBattle = 89;
            public const short Collect = 91;
            public const short ObjectAppear = 97;
            public const short LootItem = 106;
            public const short onHit = 109;
            public const short upDataHpInfo = 111;
            public const short ObjectDeath = 171;
            public const short goldGemChanged = 165;

            // Request ids (Message.Server).
            public const short askForMapProgress = 22;
            public const short EnterMapEx = 24;
            public const short DamageSelf = 34;
            public const short CollectReq = 35;
            public const short RequestMapID = 37;
            public const short EnterMap = 38;
            public const short PlayerMove = 39;
            public const short borcastUseSkill = 46;
            public const short useSkill = 47;
            public const short revive_SelfUseItem = 77;
            public const short revive_SaveTeam = 78;
            public const short getMapBonus = 90;
            public const short clickEndBattle = 91;
            public const short worldEnter = 138;
        }

        // The battle every map holds: the player's object id, where the hero starts, and one monster
        // {prefab under Monster/, object id, x, y}; each skill that reaches it answers the next hit row
        // {damage, hit points after (0-100)}; the last row kills it and drops its loot (prefab under Bonus/).
        public const int BattlePlayerID = 10001;
        public const float BattleStartX = 0f, BattleStartY = 0f;
        public const string BattleMonster = "Goblin";
        public const short BattleMonsterID = 1;
        public const float BattleMonsterX = 2f, BattleMonsterY = 0f;
        public static readonly int[][] BattleHits = { new[] { 60, 40 }, new[] { 40, 0 } };
        public const string BattleLoot = "Gold";
        public const short BattleLootID = 2;
        // The end of the battle: gold, and the hero's level, experience and the next level's experience.
        public const int BattleGold = 50;
        public static readonly int[] BattleExp = { 1, 80, 100 };

        // What a session's battle has reached: the map, hits taken by the monster, the hero's last position.
        private class BattleState
        {
            public int MapID;
            public int Hits;
            public float X = BattleStartX, Y = BattleStartY;
        }

        private readonly Dictionary<Session, BattleState> mBattles = new Dictionary<Session, BattleState>();
        private readonly Dictionary<long, int> mMapProgress = new Dictionary<long, int>();     // user id -> the furthest map open (Rows.Login's MapProgress at first)

        private void RowsBattle()
        {
            // job 17: the world map
            Game[BattleId.askForMapProgress] = r => new[] { new Reply(BattleId.askForMapProgressAck) };
            Game[BattleId.RequestMapID] = r => { r.Int32(); return new[] { new Reply(BattleId.RequestMapIDAck).Int32(r.Int32()) }; };
            Game[BattleId.getMapBonus] = r => new[] { new Reply(BattleId.getMapBonusAck).Int32(0).Int32(r.Int32()).Int32(r.Int32()) };
            Game[BattleId.EnterMap] = r => { r.String(); return EnterBattle(r, r.Int32()); };
            Game[BattleId.EnterMapEx] = r => EnterBattle(r, 0);
            Game[BattleId.worldEnter] = r => null;

            // job 18: the battle
            Game[BattleId.PlayerMove] = BattleMove;
            Game[BattleId.borcastUseSkill] = r => null;
            Game[BattleId.useSkill] = BattleHit;
            Game[BattleId.CollectReq] = BattleCollect;
            Game[BattleId.DamageSelf] = r => new[] { new Reply(BattleId.upDataHpInfo).Int16((short)BattlePlayerID).Int32(r.Int32()) };
            Game[BattleId.revive_SelfUseItem] = r => new[] { new Reply(BattleId.upDataHpInfo).Int16(r.Int16()).Int32(100) };
            Game[BattleId.revive_SaveTeam] = Game[BattleId.revive_SelfUseItem];
            Game[BattleId.clickEndBattle] = r => { EndBattleState(r.Session); return null; };
        }

        private BattleState Battle(Session session)
        {
            lock (mBattles)
            {
                BattleState b;
                if (!mBattles.TryGetValue(session, out b))
                {
                    mBattles[session] = b = new BattleState();
                }
                return b;
            }
        }

        private void EndBattleState(Session session)
        {
            lock (mBattles)
            {
                mBattles.Remove(session);
            }
        }

        // EnterMap(name, mapID, heroID, friendOnly, requestFriend) / EnterMapEx(name, mapName, heroID) ->
        // EnterMapAck(time, playerID, x, y, maxHP, maxMP, move, ObjInitInfo[], team -1), then the monster appears:
        // ObjectAppear(name, angle, id, type, flag, x, y, speed, hp, active, spawner, round, wave)
        private Reply[] EnterBattle(Request r, int mapID)
        {
            EndBattleState(r.Session);
            Battle(r.Session).MapID = mapID;
            return new[]
            {
                new Reply(BattleId.EnterMapAck).Single(0f).Int32(BattlePlayerID).Single(BattleStartX).Single(BattleStartY)
                    .Int32(100).Int32(100).Single(6.5f).Int16(0).Int32(-1),
                new Reply(BattleId.ObjectAppear).String(BattleMonster).Single(180f).Int16(BattleMonsterID).Byte(1).Byte(0)
                    .Single(BattleMonsterX).Single(BattleMonsterY).Int32(0).Int32(100).Byte(1).Int32(0).Int32(1).Int32(1),
            };
        }

        // PlayerMove(time, x[], y[]): the hero's way; its last point is where the loot falls.
        private Reply[] BattleMove(Request r)
        {
            r.Single();
            short n = r.Int16();
            float x = 0f;
            for (int i = 0; i < n; i++)
            {
                x = r.Single();
            }
            short m = r.Int16();
            float y = 0f;
            for (int i = 0; i < m; i++)
            {
                y = r.Single();
            }
            if (n > 0 && m > 0)
            {
                BattleState b = Battle(r.Session);
                b.X = x;
                b.Y = y;
            }
            return null;
        }

        // useSkill(skillID, serial, x, y, targetID, animeIndex, flag) -> onHit(attacker, targets[], serial, damage[], hp[], font[], crit[]);
        // after the last hit row: ObjectDeath(uid, id, kind) and LootItem(name, id, x, y, toX, toY) at the hero's feet.
        private Reply[] BattleHit(Request r)
        {
            r.Int32();
            int serial = r.Int32();
            BattleState b = Battle(r.Session);
            if (b.Hits >= BattleHits.Length)
            {
                return null;
            }
            int[] row = BattleHits[b.Hits++];
            List<Reply> replies = new List<Reply>();
            replies.Add(new Reply(BattleId.onHit).Int16((short)BattlePlayerID).Int16s(BattleMonsterID).Int32(serial)
                .Int32s(row[0]).Int32s(row[1]).Int32s(0).Int32s(0));
            if (b.Hits == BattleHits.Length)
            {
                replies.Add(new Reply(BattleId.ObjectDeath).Int32(0).Int32(BattleMonsterID).Int32(0));
                replies.Add(new Reply(BattleId.LootItem).String(BattleLoot).Int32(BattleLootID)
                    .Single(BattleMonsterX).Single(BattleMonsterY).Single(b.X).Single(b.Y));
            }
            return replies.ToArray();
        }

        // Collect(objectID, type, count, perOrValue) -> Collect(uid, objectID, type); the loot was the battle's last:
        // EndBattle(uid, WinData[], WeaponData[], gold, items[], items[]) with the player's result, then the rewards:
        // heroExpChange(hero, level, exp, maxExp), the gold (the shop's account, Rows.TavernShop) and the next map open.
        private Reply[] BattleCollect(Request r)
        {
            int id = r.Int32();
            int type = r.Int32();
            Account a = r.Session.Account;
            Reply collect = new Reply(BattleId.Collect).Int32(0).Int32(id).Int32(type);
            if (id != BattleLootID || a == null)
            {
                return new[] { collect };
            }
            int hero = a.Heroes.Count > 0 ? a.Heroes[0] : 1;
            // WinData: name, userID, heroID, face, heroCount, fs, level, exp, maxExp, killed, mapID, friends[], weaponIDs[], boxes[]
            Reply end = new Reply(BattleId.EndBattle).Int32(0).Int16(1)
                .String(a.DisName).Int64(a.UserID).Int32(hero).Byte(1).Byte((byte)a.Heroes.Count).Int32(0)
                .Int32(BattleExp[0]).Int32(BattleExp[1]).Int32(BattleExp[2]).Int32(1).Int32(Battle(r.Session).MapID).Int32s().Int32s().Int32s(AccountBoxes);
            AccountWeapons(end, a);   // the boxes and the four weapons the account screen shows (Rows.ArmorTalent.cs)
            end.Int32(BattleGold).Int32s().Int32s();
            Reply exp = new Reply(BattleId.heroExpChange).Int32(hero).Int32(BattleExp[0]).Int32(BattleExp[1]).Int32(BattleExp[2]);
            TavernShopAccount money = TavernShopOf(r);
            Reply gold;
            lock (money)
            {
                money.Gold += BattleGold;
                gold = new Reply(BattleId.goldGemChanged).Int32(money.Gold).Int32(money.Gem);
            }
            int open;
            lock (mMapProgress)
            {
                if (!mMapProgress.TryGetValue(a.UserID, out open))
                {
                    open = MapProgress;
                }
                open = System.Math.Max(open, Battle(r.Session).MapID + 1);
                mMapProgress[a.UserID] = open;
            }
            Reply progress = new Reply(BattleId.heroMapProgressChange).Int32(hero).Int32(open);
            return new[] { collect, end, exp, gold, progress };
        }
    }
}
