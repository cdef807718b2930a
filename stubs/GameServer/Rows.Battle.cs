// Stand-in for the game's server: the reply rows for job 17 (world map: map progress, random map, map bonus, entering a map) and job 18 (the battle).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Stand
    {
        public static class BattleId
        {
            // Message ids the client reads (Message.ClientHandle.OnMessage).
            public const short askForMapProgressAck = 8;
            public const short battleVaule = 13;
            public const short renascence = 43;
            public const short CastSelfRelifItem = 45;
            public const short CastTeamRelifItem = 46;
            public const short heroMapProgressChange = 62;
            public const short getMapBonusAck = 63;
            public const short heroExpChange = 70;
            public const short RequestMapIDAck = 87;
            public const short EnterMapAck = 88;
            public const short EndBattle = 89;
            public const short Collect = 91;
            public const short ObjectMove = 96;
            public const short ObjectAppear = 97;
            public const short LootItem = 106;
            public const short onHit = 109;
            public const short upDataCD = 110;
            public const short upDataHpInfo = 111;
            public const short upDataMPInfo = 112;
            public const short upDataExpInfo = 113;
            public const short upDataLevelInfo = 114;
            public const short OnObjectUseSkill = 117;
            public const short OnAddBuff = 123;
            public const short OnDeleteBuff = 124;
            public const short mapBonusInit = 133;
            public const short goldGemChanged = 165;
            public const short ObjectDeath = 171;
            public const short sendBossBonus = 337;
            public const short sendBossBonusOnce = 338;

            // Request ids (Message.Server).
            public const short askForMapProgress = 22;
            public const short EnterMapEx = 24;
            public const short DamageSelf = 34;
            public const short CollectReq = 35;
            public const short RequestMapID = 37;
            public const short EnterMap = 38;
            public const short PlayerMove = 39;
            public const short SpecialMove = 40;
            public const short borcastUseSkill = 46;
            public const short useSkill = 47;
            public const short useItem = 50;
            public const short revive_SelfUseItem = 77;
            public const short revive_SaveTeam = 78;
            public const short selectedHeroChanged = 58;
            public const short getMapBonus = 90;
            public const short clickEndBattle = 91;
            public const short worldEnter = 138;
            public const short RequestExtraData = 167;
        }

        // A map's battle: one monster (prefab under Monster/, its skill id) and what each skill the hero uses on it
        // answers, row by row: {damage to the monster, its hit points after (0-100), the monster's answering strike on the
        // hero (0: none), the hero's hit points after, the hero's anger after, a buff the strike leaves on the hero (0: none)}.
        // The row that leaves the monster at 0 kills it and drops its loot (prefab under Bonus/) at the hero's feet.
        public class BattleScript
        {
            public string Monster;
            public int[][] Hits;
        }

        public const int BattlePlayerID = 10001;
        public const float BattleStartX = 0f, BattleStartY = 0f;
        public const short BattleMonsterID = 1;
        public const short BattleMonsterSkill = 3;          // Skill/MonsterAttack
        public const float BattleMonsterX = 2f, BattleMonsterY = 0f;
        public const float BattleSkillCD = 2f;
        public const int BattleAnger = 4;                   // CollType.anger
        public const string BattleLoot = "Gold";
        public const short BattleLootID = 2;

        // map id -> its battle (the first one for maps not listed): the goblin is beaten in two blows and slows the hero
        // with its strike; the ogre of map 2 strikes the hero down, who is revived and wins.
        public static readonly BattleScript BattleDefault = new BattleScript
        {
            Monster = "Goblin",
            Hits = new[] { new[] { 60, 40, 30, 70, 50, 1 }, new[] { 40, 0, 0, 70, 100, 0 } },
        };
        public static readonly Dictionary<int, BattleScript> BattleScripts = new Dictionary<int, BattleScript>
        {
            { 2, new BattleScript { Monster = "Ogre", Hits = new[] { new[] { 60, 40, 100, 0, 0, 0 }, new[] { 40, 0, 0, 100, 50, 0 } } } },
        };

        // The end of the battle: gold, and the experience a won map gives (data/map.csv's exp by map id). A hero's level
        // takes 100 times the level squared of experience (data/level.csv's exp; a full bar is one level more), up to 45.
        // The maps' chapters (map.csv's page by map id) and boss bonuses {item, count} (map.csv's bossBonus by map id).
        public const int BattleGold = 50;
        public static readonly int[] MapExps = { 100, 120, 150, 200, 220, 250, 300 };
        const int MaxHeroLevel = 45;
        static readonly int[] gMapPages = { 1, 1, 1, 2, 2, 2, 2 };
        static readonly Dictionary<int, int[]> gMapBossBonus = new Dictionary<int, int[]> { { 3, new[] { 20, 1 } }, { 7, new[] { 21, 1 } } };

        // What a session's battle has reached: the map, hits taken by the monster, the hero's last position, the buff on him.
        private class BattleState
        {
            public int MapID;
            public int Hero;
            public int Hits;
            public int Buff;
            public float X = BattleStartX, Y = BattleStartY;
            public BattleScript Script = BattleDefault;
        }

        private readonly Dictionary<Session, BattleState> mBattles = new Dictionary<Session, BattleState>();
        private readonly Dictionary<(long, int), int> mMapProgress = new Dictionary<(long, int), int>();   // user id, hero -> the furthest map open (Rows.Login's MapProgress at first, 1 for a hero bought)
        private readonly Dictionary<(long, int), int> mBossBonusesGot = new Dictionary<(long, int), int>();   // user id, map -> its boss bonus got
        private const int BossBonusTimes = 2;                                   // the times a map's boss bonus is got (the level box's count at first)
        private readonly Random mRandomMap = new Random();
        private readonly HashSet<(long, int, int)> mMapBonusesTaken = new HashSet<(long, int, int)>();   // user id, hero, chapter
        private static readonly int[] MapMinLevels = { 1, 1, 2, 3, 4, 5, 6 };   // map id - 1 -> the hero level it needs (data/map.csv's minLvl)
        // The power items' effects in battle (data/item.csv's skill: hp or mp, by data/itemEffect.csv's value of it):
        // item id -> {hit points, mana}
        static readonly Dictionary<int, int[]> gItemEffects = new Dictionary<int, int[]> { { 30, new[] { 50, 0 } }, { 31, new[] { 0, 10 } } };

        // The maps' bonuses for finishing them, sent after login: mapBonusInit(index[], type[], item1[], count1[], ... item4[],
        // count4[]); type 3 (items): items 1 and 2 for heroes 1-2, items 3 and 4 for heroes 3-4. Map 1: two potions, or a
        // scroll and fangs.
        private static readonly int[] MapBonus1 = { 1, 3, 32, 5, 33, 6, 34, 7, 42, 8 };

        private void RowsBattle()
        {
            // the account's data after login (other jobs answer it too): then the maps' bonuses
            Func<Request, Reply[]> before;
            Game.TryGetValue(BattleId.RequestExtraData, out before);
            Game[BattleId.RequestExtraData] = r =>
            {
                List<Reply> replies = new List<Reply>(before == null ? new Reply[0] : before(r) ?? new Reply[0]);
                Reply bonus = new Reply(BattleId.mapBonusInit);
                foreach (int v in MapBonus1)
                {
                    bonus.Int32s(v);
                }
                replies.Add(bonus);
                replies.Add(BossBonusLeft(r));
                return replies.ToArray();
            };

            // job 17: the world map
            Game[BattleId.askForMapProgress] = r => new[] { new Reply(BattleId.askForMapProgressAck) };
            Game[BattleId.RequestMapID] = RandomMap;
            Game[BattleId.getMapBonus] = MapBonus;
            Game[BattleId.EnterMap] = r =>
            {
                r.String();
                int map = r.Int32();
                int hero = r.Int32();
                Reply[] enter = TeamsEnterMap(r, hero) ?? EnterBattle(r, map, hero);
                r.Int32();
                if (r.Int32() == 1 && r.Session.Account != null)
                {
                    InviteFriends(r.Session.Account, map);   // "Ask friends" ticked (Rows.Social.cs)
                }
                return enter;
            };
            Game[BattleId.EnterMapEx] = r => { r.String(); r.String(); return EnterBattle(r, 0, r.Int32()); };
            Game[BattleId.worldEnter] = r => null;
            Game[BattleId.selectedHeroChanged] = r => { int hero = r.Int32(); if (r.Session.Account != null) r.Session.Account.Hero = hero; return null; };

            // job 18: the battle
            Game[BattleId.PlayerMove] = BattleMove;
            Game[BattleId.SpecialMove] = BattleDash;
            Game[BattleId.borcastUseSkill] = r => null;
            Game[BattleId.useSkill] = BattleHit;
            Game[BattleId.CollectReq] = BattleCollect;
            Game[BattleId.DamageSelf] = r => new[] { new Reply(BattleId.upDataHpInfo).Int16((short)BattlePlayerID).Int32(r.Int32()) };
            Game[BattleId.revive_SelfUseItem] = r => Revive(r, r.Int16(), BattleId.CastSelfRelifItem, 1310);
            Game[BattleId.revive_SaveTeam] = r => Revive(r, r.Int16(), BattleId.CastTeamRelifItem, 1321);
            Game[BattleId.useItem] = UseItem;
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
        // EnterMapAck(time, playerID, x, y, maxHP, maxMP, move, ObjInitInfo[], team -1), the hero's level, experience and
        // mana (upDataLevelInfo / upDataExpInfo / upDataMPInfo(id, value); the level the shop's account keeps, Rows.TavernShop),
        // then the monster appears and comes a step nearer: ObjectAppear(name, angle, id, type, flag, x, y, speed, hp, active,
        // spawner, round, wave), ObjectMove(id, x1, y1, x2, y2)
        private Reply[] EnterBattle(Request r, int mapID, int heroID)
        {
            EndBattleState(r.Session);
            BattleState b = Battle(r.Session);
            b.MapID = mapID;
            b.Hero = heroID;
            BattleScript script;
            b.Script = BattleScripts.TryGetValue(mapID, out script) ? script : BattleDefault;
            List<Reply> replies = new List<Reply>
            {
                new Reply(BattleId.EnterMapAck).Single(0f).Int32(BattlePlayerID).Single(BattleStartX).Single(BattleStartY)
                    .Int32(100).Int32(100).Single(6.5f).Int16(0).Int32(-1),
            };
            replies.AddRange(HeroEnterInfo(r, heroID));
            replies.Add(new Reply(BattleId.ObjectAppear).String(b.Script.Monster).Single(180f).Int16(BattleMonsterID).Byte(1).Byte(0)
                .Single(BattleMonsterX).Single(BattleMonsterY).Int32(0).Int32(100).Byte(1).Int32(0).Int32(1).Int32(1));
            replies.Add(new Reply(BattleId.ObjectMove).Int16(BattleMonsterID).Single(BattleMonsterX).Single(BattleMonsterY)
                .Single(BattleMonsterX - 1f).Single(BattleMonsterY));
            return replies.ToArray();
        }

        // The hero's level (the one the shop's account keeps), experience (its own, Account.Exps) and mana on entering a map
        private Reply[] HeroEnterInfo(Request r, int heroID)
        {
            TavernShopAccount shop = TavernShopOf(r);
            int level, exp;
            lock (shop)
            {
                if (!shop.HeroLevels.TryGetValue(heroID, out level))
                {
                    level = 1;
                }
                r.Session.Account.Exps.TryGetValue(heroID, out exp);
            }
            short hero = (short)BattlePlayerID;
            return new[]
            {
                new Reply(BattleId.upDataLevelInfo).Int16(hero).Int32(level),
                new Reply(BattleId.upDataExpInfo).Int16(hero).Int32(exp),
                new Reply(BattleId.upDataMPInfo).Int16(hero).Int32(100),
            };
        }

        // RequestMapID(heroID, page) -> RequestMapIDAck(one of the maps the hero has open, at random): the maps before its
        // furthest one, and that one when the hero has its level (as the world map shows them)
        private Reply[] RandomMap(Request r)
        {
            long user = r.Session.Account == null ? 0 : r.Session.Account.UserID;
            int hero = r.Int32();
            int level = r.Session.Account == null ? 1 : HeroLevel(r.Session.Account, hero);
            int open = MapProgressOf(user, hero);
            if (open > 1 && open <= MapMinLevels.Length && level < MapMinLevels[open - 1])
            {
                open--;
            }
            lock (mMapProgress)
            {
                return new[] { new Reply(BattleId.RequestMapIDAck).Int32(mRandomMap.Next(1, open + 1)) };
            }
        }

        // The furthest map a player's hero has open.
        private int MapProgressOf(long user, int hero)
        {
            lock (mMapProgress)
            {
                int open;
                return mMapProgress.TryGetValue((user, hero), out open) ? open : MapProgress;
            }
        }

        // The chapters' bonuses a hero of the player took (bit chapter - 1, as the client's PlayerHero.mapBonus).
        private int HeroMapBonuses(long user, int hero)
        {
            lock (mMapProgress)
            {
                int taken = 0;
                foreach ((long, int, int) t in mMapBonusesTaken)
                {
                    if (t.Item1 == user && t.Item2 == hero) taken |= 1 << (t.Item3 - 1);
                }
                return taken;
            }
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

        // useSkill(skillID, serial, x, y, targetID, animeIndex, flag) -> onHit(attacker, targets[], serial, damage[], hp[], font[], crit[])
        // and upDataCD(hero, seconds, skillID); the monster's strike: OnObjectUseSkill(user, serial, skillID, target, x, y, index),
        // onHit, upDataHpInfo(id, hp) and, at 0, ObjectDeath(uid, id, kind); the hero's anger: battleVaule(id, type, value, now);
        // a buff: OnAddBuff(flag, id, buffID) (the buff before it goes: OnDeleteBuff(id, buffID)).
        // After the monster's last row: ObjectDeath and LootItem(name, id, x, y, toX, toY).
        private Reply[] BattleHit(Request r)
        {
            int skill = r.Int32();
            int serial = r.Int32();
            BattleState b = Battle(r.Session);
            if (b.Hits >= b.Script.Hits.Length)
            {
                return null;
            }
            int[] row = b.Script.Hits[b.Hits++];
            short hero = (short)BattlePlayerID;
            List<Reply> replies = new List<Reply>();
            replies.Add(new Reply(BattleId.onHit).Int16(hero).Int16s(BattleMonsterID).Int32(serial)
                .Int32s(row[0]).Int32s(row[1]).Int32s(0).Int32s(0));
            replies.Add(new Reply(BattleId.upDataCD).Int16(hero).Single(BattleSkillCD).Int16((short)skill));
            if (b.Buff != 0)
            {
                replies.Add(new Reply(BattleId.OnDeleteBuff).Int16(hero).Int16((short)b.Buff));
                b.Buff = 0;
            }
            if (row[2] > 0)
            {
                int strike = serial + 1;
                replies.Add(new Reply(BattleId.OnObjectUseSkill).Int16(BattleMonsterID).Int32(strike).Int16(BattleMonsterSkill)
                    .Int32(BattlePlayerID).Single(b.X).Single(b.Y).Int32(0));
                replies.Add(new Reply(BattleId.onHit).Int16(BattleMonsterID).Int16s(hero).Int32(strike)
                    .Int32s(row[2]).Int32s(row[3]).Int32s(0).Int32s(0));
                replies.Add(new Reply(BattleId.upDataHpInfo).Int16(hero).Int32(row[3]));
                if (row[3] == 0)
                {
                    replies.Add(new Reply(BattleId.ObjectDeath).Int32(0).Int32(BattlePlayerID).Int32(0));
                }
            }
            if (row[4] > 0)
            {
                replies.Add(new Reply(BattleId.battleVaule).Int32(BattlePlayerID).Int32(BattleAnger).Int32(row[4]).Int32(row[4]));
            }
            if (row[5] != 0)
            {
                b.Buff = row[5];
                replies.Add(new Reply(BattleId.OnAddBuff).Byte(1).Int16(hero).Int16((short)row[5]));
            }
            if (row[1] == 0)
            {
                replies.Add(new Reply(BattleId.ObjectDeath).Int32(0).Int32(BattleMonsterID).Int32(0));
                replies.Add(new Reply(BattleId.LootItem).String(BattleLoot).Int32(BattleLootID)
                    .Single(BattleMonsterX).Single(BattleMonsterY).Single(b.X).Single(b.Y));
            }
            return replies.ToArray();
        }

        // SpecialMove(x, y, speed): the hero's dash, answered as PlayerMove is; where it ends is where the loot falls.
        private Reply[] BattleDash(Request r)
        {
            BattleState b = Battle(r.Session);
            b.X = r.Single();
            b.Y = r.Single();
            return null;
        }

        // revive_SelfUseItem(id) / revive_SaveTeam(id) -> the scroll used (CastSelfRelifItem / CastTeamRelifItem(count)), or
        // without one the new gems (the scroll's gem price, as the death screen shows), renascence(id, hp); refused with too
        // few gems (the death screen stays); the hero's hit points on the map are full again
        private Reply[] Revive(Request r, short id, short used, int scroll)
        {
            int held = Math.Min(1, StorageCount(r, scroll));
            Reply note = Short(r, 0, (1 - held) * gItemPrices[scroll][1]);
            if (note != null)
            {
                return new[] { note };
            }
            StorageTake(r, scroll, held);
            MapFighter me;
            if (MapOf(r.Session, out me) != null) me.HP = MapHP;
            return new[] { AddGoldGem(r, 0, -(1 - held) * gItemPrices[scroll][1]), new Reply(used).Int32(held),
                new Reply(BattleId.renascence).Int16(id).Int32(100) };
        }

        // useItem(index) -> one of the power item the selected hero wears (battleItem index + 1) taken from the storage, the
        // slot emptied when it is used up; its effect: the hero's hit points on the map (up to its max) to everyone on the
        // map, upDataHpInfo(id, hp), and its mana, which no skill spends here: full, upDataMPInfo(id, 100)
        private Reply[] UseItem(Request r)
        {
            int index = r.Int32();
            Account a = r.Session.Account;
            int hero = SelectedHero(a);
            int[] worn = HeroPowerItems(a, hero);
            int item = worn[index];
            if (StorageCount(r, item) == 0)
            {
                return null;
            }
            if (StorageTake(r, item, 1) == 0)
            {
                lock (a)
                {
                    worn[index] = 0;
                    a.PowerItems[hero] = worn;
                }
            }
            int[] effect;
            if (!gItemEffects.TryGetValue(item, out effect))
            {
                return null;
            }
            MapFighter me;
            MapBattle b = MapOf(r.Session, out me);
            if (effect[0] > 0 && b != null)
            {
                me.HP = Math.Min(MapHP, me.HP + effect[0]);
                foreach (MapFighter f in FightersOf(b))
                {
                    SendTo(f, new Reply(BattleId.upDataHpInfo).Int16((short)SeenID(f, me)).Int32(me.HP));
                }
            }
            return effect[1] > 0 ? new[] { new Reply(BattleId.upDataMPInfo).Int16((short)BattlePlayerID).Int32(100) } : null;
        }

        // getMapBonus(heroID, chapter) -> the hero's items of the chapter's bonus (mapBonusInit), getMapBonusAck(result,
        // heroID, chapter); refused (1) before a map of a later chapter is open and when the hero took it already
        private Reply[] MapBonus(Request r)
        {
            int hero = r.Int32();
            int chapter = r.Int32();
            long user = r.Session.Account == null ? 0 : r.Session.Account.UserID;
            int open = MapProgressOf(user, hero);
            lock (mMapProgress)
            {
                if (chapter != MapBonus1[0] || open <= Array.LastIndexOf(gMapPages, chapter) + 1 || !mMapBonusesTaken.Add((user, hero, chapter)))
                {
                    return new[] { new Reply(BattleId.getMapBonusAck).Int32(1).Int32(hero).Int32(chapter) };
                }
            }
            int o = hero > 2 ? 6 : 2;
            return RewardsJoin(Give(r, MapBonus1[o], MapBonus1[o + 1], MapBonus1[o + 2], MapBonus1[o + 3]),
                new[] { new Reply(BattleId.getMapBonusAck).Int32(0).Int32(hero).Int32(chapter) });
        }

        // The hero's experience grows by exp (a full bar is one level more); level and had: the hero's before.
        // -> heroExpChange(hero, level, exp, the level's bar)
        private Reply HeroExp(Request r, int hero, int exp, out int level, out int had)
        {
            Account a = r.Session.Account;
            TavernShopAccount money = TavernShopOf(r);
            lock (money)
            {
                level = HeroLevel(a, hero);
                a.Exps.TryGetValue(hero, out had);
                int now = had + exp, to = level;
                while (to < MaxHeroLevel && now >= LevelExp(to))
                {
                    now -= LevelExp(to);
                    to++;
                }
                money.HeroLevels[hero] = to;
                a.Exps[hero] = now;
                return new Reply(BattleId.heroExpChange).Int32(hero).Int32(to).Int32(now).Int32(LevelExp(to));
            }
        }

        private static int LevelExp(int level)
        {
            return 100 * level * level;
        }

        // The hero the player has selected (selectedHeroChanged), or the first.
        private static int SelectedHero(Account a)
        {
            return a.Hero != 0 ? a.Hero : a.Heroes.Count > 0 ? a.Heroes[0] : 1;
        }

        // Collect(objectID, type, count, perOrValue) -> Collect(uid, objectID, type); the loot was the battle's last:
        // EndBattle(uid, WinData[], WeaponData[], gold, items[], items[]) with the player's result, then the rewards:
        // heroExpChange(hero, level, exp, maxExp), the gold (the shop's account, Rows.TavernShop) and the next map open.
        // The experience (the map's) goes to the hero who entered the map: WinData has the level before the win and the
        // experience with the win's (past the bar the account screen shows the level-up), heroExpChange both after it.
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
            Reply[] gate = MgVictory(r, collect);         // a magic gate's battle ends on the gate's victory (Rows.Teams.cs)
            if (gate != null)
            {
                return gate;
            }
            BattleState b = Battle(r.Session);
            int hero = b.Hero != 0 ? b.Hero : SelectedHero(a);
            int gain = b.MapID >= 1 && b.MapID <= MapExps.Length ? MapExps[b.MapID - 1] : 0;
            int level, had;
            Reply exp = HeroExp(r, hero, gain, out level, out had);
            int won = had + gain;
            TavernShopAccount money = TavernShopOf(r);
            // WinData: name, userID, heroID, face, heroCount, fs, level, exp, maxExp, killed, mapID, friends[], weaponIDs[], boxes[]
            Reply end = new Reply(BattleId.EndBattle).Int32(0).Int16(1)
                .String(a.DisName).Int64(a.UserID).Int32(hero).Byte((byte)HeroSkin(a, hero)).Byte((byte)a.Heroes.Count).Int32(Strength(a))
                .Int32(level).Int32(won).Int32(LevelExp(level)).Int32(1).Int32(b.MapID).Int32s().Int32s().Int32s(AccountBoxes);
            AccountWeapons(end, a, hero);   // the won boxes and the four weapons the account screen shows (Rows.ArmorTalent.cs)
            end.Int32(BattleGold).Int32s().Int32s();
            Reply gold;
            lock (money)
            {
                money.Gold += BattleGold;
                gold = new Reply(BattleId.goldGemChanged).Int32(money.Gold).Int32(money.Gem);
            }
            int open;
            lock (mMapProgress)
            {
                open = Math.Max(MapProgressOf(a.UserID, hero), b.MapID + 1);
                mMapProgress[(a.UserID, hero)] = open;
            }
            Reply progress = new Reply(BattleId.heroMapProgressChange).Int32(hero).Int32(open);
            return RewardsJoin(new[] { collect, end, exp, gold, progress }, BossBonus(r, b.MapID));
        }

        // A won boss level's bonus (map.csv's bossBonus), while it can still be got: the item into the storage, then
        // sendBossBonusOnce(mapID) (the client counts it down)
        private Reply[] BossBonus(Request r, int mapID)
        {
            int[] bonus;
            if (!gMapBossBonus.TryGetValue(mapID, out bonus))
            {
                return new Reply[0];
            }
            lock (mBossBonusesGot)
            {
                int got;
                mBossBonusesGot.TryGetValue((r.Session.Account.UserID, mapID), out got);
                if (got >= BossBonusTimes)
                {
                    return new Reply[0];
                }
                mBossBonusesGot[(r.Session.Account.UserID, mapID)] = got + 1;
            }
            return RewardsJoin(Give(r, bonus), new[] { new Reply(BattleId.sendBossBonusOnce).Int32(mapID) });
        }

        // sendBossBonus(BossBonus {mapID, times left}[]): each boss level's count after login
        private Reply BossBonusLeft(Request r)
        {
            long user = r.Session.Account == null ? 0 : r.Session.Account.UserID;
            Reply left = new Reply(BattleId.sendBossBonus).Int16((short)gMapBossBonus.Count);
            lock (mBossBonusesGot)
            {
                foreach (int map in gMapBossBonus.Keys)
                {
                    int got;
                    mBossBonusesGot.TryGetValue((user, map), out got);
                    left.Int32(map).Int32(BossBonusTimes - got);
                }
            }
            return left;
        }
    }
}
