// Stand-in for the game's server: the reply rows for jobs 19-21 (treasure maps; rewards; entrust and offline experience) and what it keeps of an account for them.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Stand
    {
        // Message ids the client reads (Message.ClientHandle.OnMessage) and request ids (Message.Server) of these jobs.
        static class RewardsId
        {
            public const short HaveDailyBonus = 1, BonusLotteryAck = 2, buyTreasureMapAck = 65, sellTreasureMapAck = 66,
                sendTreasureHaveBonus = 67, requestTreasureBonusAck = 68, requestPlayerAchieveAck = 159,
                requestPlayerAchieveAwardAck = 160, goldGemChanged = 165, requestExhangeGiftAck = 168, GetAccuBonusAck = 189,
                HaveAccuBonus = 190, sendAccuAddGotDays = 305, refreshEntrustAck = 257, getEntrustBonusAck = 258,
                sendEntrustCount = 259, sendEntrustInitData = 260, sendPassedActIDs = 261, sendAddedActs = 262,
                sendActsScores = 263, getOnlineRewardAck = 275, readEntrustAck = 281, requestOffLineExpAck = 310,
                sendPoolTipsList = 318, offLineExpRestTimeChange = 319, sendPoolResult = 320, sendMonthCardStatus = 327,
                getMonthCardBonusAck = 329, gotTimeLimitBonusAck = 330, sendTimeLimitData = 331, GetLevelGiftAck = 335, ErrorNote = 280,
                sendChargeInfo = 303, sendRankBonusCfg = 309, sendFirstChargeGiftPackInfo = 324, sendTimeLimitChargeInfo = 362,
                sendTimeLimitChargeFinish = 363;

            public const short sellTreasureMap = 0, requestTreasureBonus = 1, BonusLottery = 17, buyTreasureMap = 93,
                requestPlayerAchieve = 107, requestPlayerAchieveAward = 108, requestExhangeGift = 110, GetAccuBonus = 117,
                getOnlineReward = 140, refreshEntrust = 159, getEntrustBonus = 160, readEntrust = 165,
                RequestExtraData = 167, sendPoolGamble = 177, requestOffLineExp = 184, requestNewDailyQuest = 186,
                gotTimeLimitBonus = 201, getMonthCardBonus = 202, GetLevelGift = 203;
        }

        // The reply table's plain data. Treasure maps by type (1 common, 2 rare, 3 epic): the map level each leads to, its
        // price in gold (sold for half), what its treasure holds {gold, gems, item, count} and the wait before the next map
        // (seconds). Achievements a new account has {id, value, step reached, step taken}. Gift codes: code -> {gold, gems}.
        // Entrusts (data/entrust.csv): id -> {target count, gold, type, item, count}. The pool's costs and prizes {type, id,
        // count}. The levels' gifts {item, count, ...} (data/levelGifts.csv). The online bonuses' packages (data/onlineBonus.csv). The
        // offline experience's wait after taking it (Client.OfflineEntrust_CycleTime) and the time-limited bonus windows'
        // times left (seconds).
        static readonly int[] gTreasureMapLevels = { 3, 5, 7 };
        static readonly int[] gTreasureMapPrices = { 100, 300, 600 };
        static readonly int[][] gTreasures = { new[] { 1000, 0, 30, 2 }, new[] { 3000, 10, 22, 1 }, new[] { 6000, 30, 20, 1 } };
        static readonly int[][] gStartAchieves = { new[] { 1, 12, 1, 0 }, new[] { 2, 1, 1, 0 } };
        static readonly Dictionary<string, int[]> gGiftCodes = new Dictionary<string, int[]>
        {
            { "WELCOME", new[] { 0, 100 } },
            { "GOLDRUSH", new[] { 5000, 0 } },
        };
        static readonly Dictionary<int, int[]> gEntrusts = new Dictionary<int, int[]>
        {
            { 1, new[] { 10, 500, 1, 40, 2 } }, { 2, new[] { 20, 800, 2, 41, 2 } }, { 3, new[] { 3, 1200, 3, 55, 1 } },
        };
        const int PoolGold = 2800, PoolGem = 300;
        static readonly int[][] gPoolGoldBonus = { new[] { 1, 30, 3 } };
        static readonly int[][] gPoolGemBonus = { new[] { 1, 22, 1 }, new[] { 1, 31, 2 }, new[] { 1, 40, 5 } };
        static readonly Dictionary<int, int[]> gLevelGiftItems = new Dictionary<int, int[]>
        {
            { 5, new[] { 30, 5, GoldItem, 1000 } }, { 10, new[] { 22, 2, 20, 1 } }, { 20, new[] { 21, 2, GoldItem, 5000 } },
        };
        static readonly int[] gOnlinePackages = { 21, 30, 22, 20 };
        // The gold among these bonuses (the item 253 rows of the client's tables): login bonus by day, achievement by
        // {id, step}; an achievement's experience (its item 289 rows, data/achievement.csv) by {id, step}; the daily gold per
        // hero. The entrust's experience by its type (data/level.csv's entrustExp: times the top hero level) and the offline
        // experience (level.csv's offLineExp: times the top hero level).
        static readonly Dictionary<int, int> gAccuGold = new Dictionary<int, int> { { 1, 1000 }, { 8, 1000 }, { 15, 1000 }, { 22, 1000 } };
        static readonly Dictionary<int, int> gAchieveGold = new Dictionary<int, int> { { 101, 500 }, { 102, 2000 } };
        static readonly Dictionary<int, int> gAchieveExp = new Dictionary<int, int> { { 201, 100 } };
        const int DailyGoldPerHero = 300;
        static readonly int[] gEntrustExps = { 50, 80, 120, 160, 200 };
        const int OffLineExpPerLevel = 300;
        const int OffLineWait = 82800;
        static readonly int[] gTimeLimitLengths = { 3600, 25200 };
        // The charge gifts (nothing is ever paid, so every amount charged is 0): the first charge's gift {item, count, ...},
        // the gems the accumulated charge's gift needs, the charge rank's five tiers {first rank, last rank, item}, the
        // time-limited charge's tiers {gems, item, count, ...}; the rank's and the time-limited charge's lengths (seconds).
        static readonly int[] gFirstChargeGift = { 30, 10, 1310, 2, 1101, 1 };
        const int AccuChargeGems = 1000;
        static readonly int[][] gChargeRanks = { new[] { 1, 1, 1321 }, new[] { 2, 5, 1102 }, new[] { 6, 10, 1101 }, new[] { 11, 20, 1310 }, new[] { 21, 50, 30 } };
        static readonly int[][] gTimeLimitCharges = { new[] { 100, 30, 5 }, new[] { 500, 1310, 1, 22, 2 }, new[] { 1000, 1321, 1, 1102, 1 } };
        const int ChargeRankLength = 7 * 24 * 3600, TimeLimitChargeLength = 3 * 24 * 3600;
        // The stand-in's start, which the time-limited bonus and charges count their ends from.
        private readonly long mEventsStart = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        // What the stand-in keeps of an account for these jobs.
        public class RewardsAccount
        {
            public readonly int[] TreasureMaps = new int[3];     // map level of the map held by type (0: none)
            public readonly bool[] Treasures = new bool[3];      // its treasure found
            public readonly Dictionary<int, int[]> Achieves = new Dictionary<int, int[]>();
            public readonly List<string> UsedCodes = new List<string>();
            public readonly List<short> LevelGifts = new List<short>();
            public int AccuDays = 1, AccuGot, MonthCardDays;
            public bool DailyBonus = true;
            public readonly byte[] TimeLimitGot = new byte[2];
            public int EntrustID = 1, EntrustCount, EntrustState, EntrustsDone;   // the day's entrust (0: none), state 0 new, 1 taken, 2 done
            public long OffLineReady;                                          // when the offline exp can be taken again (Now's seconds)
        }

        public readonly Dictionary<long, RewardsAccount> RewardsAccounts = new Dictionary<long, RewardsAccount>();

        private void RowsRewards()
        {
            Func<Request, Reply[]> before;
            Game.TryGetValue(RewardsId.RequestExtraData, out before);
            Game[RewardsId.RequestExtraData] = r => RewardsJoin(before == null ? null : before(r), RewardsInit(r));

            // treasure maps (job 19; the black market's first look and times are Rows.TavernShop's)
            Game[RewardsId.buyTreasureMap] = BuyTreasureMap;
            Game[RewardsId.sellTreasureMap] = SellTreasureMap;
            Game[RewardsId.requestTreasureBonus] = TreasureBonus;

            // rewards (job 20)
            Game[RewardsId.requestPlayerAchieve] = r => new[] { Achieves(RewardsOf(r), 1) };
            Game[RewardsId.requestPlayerAchieveAward] = AchieveAward;
            Game[RewardsId.getOnlineReward] = r => { int index = r.Int32(); return RewardsJoin(Give(r, gOnlinePackages[index - 1], 1), new[] { new Reply(RewardsId.getOnlineRewardAck).Byte(0).Int32(index) }); };
            Game[RewardsId.GetAccuBonus] = r => { int day = r.Int32(); return Remember(r, a => a.AccuGot = day, Gold(r, gAccuGold, day), new Reply(RewardsId.GetAccuBonusAck).Int32(0).Int32(day)); };
            Game[RewardsId.BonusLottery] = r => RewardsOf(r).DailyBonus ? Remember(r, a => a.DailyBonus = false,
                AddGoldGem(r, DailyGoldPerHero * HeroCount(r), 0), new Reply(RewardsId.BonusLotteryAck).Int32(0)) : null;
            Game[RewardsId.getMonthCardBonus] = r => new[] { new Reply(RewardsId.getMonthCardBonusAck).Boolean(RewardsOf(r).MonthCardDays > 0) };
            Game[RewardsId.GetLevelGift] = LevelGift;
            Game[RewardsId.gotTimeLimitBonus] = TimeLimitBonus;
            Game[RewardsId.requestExhangeGift] = ExchangeGift;
            Game[RewardsId.sendPoolGamble] = PoolGamble;

            // entrust and offline experience (job 21)
            Game[RewardsId.requestNewDailyQuest] = r => { RewardsAccount a = RewardsOf(r); lock (a) { if (a.EntrustID == 0) a.EntrustID = 1; return new[] { EntrustInit(a) }; } };
            Game[RewardsId.readEntrust] = r => { int id = r.Int32(); return Remember(r, a => a.EntrustState = 1, new Reply(RewardsId.readEntrustAck).Int32(0).Int32(id)); };
            Game[RewardsId.refreshEntrust] = RefreshEntrust;
            Game[RewardsId.getEntrustBonus] = EntrustBonus;
            Game[RewardsId.requestOffLineExp] = r => { int exp = OffLineExpPerLevel * TopHeroLevel(r); int l, h; return Remember(r, a => a.OffLineReady = Now() + OffLineWait,
                HeroExp(r, SelectedHero(r.Session.Account), exp, out l, out h), new Reply(RewardsId.requestOffLineExpAck).Boolean(true).Int32(exp).Int32(OffLineWait)); };
        }

        public RewardsAccount RewardsOf(Request r)
        {
            Account account = r.Session.Account ?? NewAccount("", "");
            r.Session.Account = account;
            return RewardsOf(account.UserID);
        }

        RewardsAccount RewardsOf(long userID)
        {
            lock (RewardsAccounts)
            {
                RewardsAccount a;
                if (!RewardsAccounts.TryGetValue(userID, out a))
                {
                    a = new RewardsAccount();
                    foreach (int[] s in gStartAchieves)
                    {
                        a.Achieves[s[0]] = new[] { s[1], s[2], s[3] };
                    }
                    RewardsAccounts[userID] = a;
                }
                return a;
            }
        }

        private Reply[] Remember(Request r, Action<RewardsAccount> change, params Reply[] replies)
        {
            RewardsAccount a = RewardsOf(r);
            lock (a)
            {
                change(a);
            }
            return replies;
        }

        // After login: the achievements, the login bonuses, the month card, the time-limited bonus, the activity board,
        // the pool's prizes, the entrust, the offline experience's wait and the charge gifts.
        private Reply[] RewardsInit(Request r)
        {
            RewardsAccount a = RewardsOf(r);
            List<Reply> replies = new List<Reply>();
            lock (a)
            {
                replies.Add(Achieves(a, 0));
                if (a.DailyBonus)
                {
                    replies.Add(new Reply(RewardsId.HaveDailyBonus).Int32(1));
                }
                replies.Add(a.AccuGot < a.AccuDays ? new Reply(RewardsId.HaveAccuBonus).Int32(a.AccuDays)
                    : new Reply(RewardsId.sendAccuAddGotDays).Int32(a.AccuDays).Int32(a.AccuGot));
                replies.Add(new Reply(RewardsId.sendMonthCardStatus).Int32(a.MonthCardDays > 0 ? 2 : 0).Int32(a.MonthCardDays).Boolean(a.MonthCardDays > 0));
                replies.Add(new Reply(RewardsId.sendTimeLimitData).Int32s(Array.ConvertAll(gTimeLimitLengths, EventLeft)).Bytes(a.TimeLimitGot));
                replies.Add(EntrustInit(a));
                replies.Add(new Reply(RewardsId.offLineExpRestTimeChange).Int32((int)Math.Max(0, a.OffLineReady - Now())));
            }
            // the activity board: what ended (none the client still shows), what is on, its scores
            replies.Add(new Reply(RewardsId.sendPassedActIDs).Int32s(1));
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            replies.Add(new Reply(RewardsId.sendAddedActs).Int32s(1).Strings("Goblin Hunt").Strings("Hunt goblins for points this week.")
                .Int64s(now).Int64s(now + 7 * 24 * 3600).Bytes(2).Int32s(1).Int32s(2).Int32s(0).Int32s(300).Int32s(700).Int32s(1000)
                .Int32s(30).Int32s(3).Int32s(22).Int32s(1).Int32s(20).Int32s(1));
            replies.Add(new Reply(RewardsId.sendActsScores).Int32s(1).Int32s(150));
            replies.Add(new Reply(RewardsId.sendPoolTipsList).Int32s(22, 31, 40).Int32s(30));
            replies.AddRange(ChargeGifts());
            return replies.ToArray();
        }

        // sendChargeInfo(ChargeInfo {type, gifts[], remainTime, money}, amount charged) for the first charge (type 1, money:
        // charged) and the accumulated charge (type 2, money: the gems its gift needs), sendFirstChargeGiftPackInfo(ItemUnit
        // {item, count}[]), sendRankBonusCfg(RankBonus {index, type, minRank, maxRank, item}[], time left) and
        // sendTimeLimitChargeInfo(amount charged, TimeLimitChargeInfo {index, gems, giftPackID, ItemUnit[]}[], time left), or
        // sendTimeLimitChargeFinish() once it ended
        private Reply[] ChargeGifts()
        {
            Reply gift = new Reply(RewardsId.sendFirstChargeGiftPackInfo).Int16((short)(gFirstChargeGift.Length / 2));
            foreach (int v in gFirstChargeGift)
            {
                gift.Int32(v);
            }
            Reply ranks = new Reply(RewardsId.sendRankBonusCfg).Int16((short)gChargeRanks.Length);
            for (int i = 0; i < gChargeRanks.Length; i++)
            {
                ranks.Int32(i + 1).Int32(1).Int32(gChargeRanks[i][0]).Int32(gChargeRanks[i][1]).Int32(gChargeRanks[i][2]);
            }
            Reply limit = new Reply(RewardsId.sendTimeLimitChargeInfo).Int32(0).Int16((short)gTimeLimitCharges.Length);
            for (int i = 0; i < gTimeLimitCharges.Length; i++)
            {
                int[] t = gTimeLimitCharges[i];
                limit.Int32(i + 1).Int32(t[0]).Int32(0).Int16((short)(t.Length / 2));
                for (int k = 1; k < t.Length; k++)
                {
                    limit.Int32(t[k]);
                }
            }
            int limitLeft = EventLeft(TimeLimitChargeLength);
            return new[]
            {
                new Reply(RewardsId.sendChargeInfo).Byte(1).Int16(0).Int32(0).Int32(0).Int32(0),
                new Reply(RewardsId.sendChargeInfo).Byte(2).Int16(0).Int32(0).Int32(AccuChargeGems).Int32(0),
                gift, ranks.Int32(EventLeft(ChargeRankLength)),
                limitLeft > 0 ? limit.Int32(limitLeft) : new Reply(RewardsId.sendTimeLimitChargeFinish),
            };
        }

        // gotTimeLimitBonus() -> gotTimeLimitBonusAck(0, window) marks the window open now (under 2 hours left) and not taken;
        // gotTimeLimitBonusAck(1, 0) when there is none
        private Reply[] TimeLimitBonus(Request r)
        {
            RewardsAccount a = RewardsOf(r);
            lock (a)
            {
                for (int i = 0; i < gTimeLimitLengths.Length; i++)
                {
                    int left = EventLeft(gTimeLimitLengths[i]);
                    if (left > 0 && left < 7200 && a.TimeLimitGot[i] == 0)
                    {
                        a.TimeLimitGot[i] = 1;
                        return new[] { new Reply(RewardsId.gotTimeLimitBonusAck).Byte(0).Int32(i + 1) };
                    }
                }
            }
            return new[] { new Reply(RewardsId.gotTimeLimitBonusAck).Byte(1).Int32(0) };
        }

        // The seconds left of an event that lasts that long from the stand-in's start (none once it ended).
        private int EventLeft(int lasts)
        {
            return (int)Math.Max(0, mEventsStart + lasts - Now());
        }

        // requestPlayerAchieveAck(ids[], values[], steps[], gotSteps[], isPlayUI)
        private static Reply Achieves(RewardsAccount a, byte show)
        {
            List<int> ids = new List<int>(), values = new List<int>(), steps = new List<int>(), got = new List<int>();
            lock (a)
            {
                foreach (KeyValuePair<int, int[]> e in a.Achieves)
                {
                    ids.Add(e.Key);
                    values.Add(e.Value[0]);
                    steps.Add(e.Value[1]);
                    got.Add(e.Value[2]);
                }
            }
            return new Reply(RewardsId.requestPlayerAchieveAck).Int32s(ids.ToArray()).Int32s(values.ToArray()).Int32s(steps.ToArray())
                .Int32s(got.ToArray()).Byte(show);
        }

        // requestPlayerAchieveAward(achieveID, step) -> the new gold, or the selected hero's experience (heroExpChange), then
        // requestPlayerAchieveAwardAck(result, achieveID, the step taken)
        private Reply[] AchieveAward(Request r)
        {
            RewardsAccount a = RewardsOf(r);
            int id = r.Int32();
            lock (a)
            {
                int[] e;
                if (!a.Achieves.TryGetValue(id, out e) || e[2] >= e[1])
                {
                    return new[] { new Reply(RewardsId.requestPlayerAchieveAwardAck).Int32(1).Int32(id).Int32(0) };
                }
                e[2]++;
                int exp, level, had;
                Reply gain = gAchieveExp.TryGetValue(id * 100 + e[2], out exp) ? HeroExp(r, SelectedHero(r.Session.Account), exp, out level, out had)
                    : Gold(r, gAchieveGold, id * 100 + e[2]);
                return new[] { gain, new Reply(RewardsId.requestPlayerAchieveAwardAck).Int32(0).Int32(id).Int32(e[2]) };
            }
        }

        // GetLevelGift(level) -> GetLevelGiftAck(level) for a level with a gift not taken yet (data/levelGifts.csv); no
        // answer otherwise (the client asks for level 1 at login)
        private Reply[] LevelGift(Request r)
        {
            short level = r.Int16();
            RewardsAccount a = RewardsOf(r);
            lock (a)
            {
                if (!gLevelGiftItems.ContainsKey(level) || a.LevelGifts.Contains(level))
                {
                    return null;
                }
                a.LevelGifts.Add(level);
            }
            return RewardsJoin(Give(r, gLevelGiftItems[level]), new[] { new Reply(RewardsId.GetLevelGiftAck).Int16(level) });
        }

        // requestExhangeGift(code) -> the new gold and gems, then requestExhangeGiftAck(0); 1: no such code, 2: used already
        private Reply[] ExchangeGift(Request r)
        {
            string code = r.String().Trim().ToUpperInvariant();
            RewardsAccount a = RewardsOf(r);
            int[] gift;
            if (!gGiftCodes.TryGetValue(code, out gift))
            {
                return new[] { new Reply(RewardsId.requestExhangeGiftAck).Byte(1) };
            }
            lock (a)
            {
                if (a.UsedCodes.Contains(code))
                {
                    return new[] { new Reply(RewardsId.requestExhangeGiftAck).Byte(2) };
                }
                a.UsedCodes.Add(code);
            }
            return new[] { AddGoldGem(r, gift[0], gift[1]), new Reply(RewardsId.requestExhangeGiftAck).Byte(0) };
        }

        // sendPoolGamble(type 1 gems, 3 gold) -> the new gold and gems, the items won, then sendPoolResult(bonus {type, id, count}[])
        private Reply[] PoolGamble(Request r)
        {
            bool gem = r.Int32() == 1;
            int[][] bonus = gem ? gPoolGemBonus : gPoolGoldBonus;
            Reply result = new Reply(RewardsId.sendPoolResult).Int16((short)bonus.Length);
            List<Reply> replies = new List<Reply> { AddGoldGem(r, gem ? 0 : -PoolGold, gem ? -PoolGem : 0) };
            foreach (int[] b in bonus)
            {
                result.Byte((byte)b[0]).Int32(b[1]).Int32(b[2]);
                replies.AddRange(Give(r, b[1], b[2]));
            }
            replies.Add(result);
            return replies.ToArray();
        }

        // What a reward holds, {item, count} pairs: gold (253) onto the top bar, a box into the storage as the storage's
        // own boxes, any other item into the storage (gotPowerItem at its place: the shop's, else the stuff page, 8); item 0 is none.
        private Reply[] Give(Request r, params int[] items)
        {
            List<Reply> replies = new List<Reply>();
            for (int i = 0; i < items.Length; i += 2)
            {
                if (items[i] == GoldItem)
                {
                    replies.Add(AddGoldGem(r, items[i + 1], 0));
                }
                else if (StorageBoxContents.ContainsKey(items[i]))
                {
                    for (int n = 0; n < items[i + 1]; n++) replies.Add(StorageGotBox(r, items[i]));
                }
                else if (items[i] != 0)
                {
                    int[] price;
                    int position = gItemPrices.TryGetValue(items[i], out price) ? price[2] : 8;
                    replies.Add(new Reply(StorageId.gotPowerItem).Int32(items[i]).Int32(StoragePut(r, items[i], items[i + 1], position)).Int32(position).Int32(1));
                }
            }
            return replies.ToArray();
        }

        // The top level among the account's heroes (the shop's account keeps their levels).
        private int TopHeroLevel(Request r)
        {
            int top = 1;
            foreach (int hero in r.Session.Account.Heroes)
            {
                top = Math.Max(top, HeroLevel(r.Session.Account, hero));
            }
            return top;
        }

        private int HeroCount(Request r)
        {
            RewardsOf(r);
            return r.Session.Account.Heroes.Count;
        }

        // the new gold when the table gives gold for the key, else the gold and gems as they are
        private Reply Gold(Request r, Dictionary<int, int> table, int key)
        {
            int gold;
            table.TryGetValue(key, out gold);
            return AddGoldGem(r, gold, 0);
        }

        // null when the account holds this much gold and gems, else ErrorNote("Not enough gold." or "Not enough gems."): a
        // real server refuses what the player can't pay and takes nothing
        private Reply Short(Request r, int gold, int gem)
        {
            TavernShopAccount t = TavernShopOf(r);
            lock (t)
            {
                return t.Gold >= gold && t.Gem >= gem ? null : new Reply(RewardsId.ErrorNote).String(t.Gold < gold ? "k219" : "k218");
            }
        }

        private Reply AddGoldGem(Request r, int gold, int gem)
        {
            TavernShopAccount t = TavernShopOf(r);
            lock (t)
            {
                t.Gold += gold;
                t.Gem += gem;
                return new Reply(RewardsId.goldGemChanged).Int32(t.Gold).Int32(t.Gem);
            }
        }

        // buyTreasureMap(heroID, mapType) -> the new gold, then buyTreasureMapAck(result, mapType, map level, time left)
        private Reply[] BuyTreasureMap(Request r)
        {
            r.Int32();
            int type = r.Int32();
            if (type < 1 || type > 3)
            {
                return new[] { new Reply(RewardsId.buyTreasureMapAck).Int32(1).Int32(type).Int32(0).Int32(0) };
            }
            RewardsAccount a = RewardsOf(r);
            lock (a)
            {
                a.TreasureMaps[type - 1] = gTreasureMapLevels[type - 1];
                a.Treasures[type - 1] = false;
            }
            return new[]
            {
                AddGoldGem(r, -gTreasureMapPrices[type - 1], 0),
                new Reply(RewardsId.buyTreasureMapAck).Int32(0).Int32(type).Int32(gTreasureMapLevels[type - 1]).Int32(TreasureMapWait(r, type, 1)),
            };
        }

        // sellTreasureMap(mapType) -> the new gold (half the price), then sellTreasureMapAck(result, mapType, time left)
        private Reply[] SellTreasureMap(Request r)
        {
            int type = r.Int32();
            RewardsAccount a = RewardsOf(r);
            lock (a)
            {
                if (type < 1 || type > 3 || a.TreasureMaps[type - 1] == 0)
                {
                    return new[] { new Reply(RewardsId.sellTreasureMapAck).Int32(1).Int32(type).Int32(0) };
                }
                a.TreasureMaps[type - 1] = 0;
                a.Treasures[type - 1] = false;
            }
            return new[]
            {
                AddGoldGem(r, gTreasureMapPrices[type - 1] / 2, 0),
                new Reply(RewardsId.sellTreasureMapAck).Int32(0).Int32(type).Int32(TreasureMapWait(r, type, -1)),
            };
        }

        // The wait before the stock is full again (the account's, Rows.TavernShop), counted down from when it started: a
        // map bought adds one map's wait (one map fewer in stock), a map sold back takes one off.
        private int TreasureMapWait(Request r, int type, int maps)
        {
            TavernShopAccount t = TavernShopOf(r);
            long now = Now();
            lock (t)
            {
                t.MapsFull[type - 1] = Math.Max(now, t.MapsFull[type - 1]) + maps * gTreasureMapWaits[type - 1];
                return (int)Math.Max(0, t.MapsFull[type - 1] - now);
            }
        }

        private static Reply[] RewardsJoin(Reply[] a, Reply[] b)
        {
            if (a == null) return b;
            Reply[] all = new Reply[a.Length + b.Length];
            a.CopyTo(all, 0);
            b.CopyTo(all, a.Length);
            return all;
        }

        // requestTreasureBonus(mapType) -> the new gold and gems, the item, then requestTreasureBonusAck(result, mapType,
        // gold, gems, item type, item, count) when the map's treasure was found
        private Reply[] TreasureBonus(Request r)
        {
            int type = r.Int32();
            RewardsAccount a = RewardsOf(r);
            lock (a)
            {
                if (type < 1 || type > 3 || !a.Treasures[type - 1])
                {
                    return new[] { new Reply(RewardsId.requestTreasureBonusAck).Int32(1).Int32(type).Int32(0).Int32(0).Int32(0).Int32(0).Int32(0) };
                }
                a.TreasureMaps[type - 1] = 0;
                a.Treasures[type - 1] = false;
            }
            int[] t = gTreasures[type - 1];
            return RewardsJoin(new[] { AddGoldGem(r, t[0], t[1]) }, RewardsJoin(Give(r, t[2], t[3]), new[]
            {
                new Reply(RewardsId.requestTreasureBonusAck).Int32(0).Int32(type).Int32(t[0]).Int32(t[1]).Int32(1).Int32(t[2]).Int32(t[3]),
            }));
        }

        // The treasure of the account's map of this type is found (the game server learns it in the map's battle): kept,
        // and sendTreasureHaveBonus(mapType) goes to the player when on line. False when the account holds no such map.
        public bool TreasureFound(long userID, int mapType)
        {
            RewardsAccount a = RewardsOf(userID);
            lock (a)
            {
                if (mapType < 1 || mapType > 3 || a.TreasureMaps[mapType - 1] == 0)
                {
                    return false;
                }
                a.Treasures[mapType - 1] = true;
            }
            SendToPlayer(userID, new Reply(RewardsId.sendTreasureHaveBonus).Int32(mapType));
            return true;
        }

        // The entrust's count of the account's player reaches this (the game server counts it in battles): kept, and
        // sendEntrustCount(count) goes to the player when on line.
        public void EntrustCounted(long userID, int count)
        {
            RewardsAccount a = RewardsOf(userID);
            lock (a)
            {
                a.EntrustCount = count;
                int[] e;
                if (gEntrusts.TryGetValue(a.EntrustID, out e) && count >= e[0])
                {
                    a.EntrustState = 2;
                }
            }
            SendToPlayer(userID, new Reply(RewardsId.sendEntrustCount).Int32(count));
        }

        // A line typed at the stand-in's console: "treasure-found MAPTYPE" or "entrust-count COUNT" for the players on line,
        // or with a user id before the number for that player.
        public bool RewardsCommand(string line)
        {
            string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            long userID = 0;
            int value;
            if ((p.Length != 2 && p.Length != 3) || (p.Length == 3 && !long.TryParse(p[1], out userID)) || !int.TryParse(p[p.Length - 1], out value)
                || (p[0] != "treasure-found" && p[0] != "entrust-count"))
            {
                return false;
            }
            List<long> users = new List<long>();
            if (p.Length == 3)
            {
                users.Add(userID);
            }
            else
            {
                lock (mSessions)
                {
                    foreach (Session s in mSessions)
                    {
                        if (s.Role == "game" && s.Account != null)
                        {
                            users.Add(s.Account.UserID);
                        }
                    }
                }
            }
            foreach (long user in users)
            {
                if (p[0] == "treasure-found")
                {
                    Print(user + (TreasureFound(user, value) ? ": treasure found" : ": holds no such map"));
                }
                else
                {
                    EntrustCounted(user, value);
                    Print(user + ": entrust counted");
                }
            }
            return true;
        }

        private void SendToPlayer(long userID, Reply reply)
        {
            List<Session> to = new List<Session>();
            lock (mSessions)
            {
                foreach (Session s in mSessions)
                {
                    if (s.Role == "game" && s.Account != null && s.Account.UserID == userID)
                    {
                        to.Add(s);
                    }
                }
            }
            foreach (Session s in to)
            {
                s.Send(reply);
                Print("[game] -> " + reply.Id);
            }
        }

        // sendEntrustInitData(entrusts done today, refreshes, entrust id (0: none), count, state)
        private static Reply EntrustInit(RewardsAccount a)
        {
            return new Reply(RewardsId.sendEntrustInitData).Int32(a.EntrustsDone).Int32(0).Int32(a.EntrustID).Int32(a.EntrustCount).Int32(a.EntrustState);
        }

        // refreshEntrust -> refreshEntrustAck(result, the next entrust); the refresh token (the Entrust Token, 3202) is spent,
        // as the client spends it
        private Reply[] RefreshEntrust(Request r)
        {
            RewardsAccount a = RewardsOf(r);
            StorageTake(r, 3202, 1);
            lock (a)
            {
                a.EntrustID = a.EntrustID % gEntrusts.Count + 1;
                a.EntrustCount = 0;
                a.EntrustState = 0;
                return new[] { new Reply(RewardsId.refreshEntrustAck).Int32(0).Int32(a.EntrustID) };
            }
        }

        // getEntrustBonus -> the new gold, the item, the experience (the selected hero's), then getEntrustBonusAck(result,
        // the next entrust) when the entrust is complete
        private Reply[] EntrustBonus(Request r)
        {
            RewardsAccount a = RewardsOf(r);
            int[] e;
            int next;
            lock (a)
            {
                if (a.EntrustState != 2 || !gEntrusts.TryGetValue(a.EntrustID, out e))
                {
                    return new[] { new Reply(RewardsId.getEntrustBonusAck).Int32(1).Int32(a.EntrustID) };
                }
                a.EntrustsDone++;
                a.EntrustID = a.EntrustID % gEntrusts.Count + 1;
                a.EntrustCount = 0;
                a.EntrustState = 0;
                next = a.EntrustID;
            }
            int level, had;
            Reply exp = HeroExp(r, SelectedHero(r.Session.Account), gEntrustExps[e[2] - 1] * TopHeroLevel(r), out level, out had);
            return RewardsJoin(Give(r, GoldItem, e[1], e[3], e[4]), new[] { exp, new Reply(RewardsId.getEntrustBonusAck).Int32(0).Int32(next) });
        }
    }
}
