// Stand-in for the game's server: the reply rows for jobs 3 and 4 (tavern and heroes; shop and black market), and the gold, gems, items, hero levels and skins it keeps of an account for them.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Stand
    {
        // Message ids the client reads (Message.ClientHandle.OnMessage) and request ids (Message.Server) of these jobs.
        static class TavernShopId
        {
            public const short askForGoldAck = 6, askForGemAck = 7, askHeroAddLevelAck = 9, gotPowerItem = 24,
                buyHeroAck = 29, heroChangeSkinAck = 31, sendAllTreasureMapToPlayer = 40, sendAllShopExItemToPlayer = 51,
                shopBuyExItemAck = 54, askForRemainTimeAck = 64, initTreasureMapAck = 69, playerHeroSkin = 137,
                goldGemChanged = 165, Price = 291, sendShopRecommendItems = 304, buyRecommendItemAck = 306;

            public const short initTreasureMap = 2, askForGold = 20, askForGem = 21, askHeroAddLevel = 23, buyHero = 55,
                heroChangeSkin = 57, shopBuyExItem = 82, askForRemainTime = 92, RequestExtraData = 167,
                requestRecommendItems = 182, buyRecommendItem = 183;
        }

        // The reply table's plain data. What a new account has (LoginAck's gold and gems; hero 1 also owns skin 2),
        // what asking for gold or gems gives, what a hero costs (gold, gems), the shop's list (sendAllShopExItemToPlayer:
        // id, item, box, prop, pet pack, honor item), the items' prices and storage places (gold, gem, position; from the
        // client's data/item.csv rows; the pet foods at 6, where the pet's Feed page lists them) and honour prices, the
        // recommended items (item, left, most, price, discount price in gems), the gem packs (real money, gems) and the
        // treasure maps' waiting times (seconds).
        const int StartGold = 1000, StartGem = 100, AskGold = 100000, AskGem = 1000;
        static readonly int[] gStartSkins = { 1, 2 };
        static readonly Dictionary<int, int[]> gHeroPrices = new Dictionary<int, int[]>
        {
            { 1, new[] { 15000, 150 } }, { 2, new[] { 30000, 300 } }, { 3, new[] { 45000, 450 } }, { 4, new[] { 60000, 600 } },
        };
        static readonly int[][] gShopRows =
        {
            new[] { 1, 30, 20, 0, 52, 1310 },
            new[] { 2, 31, 21, 0, 53, 1321 },
            new[] { 3, 1310, 0, 0, 0, 34 },
            new[] { 4, 1321, 0, 0, 0, 0 },
            new[] { 5, 3202, 0, 0, 0, 0 },
        };
        static readonly Dictionary<int, int[]> gItemPrices = new Dictionary<int, int[]>
        {
            { 20, new[] { 2000, 0, 0 } }, { 21, new[] { 1000, 0, 0 } }, { 22, new[] { 0, 10, 0 } }, { 30, new[] { 100, 0, 2 } },
            { 31, new[] { 100, 0, 2 } }, { 52, new[] { 200, 0, 6 } }, { 53, new[] { 200, 0, 6 } }, { 1310, new[] { 0, 10, 2 } },
            { 1321, new[] { 0, 30, 2 } }, { 3202, new[] { 0, 5, 0 } }, { 1100, new[] { 100, 5, 8 } }, { 1101, new[] { 200, 10, 8 } },
            { 1102, new[] { 400, 20, 8 } }, { 1504, new[] { 0, 45, 8 } }, { 1505, new[] { 0, 90, 8 } }, { 34, new[] { 0, 10, 2 } },
            { 40, new[] { 50, 3, 8 } }, { 41, new[] { 80, 4, 8 } },
        };
        static readonly Dictionary<int, int> gHonorPrices = new Dictionary<int, int> { { 34, 20 }, { 1310, 10 }, { 1321, 30 } };
        static readonly int[][] gRecommended = { new[] { 1310, 5, 5, 10, 6 }, new[] { 1321, 3, 3, 30, 20 }, new[] { 22, 10, 10, 10, 5 } };
        const int RecommendSeconds = 6 * 3600;
        static readonly float[] gGemPackPrices = { 24.99f, 0.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f };
        static readonly int[] gGemPackGems = { 250, 200, 1080, 2200, 5000, 12000, 26000 };
        static readonly int[] gTreasureMapWaits = { 14400, 21600, 43200 };

        // What the stand-in keeps of an account for these jobs.
        public class TavernShopAccount
        {
            public int Gold = StartGold, Gem = StartGem;
            public readonly Dictionary<int, int> Items = new Dictionary<int, int>();        // item id -> count
            public readonly Dictionary<int, int> HeroLevels = new Dictionary<int, int>();   // hero id -> level (1 when not listed)
            public readonly Dictionary<int, int> RecommendLeft = new Dictionary<int, int>(); // recommended index -> left
            public readonly int[] StockBuys = new int[3];                                   // treasure map type - 1 -> stock bought
            public readonly long[] MapsFull = new long[3];                                  // when its stock is full again (Now's seconds; none at first)
            public int MapsInit;                                                            // 1: the black market's first look set the maps going
            public readonly Dictionary<int, List<int>> Skins = new Dictionary<int, List<int>>(); // hero id -> skins made
            public readonly Dictionary<int, int> CurSkins = new Dictionary<int, int>();     // hero id -> skin worn (1 when not listed)
        }

        public readonly Dictionary<long, TavernShopAccount> TavernShopAccounts = new Dictionary<long, TavernShopAccount>();

        private void RowsTavernShop()
        {
            // the account's data after login: keeps the rows already there (other jobs' parts) and adds this one's
            Func<Request, Reply[]> before;
            Game.TryGetValue(TavernShopId.RequestExtraData, out before);
            Game[TavernShopId.RequestExtraData] = r => JoinTavernShop(before == null ? null : before(r), TavernShopInit(r));

            // tavern and heroes
            Game[TavernShopId.buyHero] = BuyHeroCharged;
            Game[TavernShopId.heroChangeSkin] = r =>
            {
                int hero = r.Int32();
                int skin = r.Int32();
                TavernShopAccount a = TavernShopOf(r);
                lock (a) a.CurSkins[hero] = skin;
                return new[] { new Reply(TavernShopId.heroChangeSkinAck).Int32(0).Int32(hero).Int32(skin) };
            };
            Game[TavernShopId.askHeroAddLevel] = AskHeroAddLevel;

            // shop
            Game[TavernShopId.askForGold] = r => AddMoney(r, AskGold, 0, new Reply(TavernShopId.askForGoldAck).Int32(AskGold));
            Game[TavernShopId.askForGem] = r => AddMoney(r, 0, AskGem, new Reply(TavernShopId.askForGemAck).Int32(AskGem));
            Game[TavernShopId.shopBuyExItem] = ShopBuyExItem;
            Game[TavernShopId.requestRecommendItems] = r => new[] { RecommendItems(TavernShopOf(r)) };
            Game[TavernShopId.buyRecommendItem] = BuyRecommendItem;

            // black market: the first look sets the maps going (the common map's wait starts, as the client's initTreasureMapAck),
            // later looks ask for their times
            Game[TavernShopId.initTreasureMap] = r =>
            {
                TavernShopAccount a = TavernShopOf(r);
                lock (a)
                {
                    a.MapsInit = 1;
                    a.MapsFull[0] = Now() + gTreasureMapWaits[0];
                }
                return new[] { new Reply(TavernShopId.initTreasureMapAck).Int32(0) };
            };
            Game[TavernShopId.askForRemainTime] = r => new[] { new Reply(TavernShopId.askForRemainTimeAck).Int32s(StockWaits(TavernShopOf(r))) };
        }

        private static Reply[] JoinTavernShop(Reply[] a, Reply[] b)
        {
            if (a == null) return b;
            Reply[] all = new Reply[a.Length + b.Length];
            a.CopyTo(all, 0);
            b.CopyTo(all, a.Length);
            return all;
        }

        public TavernShopAccount TavernShopOf(Request r)
        {
            Account account = r.Session.Account ?? NewAccount("", "");
            r.Session.Account = account;
            lock (TavernShopAccounts)
            {
                TavernShopAccount a;
                if (!TavernShopAccounts.TryGetValue(account.UserID, out a))
                {
                    a = new TavernShopAccount();
                    TavernShopAccounts[account.UserID] = a;
                }
                return a;
            }
        }

        // After login: the account's gold and gems, its heroes' skins (the first hero's start skins and the skins made),
        // the shop's list, the gem packs' prices and the three treasure maps (the map held, its wait, its treasure found
        // (Rows.Rewards.cs), set going, stock bought).
        private Reply[] TavernShopInit(Request r)
        {
            TavernShopAccount a = TavernShopOf(r);
            List<Reply> replies = new List<Reply>();
            replies.Add(GoldGem(a));
            for (int i = 0; i < r.Session.Account.Heroes.Count; i++)
            {
                int hero = r.Session.Account.Heroes[i];
                List<int> skins = new List<int>(i == 0 ? gStartSkins : new int[0]);
                lock (a)
                {
                    if (a.Skins.ContainsKey(hero)) skins.AddRange(a.Skins[hero]);
                }
                if (skins.Count > 0)
                {
                    replies.Add(new Reply(TavernShopId.playerHeroSkin).Int32(hero).Int32s(skins.ToArray()));
                }
            }
            int[][] columns = new int[6][];
            for (int c = 0; c < 6; c++)
            {
                columns[c] = new int[gShopRows.Length];
                for (int i = 0; i < gShopRows.Length; i++)
                {
                    columns[c][i] = gShopRows[i][c];
                }
            }
            replies.Add(new Reply(TavernShopId.sendAllShopExItemToPlayer).Int32s(columns[0]).Int32s(columns[1]).Int32s(columns[2])
                .Int32s(columns[3]).Int32s(columns[4]).Int32s(columns[5]));
            replies.Add(new Reply(TavernShopId.Price).Singles(gGemPackPrices).Int32s(gGemPackGems));
            // sendAllTreasureMapToPlayer(id[], mapID[], remainTime[], haveBonus[], isInit[], buyCount[])
            RewardsAccount maps = RewardsOf(r);
            int[] held = new int[3], found = new int[3], init = new int[3];
            lock (maps)
            {
                for (int i = 0; i < 3; i++)
                {
                    held[i] = maps.TreasureMaps[i];
                    found[i] = maps.Treasures[i] ? 1 : 0;
                    init[i] = a.MapsInit;
                }
            }
            replies.Add(new Reply(TavernShopId.sendAllTreasureMapToPlayer).Int32s(1, 2, 3).Int32s(held).Int32s(StockWaits(a)).Int32s(found)
                .Int32s(init).Int32s(a.StockBuys));
            return replies.ToArray();
        }

        // A fashion made (makeFashion, makeFashionWithGem): the hero owns the skin and wears it.
        private void MakeSkin(Request r, int heroID, int index)
        {
            TavernShopAccount a = TavernShopOf(r);
            lock (a)
            {
                if (!a.Skins.ContainsKey(heroID)) a.Skins[heroID] = new List<int>();
                a.Skins[heroID].Add(index);
                a.CurSkins[heroID] = index;
            }
        }

        private static Reply GoldGem(TavernShopAccount a)
        {
            return new Reply(TavernShopId.goldGemChanged).Int32(a.Gold).Int32(a.Gem);
        }

        private Reply[] AddMoney(Request r, int gold, int gem, Reply ack)
        {
            TavernShopAccount a = TavernShopOf(r);
            lock (a)
            {
                a.Gold += gold;
                a.Gem += gem;
                return new[] { GoldGem(a), ack };
            }
        }

        // buyHero(buyType 1 gold / 2 gems, heroID) -> the new gold and gems, then the hero's weapon and buyHeroAck (Rows.Login's BuyHero),
        // then the heroes' potential with the new hero's (Rows.ArmorTalent.cs)
        private Reply[] BuyHeroCharged(Request r)
        {
            TavernShopAccount a = TavernShopOf(r);
            int buyType = r.Int32();
            int heroID = r.Int32();
            byte[] fields = new byte[8];
            BitConverter.GetBytes(buyType).CopyTo(fields, 0);
            BitConverter.GetBytes(heroID).CopyTo(fields, 4);
            int[] price;
            lock (a)
            {
                if (gHeroPrices.TryGetValue(heroID, out price))
                {
                    if (buyType == 1) a.Gold -= price[0];
                    else a.Gem -= price[1];
                }
                return JoinTavernShop(JoinTavernShop(new[] { GoldGem(a) }, BuyHero(new Request(this, r.Session, r.Id, fields, 0))),
                    new[] { PotentialValue(r) });
            }
        }

        // The level a hero of the account has reached (1 when never raised) and the skin it wears (1 when never changed).
        private int HeroLevel(Account account, int heroID)
        {
            return HeroKept(account, heroID, a => a.HeroLevels);
        }

        private int HeroSkin(Account account, int heroID)
        {
            return HeroKept(account, heroID, a => a.CurSkins);
        }

        private int HeroKept(Account account, int heroID, Func<TavernShopAccount, Dictionary<int, int>> table)
        {
            TavernShopAccount a;
            lock (TavernShopAccounts)
            {
                TavernShopAccounts.TryGetValue(account.UserID, out a);
            }
            int value = 1;
            if (a != null)
            {
                lock (a)
                {
                    table(a).TryGetValue(heroID, out value);
                }
            }
            return Math.Max(value, 1);
        }

        // askHeroAddLevel(heroID, levels) -> askHeroAddLevelAck(result 0, heroID, the hero's new level), then its bar as a win
        // sends it (heroExpChange: the new level, the exp kept, the new level's max; Rows.Battle.cs)
        private Reply[] AskHeroAddLevel(Request r)
        {
            TavernShopAccount a = TavernShopOf(r);
            int heroID = r.Int32();
            int levels = r.Int32();
            Reply ack;
            lock (a)
            {
                int level;
                if (!a.HeroLevels.TryGetValue(heroID, out level)) level = 1;
                level += levels;
                a.HeroLevels[heroID] = level;
                ack = new Reply(TavernShopId.askHeroAddLevelAck).Int32(0).Int32(heroID).Int32(level);
            }
            int was, had;
            return new[] { ack, HeroExp(r, heroID, 0, out was, out had) };
        }

        // shopBuyExItem(itemID, count, buyType) -> the new gold and gems, gotPowerItem(item, its count now, position, new)
        // (a box: gotLootItem for each, as the storage's boxes), shopBuyExItemAck(result 0, item, buyType, count)
        private Reply[] ShopBuyExItem(Request r)
        {
            TavernShopAccount a = TavernShopOf(r);
            int itemID = r.Int32();
            int count = r.Int32();
            int buyType = r.Int32();
            int[] price;
            if (!gItemPrices.TryGetValue(itemID, out price))
            {
                price = new int[3];
            }
            lock (a)
            {
                if (buyType == 1) a.Gold -= price[0] * count;
                else if (buyType == 2) a.Gem -= price[1] * count;
                List<Reply> replies = new List<Reply> { GoldGem(a) };
                int honour;
                if (buyType == 4 && gHonorPrices.TryGetValue(itemID, out honour))
                {
                    TeamsData d = Teams(r.Session.Account);
                    lock (d)
                    {
                        d.Honour -= honour * count;
                        replies.Add(new Reply(otherCurrencyChanged).Int32(0).Int32(d.Honour).Int32(0));
                    }
                }
                if (StorageBoxContents.ContainsKey(itemID))
                {
                    for (int i = 0; i < count; i++) replies.Add(StorageGotBox(r, itemID));
                }
                else
                {
                    replies.Add(GotItem(r, itemID, count, price[2]));
                }
                replies.Add(new Reply(TavernShopId.shopBuyExItemAck).Int32(0).Int32(itemID).Int32(buyType).Int32(count));
                return replies.ToArray();
            }
        }

        // the item into the storage at its place, kept for the next login (Rows.Storage.cs)
        private Reply GotItem(Request r, int itemID, int count, int position)
        {
            return new Reply(TavernShopId.gotPowerItem).Int32(itemID).Int32(StoragePut(r, itemID, count, position)).Int32(position).Int32(1);
        }

        // Black market stock: buyStockAdd(mapType) -> the new gems, then buyStockAddAck(result 0, mapType). A buy costs the
        // gems the client shows (PlayerTreasureMap.getBuyStockPrice: the type's price, half again for each buy before) and
        // takes one map's wait off the type's time (askForRemainTime; a map bought adds one, Rows.Rewards.cs).
        const short BuyStockAddId = 200, BuyStockAddAckId = 326;
        static readonly int[] gStockPrices = { 21, 64, 128 };

        private void RowsTavernShopStock()
        {
            Game[BuyStockAddId] = BuyStockAdd;
        }

        private Reply[] BuyStockAdd(Request r)
        {
            TavernShopAccount a = TavernShopOf(r);
            int type = r.Int32();
            if (type < 1 || type > 3)
            {
                return new[] { new Reply(BuyStockAddAckId).Byte(1).Int32(type) };
            }
            lock (a)
            {
                a.Gem -= (int)Math.Round(gStockPrices[type - 1] * Math.Pow(1.5, a.StockBuys[type - 1]));
                a.StockBuys[type - 1]++;
                TreasureMapWait(r, type, -1);
                return new[] { GoldGem(a), new Reply(BuyStockAddAckId).Byte(0).Int32(type) };
            }
        }

        private int[] StockWaits(TavernShopAccount a)
        {
            int[] waits = new int[3];
            lock (a)
            {
                for (int i = 0; i < 3; i++)
                {
                    waits[i] = (int)Math.Max(0, a.MapsFull[i] - Now());
                }
            }
            return waits;
        }

        // The stand-in's clock (seconds): the real one and the time a test's own call let pass.
        public long TimePassed;

        private long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + TimePassed;
        }

        // sendShopRecommendItems(seconds left, [itemID, remainCount, maxCount, originPrice, discountPrice])
        private static Reply RecommendItems(TavernShopAccount a)
        {
            Reply reply = new Reply(TavernShopId.sendShopRecommendItems).Int32(RecommendSeconds).Int16((short)gRecommended.Length);
            lock (a)
            {
                for (int i = 0; i < gRecommended.Length; i++)
                {
                    int[] row = gRecommended[i];
                    int left;
                    if (!a.RecommendLeft.TryGetValue(i + 1, out left)) left = row[1];
                    reply.Int32(row[0]).Int32(left).Int32(row[2]).Int32(row[3]).Int32(row[4]);
                }
            }
            return reply;
        }

        // buyRecommendItem(index, itemID, count) -> the new gems, gotPowerItem, buyRecommendItemAck(result 0, index, item, count)
        private Reply[] BuyRecommendItem(Request r)
        {
            TavernShopAccount a = TavernShopOf(r);
            int index = r.Int32();
            int itemID = r.Int32();
            int count = r.Int32();
            if (index < 1 || index > gRecommended.Length)
            {
                return new[] { new Reply(TavernShopId.buyRecommendItemAck).Byte(1).Int32(index).Int32(itemID).Int32(count) };
            }
            int[] row = gRecommended[index - 1];
            int[] price;
            gItemPrices.TryGetValue(itemID, out price);
            lock (a)
            {
                int left;
                if (!a.RecommendLeft.TryGetValue(index, out left)) left = row[1];
                a.RecommendLeft[index] = left - count;
                a.Gem -= row[4] * count;
                return new[] { GoldGem(a), GotItem(r, itemID, count, price == null ? 0 : price[2]),
                    new Reply(TavernShopId.buyRecommendItemAck).Byte(0).Int32(index).Int32(itemID).Int32(count) };
            }
        }
    }
}
