// Stand-in for the game's server: the reply rows for jobs 7-9 (armor, ornaments and fashion; talents and potential;
// account boxes and player info), and the ornaments and potential an account starts with (its armor materials and
// potential books are among the storage's starter items, Rows.Storage.cs, which playerItemInit sends).
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    public partial class Stand
    {
        // Message ids the client reads (Message.ClientHandle.OnMessage) and request ids (Message.Server) of these jobs.
        static class ArmorTalentId
        {
            public const short gotLootItem = 23, accountUnlockBoxAck = 28, talentRetrainAck = 32,
                talentChangedConfirmAck = 50, upgradeArmorAck = 151, playerHeroInitExtra = 152, ChatUserInfo = 153,
                playerOrnaInit = 155, useOrnamentAck = 166, unUseOrnamentAck = 174, sellOrnamentAck = 222,
                makeFashionAck = 274, sendPotentialValue = 282, addPotentialAck = 314, trainPotentialAck = 321,
                makeFashionWithGemAck = 364;

            public const short accountUnlockBox = 74, accountKeepBox = 75, accountAbandonBox = 76, talentChangeConfirm = 80,
                talentRetrain = 81, upgradeArmor = 99, AskUserInfo = 100, useOrnament = 101, unUseOrnament = 102,
                sellOrnament = 103, makeFashion = 139, RequestExtraData = 167, addPotential = 189, trainPotential = 191,
                makeFashionWithGem = 225;
        }

        // The reply table's plain data: the ornaments (id, level, count) an account starts with, its heroes' potential
        // (now, daily top) and the tries and books a replenish takes, the boxes a won battle gives (EndBattle's WinData,
        // Rows.Battle.cs). What a box holds is the storage's table.
        static readonly int[][] gStartOrnaments = { new[] { 60, 1, 1 }, new[] { 61, 1, 1 } };
        static readonly Dictionary<int, int[]> gOrnaments = new Dictionary<int, int[]> { { 60, new[] { 1, 2 } }, { 61, new[] { 2, 2 } } };   // item.csv's subType, quality
        const int StartPotential = 40, DailyPotential = 100, ReplenishTries = 3, ReplenishBooks = 1;
        public static readonly int[] AccountBoxes = { 20 };
        int mNextLootID = 5000;

        // The strength rule of data/PlayerFs.csv: its level L row gives a hero 10 L, an armor level 3 (at the hero's level)
        // and an ornament of quality q 10 q L (at the ornament's level).
        const int FsHero = 10, FsArmor = 3, FsOrna = 10;

        // The prices the client shows: an armor level L takes L * 500 gold and L of items 40 and 41 (data/Armor.csv); a
        // fashion (index 2, 3) takes its gold and items (UIArmorUpdate.makeFashionCosts, data/heroSkinCost.csv), what is
        // missing paid in gems (an item at its gem price, 100 gold a gem); retraining talents takes 66 gems; a replenish
        // adds a quarter of the daily top, a training takes a quarter (UIPotentialUpdate) and a training book (3204) and
        // gives the hero a quarter of its level's experience ("Training done: +25%").
        const int ArmorGold = 500, RetrainGems = 66, GoldPerGem = 100, TrainBook = 3204, ReplenishBook = 3203;
        static readonly int[] gArmorItems = { 40, 41 };
        static readonly int[][] gFashionCosts = { new int[0], new[] { 3000, 40, 5, 41, 3 }, new[] { 5000, 40, 10, 41, 8 } };

        // What the stand-in keeps of an account for these jobs: the heroes' armor levels and potential, replenishes left,
        // the heroes' talents, the ornaments held {id, level, count} and the ones each hero wears (orna1..4).
        class ArmorTalentAccount
        {
            public readonly Dictionary<int, int> ArmorLevels = new Dictionary<int, int>();
            public readonly Dictionary<int, int> Potential = new Dictionary<int, int>();
            public int ReplenishLeft = ReplenishTries;
            public readonly Dictionary<int, int[]> Talents = new Dictionary<int, int[]>();
            public readonly List<int[]> Ornaments = new List<int[]>();
            public readonly Dictionary<int, int[]> WornOrnaments = new Dictionary<int, int[]>();
        }

        readonly Dictionary<long, ArmorTalentAccount> mArmorTalent = new Dictionary<long, ArmorTalentAccount>();

        private void RowsArmorTalent()
        {
            // the account's data after login: keeps the rows already there (other jobs' parts) and adds this one's
            System.Func<Request, Reply[]> before;
            Game.TryGetValue(ArmorTalentId.RequestExtraData, out before);
            Game[ArmorTalentId.RequestExtraData] = r => ArmorTalentInit(r, before == null ? null : before(r));

            // armor, ornaments, fashion: result 0 and the request's fields (after the new gold and gems when charged or paid)
            Game[ArmorTalentId.upgradeArmor] = UpgradeArmor;
            Game[ArmorTalentId.useOrnament] = r =>
            {
                int hero = r.Int32();
                int orna = r.Int32();
                int[] cfg;
                WearOrnament(r, hero, gOrnaments.TryGetValue(orna, out cfg) ? cfg[0] : 0, orna);
                return new[] { new Reply(ArmorTalentId.useOrnamentAck).Byte(0).Int32(hero).Int32(orna) };
            };
            Game[ArmorTalentId.unUseOrnament] = r =>
            {
                int hero = r.Int32();
                int orna = r.Int32();
                byte slot = r.Byte();
                WearOrnament(r, hero, slot, 0);
                return new[] { new Reply(ArmorTalentId.unUseOrnamentAck).Byte(0).Int32(hero).Int32(orna).Byte(slot) };
            };
            Game[ArmorTalentId.sellOrnament] = SellOrnament;
            Game[ArmorTalentId.makeFashion] = r => MakeFashion(r, ArmorTalentId.makeFashionAck);
            Game[ArmorTalentId.makeFashionWithGem] = r => MakeFashion(r, ArmorTalentId.makeFashionWithGemAck);

            // talents (result 0, heroID) and potential (the new value, then succeeded)
            Game[ArmorTalentId.talentChangeConfirm] = ConfirmTalents;
            Game[ArmorTalentId.talentRetrain] = r =>
            {
                int hero = r.Int32();
                ArmorTalentAccount a = ArmorTalentOf(r.Session.Account);
                lock (a) a.Talents.Remove(hero);
                return AddMoney(r, 0, -RetrainGems, new Reply(ArmorTalentId.talentRetrainAck).Int32(0).Int32(hero));
            };
            Game[ArmorTalentId.addPotential] = r => ChangePotential(r, r.Int32(), DailyPotential / 4, ReplenishBook, ReplenishBooks, new Reply(ArmorTalentId.addPotentialAck).Boolean(true));
            Game[ArmorTalentId.trainPotential] = r =>
            {
                int hero = r.Int32(), level, had;
                Reply[] done = ChangePotential(r, hero, -DailyPotential / 4, TrainBook, 1, new Reply(ArmorTalentId.trainPotentialAck).Boolean(true));
                return new[] { done[0], HeroExp(r, hero, LevelExp(HeroLevel(r.Session.Account, hero)) / 4, out level, out had), done[1] };   // +25% of the level's bar
            };

            // account boxes: an opened box gives its weapon, a kept box goes to the backpack, an abandoned one is gone
            Game[ArmorTalentId.accountUnlockBox] = UnlockAccountBox;
            Game[ArmorTalentId.accountKeepBox] = r => { int box = r.Int32(); return new[] { LootItem(StoragePutEquip(r, box), box) }; };
            Game[ArmorTalentId.accountAbandonBox] = r => null;
            Game[ArmorTalentId.AskUserInfo] = AskUserInfo;
        }

        // After the replies other jobs give: playerHeroInitExtra (the armor levels, the ornaments worn), playerOrnaInit,
        // sendPotentialValue
        private Reply[] ArmorTalentInit(Request r, Reply[] others)
        {
            Account account = r.Session.Account ?? NewAccount("", "");
            r.Session.Account = account;
            ArmorTalentAccount kept = ArmorTalentOf(account);
            int n = account.Heroes.Count;
            int[] heroes = account.Heroes.ToArray();
            int[] armor = new int[n];
            int[][] worn = { new int[n], new int[n], new int[n], new int[n] };
            List<int[]> held;
            lock (kept)
            {
                for (int i = 0; i < n; i++)
                {
                    armor[i] = ArmorLevel(kept, heroes[i]);
                    int[] on;
                    if (kept.WornOrnaments.TryGetValue(heroes[i], out on))
                    {
                        for (int k = 0; k < 4; k++) worn[k][i] = on[k];
                    }
                }
                held = kept.Ornaments.ConvertAll(o => (int[])o.Clone());
            }
            List<Reply> replies = new List<Reply>(others ?? new Reply[0]);
            replies.Add(new Reply(ArmorTalentId.playerHeroInitExtra).Int32s(heroes).Int32s(armor)
                .Int32s(worn[0]).Int32s(worn[1]).Int32s(worn[2]).Int32s(worn[3]));

            // playerOrnaInit(id[], position[] (13: backpack, 14: worn), level[], count[], relatedHeroIDs[] (the heroes wearing it))
            int m = held.Count;
            Reply orna = new Reply(ArmorTalentId.playerOrnaInit);
            int[] ids = new int[m], positions = new int[m], levels = new int[m], counts = new int[m];
            List<int>[] wearers = new List<int>[m];
            for (int i = 0; i < m; i++)
            {
                ids[i] = held[i][0];
                wearers[i] = new List<int>();
                for (int h = 0; h < n; h++)
                {
                    for (int k = 0; k < 4; k++) if (worn[k][h] == ids[i]) wearers[i].Add(heroes[h]);
                }
                positions[i] = wearers[i].Count > 0 ? 14 : 13;
                levels[i] = held[i][1];
                counts[i] = held[i][2];
            }
            orna.Int32s(ids).Int32s(positions).Int32s(levels).Int32s(counts).Int16((short)m);
            for (int i = 0; i < m; i++)
            {
                orna.Int32s(wearers[i].ToArray());
            }
            replies.Add(orna);

            replies.Add(PotentialValue(r));
            return replies.ToArray();
        }

        private ArmorTalentAccount ArmorTalentOf(Account account)
        {
            lock (mArmorTalent)
            {
                ArmorTalentAccount a;
                if (!mArmorTalent.TryGetValue(account.UserID, out a))
                {
                    a = new ArmorTalentAccount();
                    foreach (int[] orna in gStartOrnaments)
                    {
                        a.Ornaments.Add((int[])orna.Clone());
                    }
                    mArmorTalent[account.UserID] = a;
                }
                return a;
            }
        }

        private static int ArmorLevel(ArmorTalentAccount a, int heroID)
        {
            int level;
            return a.ArmorLevels.TryGetValue(heroID, out level) ? level : 1;
        }

        // sendPotentialValue(heroIDs, potential, daily top, replenish tries left, books a replenish takes, train tries)
        // of the account's heroes
        private Reply PotentialValue(Request r)
        {
            ArmorTalentAccount a = ArmorTalentOf(r.Session.Account);
            int[] heroes = r.Session.Account.Heroes.ToArray();
            int[] potential = new int[heroes.Length], daily = new int[heroes.Length];
            lock (a)
            {
                for (int i = 0; i < heroes.Length; i++)
                {
                    if (!a.Potential.TryGetValue(heroes[i], out potential[i])) potential[i] = StartPotential;
                    daily[i] = DailyPotential;
                }
                return new Reply(ArmorTalentId.sendPotentialValue).Int32s(heroes).Int32s(potential).Int32s(daily)
                    .Int32(a.ReplenishLeft).Int32(ReplenishBooks).Int32(0);
            }
        }

        // addPotential / trainPotential(heroID): the hero's potential moves by the change (between 0 and the daily top),
        // the books are used (a replenish counts one of the day's tries) -> the new sendPotentialValue, then the ack
        private Reply[] ChangePotential(Request r, int heroID, int change, int book, int books, Reply ack)
        {
            ArmorTalentAccount a = ArmorTalentOf(r.Session.Account);
            lock (a)
            {
                int now;
                if (!a.Potential.TryGetValue(heroID, out now)) now = StartPotential;
                a.Potential[heroID] = System.Math.Max(0, System.Math.Min(DailyPotential, now + change));
                if (change > 0) a.ReplenishLeft--;
            }
            StorageTake(r, book, books);
            return new[] { PotentialValue(r), ack };
        }

        // upgradeArmor(heroID) -> the new gold, upgradeArmorAck(result 0, heroID); the next level's gold and items are taken
        private Reply[] UpgradeArmor(Request r)
        {
            int heroID = r.Int32();
            ArmorTalentAccount a = ArmorTalentOf(r.Session.Account);
            int level;
            lock (a)
            {
                level = ArmorLevel(a, heroID) + 1;
                a.ArmorLevels[heroID] = level;
            }
            foreach (int item in gArmorItems)
            {
                StorageTake(r, item, level);
            }
            return AddMoney(r, -ArmorGold * level, 0, new Reply(ArmorTalentId.upgradeArmorAck).Byte(0).Int32(heroID));
        }

        // sellOrnament(heroID, ornaID, position, index) -> the new gold (the ornament's sell price), sellOrnamentAck(result 0, the request's fields);
        // one less held, taken off the hero when worn (index > 0)
        private Reply[] SellOrnament(Request r)
        {
            int heroID = r.Int32();
            int orna = r.Int32();
            byte position = r.Byte();
            byte index = r.Byte();
            int price;
            StorageSellPrices.TryGetValue(orna, out price);
            if (index > 0)
            {
                WearOrnament(r, heroID, index, 0);
            }
            ArmorTalentAccount a = ArmorTalentOf(r.Session.Account);
            lock (a)
            {
                int[] held = a.Ornaments.Find(o => o[0] == orna);
                if (held != null && --held[2] <= 0)
                {
                    a.Ornaments.Remove(held);
                }
            }
            return AddMoney(r, price, 0, new Reply(ArmorTalentId.sellOrnamentAck).Byte(0).Int32(heroID).Int32(orna).Byte(position).Byte(index));
        }

        // The hero wears the ornament (0: none) in its slot 1-4.
        private void WearOrnament(Request r, int heroID, int slot, int orna)
        {
            ArmorTalentAccount a = ArmorTalentOf(r.Session.Account);
            lock (a)
            {
                int[] worn;
                if (!a.WornOrnaments.TryGetValue(heroID, out worn))
                {
                    worn = new int[4];
                    a.WornOrnaments[heroID] = worn;
                }
                if (slot >= 1 && slot <= 4)
                {
                    worn[slot - 1] = orna;
                }
            }
        }

        // The hero's talent1..4 (playerHeroInit): 0 until points are confirmed.
        private int[] HeroTalents(Account account, int heroID)
        {
            ArmorTalentAccount a = ArmorTalentOf(account);
            lock (a)
            {
                int[] talents;
                return a.Talents.TryGetValue(heroID, out talents) ? (int[])talents.Clone() : new int[4];
            }
        }

        // talentChangeConfirm(heroID, changes 1..4) -> talentChangedConfirmAck(result 0, heroID); the hero's talents grow by the changes
        private Reply[] ConfirmTalents(Request r)
        {
            int heroID = r.Int32();
            int[] talents = HeroTalents(r.Session.Account, heroID);
            for (int k = 0; k < 4; k++)
            {
                talents[k] += r.Int32();
            }
            ArmorTalentAccount a = ArmorTalentOf(r.Session.Account);
            lock (a)
            {
                a.Talents[heroID] = talents;
            }
            return new[] { new Reply(ArmorTalentId.talentChangedConfirmAck).Int32(0).Int32(heroID) };
        }

        // makeFashion / makeFashionWithGem(heroID, index) -> the new gold and gems: the items held and the gold are used, with
        // gems what is missing; makeFashionAck / makeFashionWithGemAck(result 0, heroID, index). A plain Make short of gold or
        // items is refused (result 1, the note when it is the gold), a Make with gems short of gems too (result 1, the note);
        // nothing is taken then
        private Reply[] MakeFashion(Request r, short ack)
        {
            int heroID = r.Int32();
            int index = r.Int32();
            bool plain = ack == ArmorTalentId.makeFashionAck;
            int[] cost = index >= 2 && index <= gFashionCosts.Length ? gFashionCosts[index - 1] : new[] { 0 };
            int gems = 0, lacking = 0;
            for (int i = 1; i + 1 < cost.Length; i += 2)
            {
                int missing = System.Math.Max(0, cost[i + 1] - StorageCount(r, cost[i]));
                int[] price;
                lacking += missing;
                if (gItemPrices.TryGetValue(cost[i], out price)) gems += price[1] * missing;
            }
            TavernShopAccount money = TavernShopOf(r);
            int gold;
            lock (money)
            {
                gold = System.Math.Min(money.Gold, cost[0]);
                gems += (cost[0] - gold) / GoldPerGem;
            }
            Reply note = plain ? Short(r, cost[0], 0) : Short(r, 0, gems);
            if (note != null || plain && lacking > 0)
            {
                List<Reply> refused = new List<Reply>();
                if (note != null) refused.Add(note);
                refused.Add(new Reply(ack).Byte(1).Int32(heroID).Int32(index));
                return refused.ToArray();
            }
            for (int i = 1; i + 1 < cost.Length; i += 2)
            {
                StorageTake(r, cost[i], System.Math.Min(cost[i + 1], StorageCount(r, cost[i])));
            }
            MakeSkin(r, heroID, index);
            return AddMoney(r, -gold, -gems, new Reply(ack).Byte(0).Int32(heroID).Int32(index));
        }

        // gotLootItem(playerEquipID, equipID, level, isNew, hole1..4, dps): a new equip in the backpack
        private static Reply LootItem(int id, int equipID)
        {
            return new Reply(ArmorTalentId.gotLootItem).Int32(id).Int32(equipID).Int32(1).Int32(1)
                .Int32(0).Int32(0).Int32(0).Int32(0).Single(0f);
        }

        // accountUnlockBox(heroID, boxID, boxType (0 keys, 1 gold, 2 gem), withoutKeyType) -> the equip box's weapon, then
        // accountUnlockBoxAck(result 0, playerEquipID, boxID, boxType)
        private Reply[] UnlockAccountBox(Request r)
        {
            r.Int32();
            int boxID = r.Int32();
            int boxType = r.Int32();
            int[] holds;
            if (!StorageBoxContents.TryGetValue(boxID, out holds) || holds[2] != 0)
            {
                return new[] { new Reply(ArmorTalentId.accountUnlockBoxAck).Int32(1).Int32(0).Int32(boxID).Int32(boxType) };
            }
            int id = Interlocked.Increment(ref mNextLootID);
            return new[] { LootItem(id, holds[0]), new Reply(ArmorTalentId.accountUnlockBoxAck).Int32(0).Int32(id).Int32(boxID).Int32(boxType) };
        }

        // The four WeaponData (id, equipID, level, skill, holes[4], stones[4], dps) of a player's hero that WinData comes
        // with: the weapons the hero wears, in their slots (as playerHeroInit puts them), the holed one with its holes and
        // runes (as playerEquipInit sends them).
        public void AccountWeapons(Reply reply, Account a, int hero)
        {
            int i = a.Heroes.IndexOf(hero);
            int[] worn = i >= 0 ? HeroEquips(a, i) : new int[4];
            PetRuneAccount runes = PetRuneKept(a);
            reply.Int16(4);
            for (int slot = 0; slot < 4; slot++)
            {
                bool holed = runes != null && worn[slot] != 0 && worn[slot] == runes.WeaponID;
                int[] holes = holed ? runes.Holes : new int[4], stones = holed ? runes.WeaponRunes : new int[4];
                reply.Int32(worn[slot]).Int32(EquipCfg(a, worn[slot])).Int32(1).String("")
                    .Bytes(System.Array.ConvertAll(holes, h => (byte)h)).Int16s(System.Array.ConvertAll(stones, s => (short)s)).Single(0f);
            }
        }

        // A player's strength: their picked hero's, its armor's and the ornaments it wears.
        public int Strength(Account account)
        {
            if (account == null || account.Heroes.Count == 0)
            {
                return 0;
            }
            int hero = SelectedHero(account);
            ArmorTalentAccount a = ArmorTalentOf(account);
            int fs = FsHero * HeroLevel(account, hero);
            lock (a)
            {
                fs += FsArmor * ArmorLevel(a, hero);
                int[] worn;
                if (a.WornOrnaments.TryGetValue(hero, out worn))
                {
                    foreach (int orna in worn)
                    {
                        int[] held = a.Ornaments.Find(o => o[0] == orna);
                        int[] cfg;
                        if (held != null && gOrnaments.TryGetValue(orna, out cfg))
                        {
                            fs += FsOrna * cfg[1] * held[1];
                        }
                    }
                }
            }
            return fs;
        }

        // AskUserInfo(userID) -> ChatUserInfo(WinData of that player: the hero they picked, its skin and level, their strength
        // and its furthest map; their weapons)
        private Reply[] AskUserInfo(Request r)
        {
            Account a = FindAccount(r.Int64());
            if (a == null)
            {
                return null;
            }
            (int Hero, int Face, int Level, int Map) shown = PlayerShown(a);
            Reply info = new Reply(ArmorTalentId.ChatUserInfo).String(a.DisName).Int64(a.UserID).Int32(shown.Hero).Byte((byte)shown.Face)
                .Byte((byte)a.Heroes.Count).Int32(Strength(a)).Int32(shown.Level).Int32(0).Int32(100).Int32(0).Int32(shown.Map)
                .Int32s().Int32s().Int32s();
            AccountWeapons(info, a, shown.Hero);
            return new[] { info };
        }

        // What a player's info, friend and mail rows show of them: the hero they picked, its skin and level, its furthest map.
        private (int Hero, int Face, int Level, int Map) PlayerShown(Account a)
        {
            if (a == null)
            {
                return (1, 1, 1, 1);
            }
            int hero = SelectedHero(a);
            return (hero, HeroSkin(a, hero), HeroLevel(a, hero), MapProgressOf(a.UserID, hero));
        }
    }
}
