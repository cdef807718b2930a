// Stand-in for the game's server: the reply rows for job 2 (storage: equip and unequip weapons and power items, sell, abandon, decompose, unlock boxes, buy slots), charged or paid at the client's prices.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Stand
    {
        // The storage's message ids.
        public static class StorageId
        {
            // Message ids the client reads (Message.ClientHandle.OnMessage).
            public const short gotLootItem = 23;
            public const short gotPowerItem = 24;
            public const short activeStuffAck = 26;
            public const short equipDeAck = 60;
            public const short playerItemInit = 129;
            public const short heroEquipWeaponAck = 138;
            public const short heroUnEquipWeaponAck = 139;
            public const short sellItemAck = 140;
            public const short heroEquipPowerItemAck = 141;
            public const short heroUnEquipPowerItemAck = 142;
            public const short heroUnlockBoxAck = 143;
            public const short heroUnlockBoxWithoutKeyAck = 144;
            public const short BuyStorageSlotAck = 145;
            public const short heroUnlockItemBoxItemAck = 147;
            public const short playerUnlockPackageAck = 231;
            public const short sellStuffItemAck = 300;

            // Request ids (Message.Server).
            public const short heroEquipWeapon = 59;
            public const short heroUnEquipWeapon = 60;
            public const short sellItem = 61;
            public const short abandonItem = 62;
            public const short heroEquipPowerItem = 63;
            public const short heroUnEquipPowerItem = 64;
            public const short heroUnLockBox = 65;
            public const short heroUnLockBoxWithoutKey = 66;
            public const short heroUnLockItemBox = 67;
            public const short BuyStorageSlot = 68;
            public const short clearStorageNew = 72;
            public const short activeStuff = 73;
            public const short equipDe = 88;
            public const short playerUnlockPackage = 141;
            public const short RequestExtraData = 167;
            public const short sellStuffItem = 192;
        }

        // The reply table of the storage. What a new account finds in its storage: equips {player equip id, config id}
        // and items {config id, count, position (2 power items, 8 materials)}.
        public static readonly int[][] StorageStarterEquips = { new[] { 201, 1 }, new[] { 202, 5 }, new[] { 203, 23 }, new[] { 204, 21 }, new[] { 205, 24 }, new[] { 206, 23 } };
        public static readonly int[][] StorageStarterItems = { new[] { 32, 5, 2 }, new[] { 33, 5, 2 }, new[] { 34, 1, 2 }, new[] { 1101, 1, 8 }, new[] { 42, 10, 8 },
            new[] { 40, 10, 8 }, new[] { 41, 10, 8 }, new[] { 3203, 3, 8 }, new[] { 3204, 1, 8 },   // armor materials, potential books (jobs 7, 8)
            new[] { 50, 5, 6 }, new[] { 51, 3, 6 }, new[] { 55, 2, 0 }, new[] { 3001, 3, 8 }, new[] { 3002, 1, 8 } };   // pet foods, pet crystals, roulette tickets, a magic card (jobs 5, 6)

        // What a box (config id) holds: {config id, count, position of an item (0 for an equip)}.
        public static readonly Dictionary<int, int[]> StorageBoxContents = new Dictionary<int, int[]>
        {
            { 20, new[] { 5, 1, 0 } },      // equipment box: a battle axe
            { 23, new[] { 9, 1, 0 } },      // personal chest: a war hammer
            { 21, new[] { 30, 3, 2 } },     // item box: 3 health potions
            { 24, new[] { 31, 2, 2 } },     // gift pack: 2 mana potions
        };

        // The prices the client shows (from its data/item.csv and UIStorageUpdate): what selling or decomposing an item
        // gives (config id -> gold, item.csv's sell), the key a box takes {key id, count} (bought at the shop's price when
        // missing), an item box's price without a key {gold, gems}, and the gems for 16 more slots (all: by the 16).
        public static readonly Dictionary<int, int> StorageSellPrices = new Dictionary<int, int>
        {
            { 1, 100 }, { 2, 100 }, { 3, 100 }, { 4, 100 }, { 5, 240 }, { 6, 240 }, { 7, 240 }, { 8, 240 }, { 9, 600 }, { 10, 600 },
            { 20, 200 }, { 21, 100 }, { 22, 10 }, { 23, 300 }, { 30, 20 }, { 31, 20 }, { 32, 30 }, { 33, 30 }, { 40, 10 }, { 41, 16 },
            { 42, 12 }, { 50, 10 }, { 51, 20 }, { 52, 20 }, { 53, 20 }, { 55, 50 }, { 60, 300 }, { 61, 300 }, { 1100, 5 }, { 1101, 10 },
        };
        static readonly Dictionary<int, int[]> gStorageBoxKeys = new Dictionary<int, int[]> { { 23, new[] { 1101, 1 } } };
        static readonly Dictionary<int, int[]> gStorageItemBoxPrices = new Dictionary<int, int[]> { { 21, new[] { 650, 30 } } };
        public const int SlotsGems = 66, MaxSlots = 96;

        // What the stand-in keeps of an account's storage: equips (player equip id -> config id) and where each item goes
        // (config id -> position). The items' counts are the ones the shop keeps (Rows.TavernShop.cs), so that what the
        // player buys adds to what the storage held.
        private class StorageData
        {
            public readonly Dictionary<int, int> Equips = new Dictionary<int, int>();
            public readonly Dictionary<int, int> Positions = new Dictionary<int, int>();
            public int NextEquipID = 300;
        }

        private readonly Dictionary<long, StorageData> mStorage = new Dictionary<long, StorageData>();

        private void RowsStorage()
        {
            // sent by the client after LoginAck; other jobs may answer it too, so the storage's replies are added after theirs
            Func<Request, Reply[]> before;
            Game.TryGetValue(StorageId.RequestExtraData, out before);
            Game[StorageId.RequestExtraData] = r => StorageJoin(before == null ? null : before(r), StorageInit(r));

            // equip and unequip: the ack repeats the request (result 0, hero, player item id, position); the hero keeps the
            // weapon or power item
            Game[StorageId.heroEquipWeapon] = r => StorageWear(r, StorageId.heroEquipWeaponAck, true);
            Game[StorageId.heroUnEquipWeapon] = r => StorageWear(r, StorageId.heroUnEquipWeaponAck, false);
            Game[StorageId.heroEquipPowerItem] = r => StorageWear(r, StorageId.heroEquipPowerItemAck, true, true);
            Game[StorageId.heroUnEquipPowerItem] = r => StorageWear(r, StorageId.heroUnEquipPowerItemAck, false, true);

            Game[StorageId.sellItem] = StorageSellItem;
            Game[StorageId.abandonItem] = r => { StorageRemoveEquip(r, r.Int32()); return new Reply[0]; };   // the client removes it itself
            Game[StorageId.equipDe] = StorageEquipDe;
            Game[StorageId.heroUnLockBox] = r => { r.Int32(); return StorageUnlockEquipBox(r, r.Int32(), -1); };
            Game[StorageId.heroUnLockBoxWithoutKey] = r => { r.Int32(); int box = r.Int32(); return StorageUnlockEquipBox(r, box, r.Int32()); };
            Game[StorageId.heroUnLockItemBox] = StorageUnlockItemBox;
            Game[StorageId.playerUnlockPackage] = StorageUnlockPackage;
            Game[StorageId.BuyStorageSlot] = StorageBuySlots;
            Game[StorageId.activeStuff] = r => { int item = r.Int32(); StorageTake(r, item, 1); return new[] { new Reply(StorageId.activeStuffAck).Int32(0).Int32(item) }; };
            Game[StorageId.sellStuffItem] = StorageSellStuffItem;
            Game[StorageId.clearStorageNew] = r => new Reply[0];
        }

        private static Reply[] StorageJoin(Reply[] first, Reply[] second)
        {
            if (first == null || first.Length == 0)
            {
                return second;
            }
            Reply[] all = new Reply[first.Length + second.Length];
            first.CopyTo(all, 0);
            second.CopyTo(all, first.Length);
            return all;
        }

        // The account's storage, filled from the starter rows the first time.
        private StorageData StorageOf(Request r)
        {
            long user = r.Session.Account == null ? 0 : r.Session.Account.UserID;
            lock (mStorage)
            {
                StorageData data;
                if (!mStorage.TryGetValue(user, out data))
                {
                    data = new StorageData();
                    foreach (int[] e in StorageStarterEquips)
                    {
                        data.Equips[e[0]] = e[1];
                    }
                    Dictionary<int, int> counts = TavernShopOf(r).Items;
                    foreach (int[] i in StorageStarterItems)
                    {
                        int have;
                        counts.TryGetValue(i[0], out have);
                        counts[i[0]] = have + i[1];
                        data.Positions[i[0]] = i[2];
                    }
                    mStorage[user] = data;
                }
                return data;
            }
        }

        // RequestExtraData -> playerItemInit(id[], count[], position[], isNew[]) and playerEquipInit of the storage's equips (in the storage: position 1)
        private Reply[] StorageInit(Request r)
        {
            StorageData data = StorageOf(r);
            List<int> ids = new List<int>(), counts = new List<int>(), positions = new List<int>();
            List<int> equips = new List<int>(), cfgs = new List<int>();
            lock (mStorage)
            {
                foreach (KeyValuePair<int, int> i in TavernShopOf(r).Items)
                {
                    int position;
                    data.Positions.TryGetValue(i.Key, out position);
                    ids.Add(i.Key);
                    counts.Add(i.Value);
                    positions.Add(position);
                }
                foreach (KeyValuePair<int, int> e in data.Equips)
                {
                    equips.Add(e.Key);
                    cfgs.Add(e.Value);
                }
            }
            int n = equips.Count;
            short[] level = new short[n];
            byte[] inStorage = new byte[n];
            for (int i = 0; i < n; i++)
            {
                level[i] = 1;
                inStorage[i] = EquipPosition(r.Session.Account, equips[i]);
            }
            short[] zero16 = new short[n];
            byte[] zero8 = new byte[n];
            return new[]
            {
                new Reply(StorageId.playerItemInit).Int32s(ids.ToArray()).Int32s(counts.ToArray()).Int32s(positions.ToArray()).Int32s(new int[ids.Count]),
                new Reply(ID_playerEquipInit).Int32s(equips.ToArray()).Int32s(cfgs.ToArray()).Int16s(level).Bytes(inStorage).Bytes(zero8)
                    .Bytes(zero8).Bytes(zero8).Bytes(zero8).Bytes(zero8)
                    .Int16s(zero16).Int16s(zero16).Int16s(zero16).Int16s(zero16).Singles(new float[n]),
            };
        }

        private void StorageRemoveEquip(Request r, int playerEquipID)
        {
            StorageData data = StorageOf(r);
            lock (mStorage)
            {
                data.Equips.Remove(playerEquipID);
            }
            lock (r.Session.Account)
            {
                r.Session.Account.Gone.Add(playerEquipID);
            }
        }

        // heroEquipWeapon / heroUnEquipWeapon(heroID, playerEquipID, position 1-4), heroEquipPowerItem /
        // heroUnEquipPowerItem(heroID, itemID, position 1-2) -> the ack with the request's fields
        private Reply[] StorageWear(Request r, short ack, bool on, bool power = false)
        {
            int hero = r.Int32();
            int equip = r.Int32();
            int pos = r.Int32();
            Account a = r.Session.Account;
            int i = a.Heroes.IndexOf(hero);
            if (i >= 0 && pos >= 1 && pos <= (power ? 2 : 4))
            {
                lock (a)
                {
                    int[] worn = power ? HeroPowerItems(a, hero) : HeroEquips(a, i);
                    worn[pos - 1] = on ? equip : 0;
                    (power ? a.PowerItems : a.Worn)[hero] = worn;
                }
            }
            return new[] { new Reply(ack).Int32(0).Int32(hero).Int32(equip).Int32(pos) };
        }

        // equip1..4 of the account's i-th hero (playerHeroInit): its first weapon in equip2 until the player changes them,
        // none that is gone
        public static int[] HeroEquips(Account a, int i)
        {
            lock (a)
            {
                int[] worn;
                if (!a.Worn.TryGetValue(a.Heroes[i], out worn))
                {
                    worn = new[] { 0, a.EquipIDs[i], 0, 0 };
                }
                int[] left = new int[4];
                for (int k = 0; k < 4; k++)
                {
                    left[k] = a.Gone.Contains(worn[k]) ? 0 : worn[k];
                }
                return left;
            }
        }

        // battleItem1..2 of the account's hero (playerHeroInit): none until the player puts power items on
        public static int[] HeroPowerItems(Account a, int hero)
        {
            lock (a)
            {
                int[] items;
                return a.PowerItems.TryGetValue(hero, out items) ? (int[])items.Clone() : new int[2];
            }
        }

        // The position an equip of the account has at login (playerEquipInit): 0 when a hero wears it (as the heroes'
        // first weapons), else 1 (the storage)
        public static byte EquipPosition(Account a, int playerEquipID)
        {
            for (int i = 0; i < a.Heroes.Count; i++)
            {
                if (Array.IndexOf(HeroEquips(a, i), playerEquipID) >= 0)
                {
                    return 0;
                }
            }
            return 1;
        }

        // How many of an item the account's storage holds.
        private int StorageCount(Request r, int itemID)
        {
            StorageOf(r);
            lock (mStorage)
            {
                int have;
                TavernShopOf(r).Items.TryGetValue(itemID, out have);
                return have;
            }
        }

        // Takes count of an item out of the account's storage; returns what is left.
        private int StorageTake(Request r, int itemID, int count)
        {
            StorageOf(r);
            Dictionary<int, int> counts = TavernShopOf(r).Items;
            lock (mStorage)
            {
                int have;
                if (!counts.TryGetValue(itemID, out have))
                {
                    return 0;
                }
                if (have <= count)
                {
                    counts.Remove(itemID);
                    return 0;
                }
                counts[itemID] = have - count;
                return have - count;
            }
        }

        // Puts count of an item into the account's storage; returns the new count.
        private int StoragePut(Request r, int itemID, int count, int position)
        {
            StorageData data = StorageOf(r);
            Dictionary<int, int> counts = TavernShopOf(r).Items;
            lock (mStorage)
            {
                int have;
                counts.TryGetValue(itemID, out have);
                counts[itemID] = have + count;
                if (!data.Positions.ContainsKey(itemID))
                {
                    data.Positions[itemID] = position;
                }
                return have + count;
            }
        }

        // sellItem(heroID, itemID, flag, equipPos) -> sellItemAck(result 0, heroID, itemID, flag, equipPos)
        private Reply[] StorageSellItem(Request r)
        {
            int hero = r.Int32();
            int item = r.Int32();
            int flag = r.Int32();
            int pos = r.Int32();
            int gold = StorageEquipPrice(r, item);
            StorageRemoveEquip(r, item);
            return AddMoney(r, gold, 0, new Reply(StorageId.sellItemAck).Int32(0).Int32(hero).Int32(item).Int32(flag).Int32(pos));
        }

        // equipDe(playerEquipID) -> the new gold, equipDeAck(result 0, playerEquipID, returned runes (none), player rune 0,
        // gold (the equip's sell price), item 0)
        private Reply[] StorageEquipDe(Request r)
        {
            int equip = r.Int32();
            int gold = StorageEquipPrice(r, equip);
            StorageRemoveEquip(r, equip);
            return AddMoney(r, gold, 0, new Reply(StorageId.equipDeAck).Int32(0).Int32(equip).Int32s().Int32(0).Int32(gold).Int32(0));
        }

        // What selling a player equip gives: the sell price of its config.
        private int StorageEquipPrice(Request r, int playerEquipID)
        {
            StorageOf(r);
            PetRuneOf(r);
            int price;
            StorageSellPrices.TryGetValue(EquipCfg(r.Session.Account, playerEquipID), out price);
            return price;
        }

        // The config id of an account's player equip: a storage equip, a hero's weapon or the runes' weapon (else 0).
        private int EquipCfg(Account a, int playerEquipID)
        {
            StorageData data;
            int cfg, i = a.EquipIDs.IndexOf(playerEquipID);
            lock (mStorage)
            {
                if (mStorage.TryGetValue(a.UserID, out data) && data.Equips.TryGetValue(playerEquipID, out cfg))
                {
                    return cfg;
                }
            }
            PetRuneAccount runes = PetRuneKept(a);
            return i >= 0 ? a.EquipCfgs[i] : runes != null && runes.WeaponID == playerEquipID ? runes.WeaponCfg : 0;
        }

        // The config id of a box (player equip id) in the storage.
        private int StorageBoxOf(Request r, int boxID)
        {
            StorageData data = StorageOf(r);
            lock (mStorage)
            {
                int box;
                data.Equips.TryGetValue(boxID, out box);
                return box;
            }
        }

        // Puts an equip (config id) into the account's storage; returns its player equip id.
        private int StoragePutEquip(Request r, int cfg)
        {
            StorageData data = StorageOf(r);
            lock (mStorage)
            {
                int id = data.NextEquipID++;
                data.Equips[id] = cfg;
                return id;
            }
        }

        // The equip out of a box: gotLootItem(playerEquipID, config id, level 1, isNew 1, holes 0, dps 0).
        private Reply StorageGotEquip(Request r, int boxID, out int newID)
        {
            StorageData data = StorageOf(r);
            int cfg;
            lock (mStorage)
            {
                int box;
                data.Equips.TryGetValue(boxID, out box);
                int[] content;
                cfg = StorageBoxContents.TryGetValue(box, out content) ? content[0] : 1;
                data.Equips.Remove(boxID);
                newID = data.NextEquipID++;
                data.Equips[newID] = cfg;
            }
            return new Reply(StorageId.gotLootItem).Int32(newID).Int32(cfg).Int32(1).Int32(1)
                .Int32(0).Int32(0).Int32(0).Int32(0).Single(0f);
        }

        // heroUnLockBox(heroID, boxID) -> the equip, heroUnlockBoxAck(result 0, boxID, new equip id);
        // heroUnLockBoxWithoutKey(heroID, boxID, type 1 gold / 2 gems) -> the new gold and gems (the keys held are used,
        // the missing ones paid at the key's price), the equip, heroUnlockBoxWithoutKeyAck(result 0, boxID, new equip id, type)
        private Reply[] StorageUnlockEquipBox(Request r, int boxID, int type)
        {
            int[] key;
            int missing = 0;
            if (gStorageBoxKeys.TryGetValue(StorageBoxOf(r, boxID), out key))
            {
                missing = Math.Max(0, key[1] - StorageCount(r, key[0]));
                StorageTake(r, key[0], key[1] - missing);
            }
            int newID;
            Reply got = StorageGotEquip(r, boxID, out newID);
            if (type < 0)
            {
                return new[] { got, new Reply(StorageId.heroUnlockBoxAck).Int32(0).Int32(boxID).Int32(newID) };
            }
            int[] price = key == null ? new int[3] : gItemPrices[key[0]];
            return StorageJoin(AddMoney(r, type == 1 ? -price[0] * missing : 0, type == 2 ? -price[1] * missing : 0, got),
                new[] { new Reply(StorageId.heroUnlockBoxWithoutKeyAck).Int32(0).Int32(boxID).Int32(newID).Int32(type) });
        }

        // The items out of a box: gotPowerItem(config id, count now held, position, isNew 1); content = {config id, count, position}.
        private int[] StorageBoxItems(Request r, int boxID, out Reply got)
        {
            StorageData data = StorageOf(r);
            int box;
            lock (mStorage)
            {
                data.Equips.TryGetValue(boxID, out box);
                data.Equips.Remove(boxID);
            }
            int[] content;
            if (!StorageBoxContents.TryGetValue(box, out content))
            {
                content = new[] { 30, 1, 2 };
            }
            int held = StoragePut(r, content[0], content[1], content[2]);
            got = new Reply(StorageId.gotPowerItem).Int32(content[0]).Int32(held).Int32(content[2]).Int32(1);
            return content;
        }

        // heroUnLockItemBox(boxID, type 1 gold / 2 gems) -> the new gold and gems (the box's price), the items,
        // heroUnlockItemBoxItemAck(result 0, boxID, item, type, count, quality 2)
        private Reply[] StorageUnlockItemBox(Request r)
        {
            int boxID = r.Int32();
            int type = r.Int32();
            int[] price;
            if (!gStorageItemBoxPrices.TryGetValue(StorageBoxOf(r, boxID), out price))
            {
                price = new int[2];
            }
            Reply got;
            int[] content = StorageBoxItems(r, boxID, out got);
            return StorageJoin(AddMoney(r, type == 1 ? -price[0] : 0, type == 2 ? -price[1] : 0, got),
                new[] { new Reply(StorageId.heroUnlockItemBoxItemAck).Int32(0).Int32(boxID).Int32(content[0]).Int32(type).Int32(content[1]).Int32(2) });
        }

        // playerUnlockPackage(packageID) -> the items, playerUnlockPackageAck(result 0, packageID, item)
        private Reply[] StorageUnlockPackage(Request r)
        {
            int packageID = r.Int32();
            Reply got;
            int[] content = StorageBoxItems(r, packageID, out got);
            return new[] { got, new Reply(StorageId.playerUnlockPackageAck).Byte(0).Int32(packageID).Int32(content[0]) };
        }

        // sellStuffItem(itemID, count) -> the new gold (the item's sell price times the count), sellStuffItemAck(result 0, itemID, count)
        private Reply[] StorageSellStuffItem(Request r)
        {
            int item = r.Int32();
            int count = r.Int32();
            int price;
            StorageSellPrices.TryGetValue(item, out price);
            StorageTake(r, item, count);
            return AddMoney(r, price * count, 0, new Reply(StorageId.sellStuffItemAck).Byte(0).Int32(item).Int32(count));
        }

        // BuyStorageSlot(type 2: 16 more, 3: all the rest) -> the new gems, BuyStorageSlotAck(result 0, type)
        private Reply[] StorageBuySlots(Request r)
        {
            int type = r.Int32();
            Account account = r.Session.Account;
            int gems;
            lock (account)
            {
                gems = BuySlots(ref account.LootSlots, type == 2, type == 3);
            }
            return AddMoney(r, 0, -gems, new Reply(StorageId.BuyStorageSlotAck).Int32(0).Int32(type));
        }

        // 16 more slots, or all the rest (the storage's and the pets'): the gems they cost, as the client shows them
        private static int BuySlots(ref int slots, bool more, bool all)
        {
            int left = MaxSlots - slots;
            if (more && left >= 16)
            {
                slots += 16;
                return SlotsGems;
            }
            if (all)
            {
                slots = MaxSlots;
                return SlotsGems * left / 16;
            }
            return 0;
        }

        // A box bought (config id) goes into the storage as the storage's own boxes are: gotLootItem(new player equip id, box, ...).
        private Reply StorageGotBox(Request r, int box)
        {
            StorageData data = StorageOf(r);
            int id;
            lock (mStorage)
            {
                id = data.NextEquipID++;
                data.Equips[id] = box;
            }
            return new Reply(StorageId.gotLootItem).Int32(id).Int32(box).Int32(1).Int32(1)
                .Int32(0).Int32(0).Int32(0).Int32(0).Single(0f);
        }
    }
}
