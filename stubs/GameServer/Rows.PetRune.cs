// Stand-in for the game's server: the reply rows for jobs 5 and 6 (pets; runes), and the pets, runes and holed weapon an account starts with
// (its pet foods, crystals, roulette tickets and magic card are in the storage's starter items, Rows.Storage.cs).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Stand
    {
        // Message ids the client reads (Message.ClientHandle.OnMessage) and request ids (Message.Server) of these jobs.
        static class PetRuneId
        {
            public const short sellPetAck = 20, equipPetAck = 21, unEquipPetAck = 22, gotRune = 27,
                buyPetAck = 59, runeFuseAck = 61, playerEquipInit = 130, playerPetInit = 131, playerRuneInit = 134,
                equipMosaicAck = 156, equipRuneRemoveAck = 157, playerUnlockRunePackageAck = 232, feedPetAck = 239,
                evoPetAck = 240, gotPlayerPet = 241, petStartBattleAck = 243, playerUnlockPetPackage = 245,
                BuyPetSlotAck = 246, releasePetAck = 247, petFinishBattleAck = 248, equipOpenHoleAck = 311, runeLockAck = 323;

            public const short sellPet = 69, equipPet = 70, unEquipPet = 71, buyPet = 87, runeFuse = 89, equipMosaic = 105,
                equipRuneRemove = 106, clearRuneItemNew = 118, playerUnlockRunePackageReq = 142, feedPet = 145, evoPet = 146,
                petStartBattle = 147, playerUnlockPetPackageReq = 148, BuyPetSlot = 149, releasePet = 150,
                petFinishBattle = 151, RequestExtraData = 167, clearPetNew = 168, equipOpenHole = 193, runeLock = 199;
        }

        // The reply table's plain data (from the client's data/pet.csv, petFood.csv and runecfg.csv rows):
        // what a pet evolves into, the experience a food gives, the element an elixir adds one to (2 fire, 3 water,
        // 4 nature), the rune a drawing makes from six runes of the quality below (data/RuneDrawingCfg.csv's output by that
        // quality), the rune a rune package holds.
        static readonly Dictionary<int, int> gPetEvolvesTo = new Dictionary<int, int> { { 1, 3 } };
        static readonly Dictionary<int, int> gFoodExp = new Dictionary<int, int> { { 50, 100 } };
        static readonly Dictionary<int, int> gFoodElements = new Dictionary<int, int> { { 51, 2 }, { 52, 3 }, { 53, 4 } };
        static readonly int[] gFoodNeedCount = { 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6 };   // the elixirs a feed takes by the element's tens (the client's PetDataCfg.PetFoodNeedCount)
        static readonly Dictionary<int, int> gDrawingOutputs = new Dictionary<int, int> { { 1, 4 }, { 2, 5 }, { 3, 6 }, { 4, 7 } };
        const int PackageRune = 2;
        const int OpenedHoleType = 1;

        public class PetRecord
        {
            public int Id, PetID, Level, Exp, MaxExp, Fire, Water, Nature, Hp, Power;
            public byte IsFight;
        }

        public class RuneRecord
        {
            public int Id, RuneID, Count;
            public byte IsLock;
        }

        // What the stand-in keeps of an account's pets and runes: its pets, runes, the holed weapon and the packages in its storage
        // (player equip id -> config id: a pet package and a rune package).
        public class PetRuneAccount
        {
            public readonly List<PetRecord> Pets = new List<PetRecord>();
            public readonly List<RuneRecord> Runes = new List<RuneRecord>();
            public int WeaponID = 901, WeaponCfg = 5;
            public readonly int[] Holes = { 1, 2, 3, 0 };
            public readonly int[] WeaponRunes = new int[4];
            public readonly Dictionary<int, int> Packages = new Dictionary<int, int> { { 902, 25 }, { 903, 26 } };
            public int NextID = 3000;
        }

        public readonly Dictionary<long, PetRuneAccount> PetRuneAccounts = new Dictionary<long, PetRuneAccount>();

        private void RowsPetRune()
        {
            // the account's data after login: keeps the rows already there (other jobs' parts) and adds this one's
            Func<Request, Reply[]> before;
            Game.TryGetValue(PetRuneId.RequestExtraData, out before);
            Game[PetRuneId.RequestExtraData] = r => Join(before == null ? null : before(r), PetRuneInit(r));

            Game[PetRuneId.feedPet] = FeedPet;
            Game[PetRuneId.evoPet] = EvoPet;
            Game[PetRuneId.petStartBattle] = PetStartBattle;
            Game[PetRuneId.petFinishBattle] = r => { int id = r.Int32(); SetFight(r, id, 0); return new[] { new Reply(PetRuneId.petFinishBattleAck).Byte(0).Int32(id) }; };
            Game[PetRuneId.BuyPetSlot] = BuyPetSlot;
            Game[PetRuneId.releasePet] = r => { int id = r.Int32(); RemovePet(r, id); return new[] { new Reply(PetRuneId.releasePetAck).Byte(0).Int32(id) }; };
            Game[PetRuneId.sellPet] = r => { int id = r.Int32(); RemovePet(r, id); return new[] { new Reply(PetRuneId.sellPetAck).Int32(0).Int32(id) }; };
            Game[PetRuneId.equipPet] = r => new[] { new Reply(PetRuneId.equipPetAck).Int32(0).Int32(r.Int32()) };
            Game[PetRuneId.unEquipPet] = r => new[] { new Reply(PetRuneId.unEquipPetAck).Int32(0).Int32(r.Int32()) };
            Game[PetRuneId.buyPet] = BuyPet;
            Game[PetRuneId.playerUnlockPetPackageReq] = UnlockPetPackage;
            Game[PetRuneId.clearPetNew] = r => null;

            Game[PetRuneId.equipMosaic] = EquipMosaic;
            Game[PetRuneId.equipRuneRemove] = EquipRuneRemove;
            Game[PetRuneId.runeFuse] = RuneFuse;
            Game[PetRuneId.equipOpenHole] = EquipOpenHole;
            Game[PetRuneId.runeLock] = RuneLock;
            Game[PetRuneId.playerUnlockRunePackageReq] = UnlockRunePackage;
            Game[PetRuneId.clearRuneItemNew] = r => null;
        }

        private static Reply[] Join(Reply[] a, Reply[] b)
        {
            if (a == null) return b;
            if (b == null) return a;
            Reply[] all = new Reply[a.Length + b.Length];
            a.CopyTo(all, 0);
            b.CopyTo(all, a.Length);
            return all;
        }

        // A new account's pets and runes: a fire fox at its top level (two crystals evolve it), a water turtle to feed,
        // seven attack runes and two others, six good, rare and epic attack runes each (for the drawings), a weapon with
        // three holes, a pet package and a rune package.
        public PetRuneAccount PetRuneOf(Request r)
        {
            Account account = r.Session.Account ?? NewAccount("", "");
            r.Session.Account = account;
            lock (PetRuneAccounts)
            {
                PetRuneAccount a;
                if (!PetRuneAccounts.TryGetValue(account.UserID, out a))
                {
                    a = new PetRuneAccount();
                    a.Pets.Add(new PetRecord { Id = 1001, PetID = 1, Level = 20, Exp = 0, MaxExp = 2000, Fire = 5, Water = 2, Nature = 2, Hp = 250, Power = 25 });
                    a.Pets.Add(new PetRecord { Id = 1002, PetID = 2, Level = 5, Exp = 30, MaxExp = 500, Fire = 1, Water = 6, Nature = 1, Hp = 100, Power = 10 });
                    a.Runes.Add(new RuneRecord { Id = 2001, RuneID = 1, Count = 7 });
                    a.Runes.Add(new RuneRecord { Id = 2002, RuneID = 2, Count = 2 });
                    a.Runes.Add(new RuneRecord { Id = 2003, RuneID = 3, Count = 1 });
                    a.Runes.Add(new RuneRecord { Id = 2004, RuneID = 4, Count = 6 });
                    a.Runes.Add(new RuneRecord { Id = 2005, RuneID = 5, Count = 6 });
                    a.Runes.Add(new RuneRecord { Id = 2006, RuneID = 6, Count = 6 });
                    PetRuneAccounts[account.UserID] = a;
                }
                return a;
            }
        }

        // What the stand-in keeps of another account's pets and runes (null before its first login asked for them).
        private PetRuneAccount PetRuneKept(Account account)
        {
            lock (PetRuneAccounts)
            {
                PetRuneAccount a;
                PetRuneAccounts.TryGetValue(account.UserID, out a);
                return a;
            }
        }

        private Reply[] PetRuneInit(Request r)
        {
            PetRuneAccount a = PetRuneOf(r);
            List<Reply> replies = new List<Reply>();
            int n = a.Pets.Count;
            int[] id = new int[n], petID = new int[n], level = new int[n], exp = new int[n], fire = new int[n], water = new int[n],
                nature = new int[n], hp = new int[n], power = new int[n], maxExp = new int[n];
            byte[] fight = new byte[n], isNew = new byte[n];
            for (int i = 0; i < n; i++)
            {
                PetRecord p = a.Pets[i];
                id[i] = p.Id; petID[i] = p.PetID; level[i] = p.Level; exp[i] = p.Exp; fire[i] = p.Fire; water[i] = p.Water;
                nature[i] = p.Nature; fight[i] = p.IsFight; hp[i] = p.Hp; power[i] = p.Power; maxExp[i] = p.MaxExp;
            }
            // playerPetInit(id[], petID[], level[], curExp[], fire[], water[], nature[], isFight[], hp[], power[], maxExp[], isNew[])
            replies.Add(new Reply(PetRuneId.playerPetInit).Int32s(id).Int32s(petID).Int32s(level).Int32s(exp).Int32s(fire)
                .Int32s(water).Int32s(nature).Bytes(fight).Int32s(hp).Int32s(power).Int32s(maxExp).Bytes(isNew));

            // playerRuneInit(playerRuneID[], runeID[], playerEquipID[], attr[], attrValue[], count[], isLock[])
            int m = a.Runes.Count;
            int[] rid = new int[m], runeID = new int[m], zero = new int[m], count = new int[m];
            byte[] locks = new byte[m];
            for (int i = 0; i < m; i++)
            {
                rid[i] = a.Runes[i].Id; runeID[i] = a.Runes[i].RuneID; count[i] = a.Runes[i].Count; locks[i] = a.Runes[i].IsLock;
            }
            replies.Add(new Reply(PetRuneId.playerRuneInit).Int32s(rid).Int32s(runeID).Int32s(zero).Int32s(zero).Int32s(zero)
                .Int32s(count).Bytes(locks));

            // playerEquipInit(id, equipID, level, position (1 backpack), isNew, hole1..4, rune1..4, dps) for the holed weapon (unless
            // gone; worn: as Rows.Storage's EquipPosition) and the packages
            int axe = r.Session.Account.Gone.Contains(a.WeaponID) ? 0 : 1;
            int k = a.Packages.Count + axe;
            int[] eid = new int[k], cfg = new int[k];
            short[] elevel = new short[k], r1 = new short[k], r2 = new short[k], r3 = new short[k], r4 = new short[k];
            byte[] pos = new byte[k], enew = new byte[k], h1 = new byte[k], h2 = new byte[k], h3 = new byte[k], h4 = new byte[k];
            float[] dps = new float[k];
            if (axe == 1)
            {
                eid[0] = a.WeaponID; cfg[0] = a.WeaponCfg; dps[0] = 10f;
                h1[0] = (byte)a.Holes[0]; h2[0] = (byte)a.Holes[1]; h3[0] = (byte)a.Holes[2]; h4[0] = (byte)a.Holes[3];
                r1[0] = (short)a.WeaponRunes[0]; r2[0] = (short)a.WeaponRunes[1]; r3[0] = (short)a.WeaponRunes[2]; r4[0] = (short)a.WeaponRunes[3];
            }
            int e = axe;
            foreach (KeyValuePair<int, int> package in a.Packages)
            {
                eid[e] = package.Key;
                cfg[e] = package.Value;
                e++;
            }
            for (int i = 0; i < k; i++)
            {
                elevel[i] = 1;
                pos[i] = 1;
            }
            if (axe == 1)
            {
                pos[0] = EquipPosition(r.Session.Account, a.WeaponID);
            }
            replies.Add(new Reply(PetRuneId.playerEquipInit).Int32s(eid).Int32s(cfg).Int16s(elevel).Bytes(pos).Bytes(enew)
                .Bytes(h1).Bytes(h2).Bytes(h3).Bytes(h4).Int16s(r1).Int16s(r2).Int16s(r3).Int16s(r4).Singles(dps));
            return replies.ToArray();
        }

        private PetRecord FindPet(Request r, int id)
        {
            return PetRuneOf(r).Pets.Find(p => p.Id == id);
        }

        private void RemovePet(Request r, int id)
        {
            PetRuneOf(r).Pets.RemoveAll(p => p.Id == id);
        }

        // gotPlayerPet(id, petID, level, curExp, fire, water, nature, isFight, hp, power, maxExp)
        private static Reply PetReply(PetRecord p)
        {
            return new Reply(PetRuneId.gotPlayerPet).Int32(p.Id).Int32(p.PetID).Int32(p.Level).Int32(p.Exp).Int32(p.Fire)
                .Int32(p.Water).Int32(p.Nature).Byte(p.IsFight).Int32(p.Hp).Int32(p.Power).Int32(p.MaxExp);
        }

        // feedPet(petID, foodID) -> feedPetAck(petID, foodID, foodCount, level, curExp, maxExp, hp, power): an experience
        // food adds its experience (a full bar is one level more), an elixir one to its element, taking the count the pet
        // screen shows (as the client does)
        private Reply[] FeedPet(Request r)
        {
            int petID = r.Int32();
            int foodID = r.Int32();
            PetRecord p = FindPet(r, petID);
            if (p == null)
            {
                return null;
            }
            int exp;
            if (gFoodExp.TryGetValue(foodID, out exp))
            {
                p.Exp += exp;
                if (p.MaxExp > 0 && p.Exp >= p.MaxExp)
                {
                    p.Exp -= p.MaxExp;
                    p.Level++;
                }
            }
            int element, used = 1;
            gFoodElements.TryGetValue(foodID, out element);
            if (element == 2) used = gFoodNeedCount[p.Fire++ / 10];
            else if (element == 3) used = gFoodNeedCount[p.Water++ / 10];
            else if (element == 4) used = gFoodNeedCount[p.Nature++ / 10];
            StorageTake(r, foodID, used);
            return new[] { new Reply(PetRuneId.feedPetAck).Int32(petID).Int32(foodID).Int32(used).Int32(p.Level).Int32(p.Exp)
                .Int32(p.MaxExp).Int32(p.Hp).Int32(p.Power) };
        }

        // evoPet(petID) -> the evolved pet (level 1), then evoPetAck(0, prePetID, newPetID)
        private Reply[] EvoPet(Request r)
        {
            int petID = r.Int32();
            PetRuneAccount a = PetRuneOf(r);
            PetRecord p = FindPet(r, petID);
            int target;
            if (p == null || !gPetEvolvesTo.TryGetValue(p.PetID, out target))
            {
                return new[] { new Reply(PetRuneId.evoPetAck).Byte(1).Int32(petID).Int32(0) };
            }
            PetRecord evolved = new PetRecord { Id = ++a.NextID, PetID = target, Level = 1, MaxExp = p.MaxExp, Fire = p.Fire,
                Water = p.Water, Nature = p.Nature, Hp = p.Hp, Power = p.Power, IsFight = p.IsFight };
            a.Pets.Remove(p);
            a.Pets.Add(evolved);
            StorageTake(r, 55, 2);
            return new[] { PetReply(evolved), new Reply(PetRuneId.evoPetAck).Byte(0).Int32(petID).Int32(evolved.Id) };
        }

        // petStartBattle(petID) -> petStartBattleAck(0, the pet that fought before or 0, petID)
        private Reply[] PetStartBattle(Request r)
        {
            int petID = r.Int32();
            PetRecord before = PetRuneOf(r).Pets.Find(p => p.IsFight != 0);
            int beforeID = before == null || before.Id == petID ? 0 : before.Id;
            if (before != null)
            {
                before.IsFight = 0;
            }
            SetFight(r, petID, 1);
            return new[] { new Reply(PetRuneId.petStartBattleAck).Byte(0).Int32(beforeID).Int32(petID) };
        }

        private void SetFight(Request r, int petID, byte fight)
        {
            PetRecord p = FindPet(r, petID);
            if (p != null)
            {
                p.IsFight = fight;
            }
        }

        // BuyPetSlot(type 1: 16 more, 2: all the rest) -> the new gems (as the storage's slots), BuyPetSlotAck(result 0, type)
        private Reply[] BuyPetSlot(Request r)
        {
            byte type = r.Byte();
            Account account = r.Session.Account;
            int gems;
            lock (account)
            {
                gems = BuySlots(ref account.PetSlots, type == 1, type == 2);
            }
            return AddMoney(r, 0, -gems, new Reply(PetRuneId.BuyPetSlotAck).Byte(0).Byte(type));
        }

        // buyPet(petID) -> the pet, then buyPetAck(0, id, petID, level, position, isNew)
        private Reply[] BuyPet(Request r)
        {
            int petID = r.Int32();
            PetRuneAccount a = PetRuneOf(r);
            PetRecord p = new PetRecord { Id = ++a.NextID, PetID = petID, Level = 1, MaxExp = 100, Hp = 60, Power = 6 };
            a.Pets.Add(p);
            return new[] { PetReply(p), new Reply(PetRuneId.buyPetAck).Int32(0).Int32(p.Id).Int32(petID).Int32(1).Int32(0).Int32(1) };
        }

        // playerUnlockPetPackage(packageID) -> a level 1 fire fox, then playerUnlockPetPackage(0, playerPetID, packageID)
        private Reply[] UnlockPetPackage(Request r)
        {
            int packageID = r.Int32();
            PetRuneAccount a = PetRuneOf(r);
            a.Packages.Remove(packageID);
            PetRecord p = new PetRecord { Id = ++a.NextID, PetID = 1, Level = 1, MaxExp = 100, Hp = 60, Power = 6 };
            a.Pets.Add(p);
            return new[] { PetReply(p), new Reply(PetRuneId.playerUnlockPetPackage).Byte(0).Int32(p.Id).Int32(packageID) };
        }

        private RuneRecord FindRune(PetRuneAccount a, int id)
        {
            return a.Runes.Find(x => x.Id == id);
        }

        private static void UseRune(PetRuneAccount a, RuneRecord rune)
        {
            if (rune != null && --rune.Count <= 0)
            {
                a.Runes.Remove(rune);
            }
        }

        // gives one rune of runeID: one more of the kind the player has, or a new one
        private static Reply GiveRune(PetRuneAccount a, int runeID)
        {
            RuneRecord rune = a.Runes.Find(x => x.RuneID == runeID);
            if (rune == null)
            {
                rune = new RuneRecord { Id = ++a.NextID, RuneID = runeID };
                a.Runes.Add(rune);
            }
            rune.Count++;
            // gotRune(playerRuneID, runeID, playerEquipID, attr, attrValue, count)
            return new Reply(PetRuneId.gotRune).Int32(rune.Id).Int32(runeID).Int32(0).Int32(0).Int32(0).Int32(1);
        }

        // equipMosaic(playerEquipID, playerRuneIDs[4]) -> equipMosaicAck(0, playerEquipID, the equip's rune ids[4])
        private Reply[] EquipMosaic(Request r)
        {
            int equipID = r.Int32();
            short n = r.Int16();
            PetRuneAccount a = PetRuneOf(r);
            for (int i = 0; i < n; i++)
            {
                RuneRecord rune = FindRune(a, r.Int32());
                if (rune != null && i < 4 && equipID == a.WeaponID)
                {
                    a.WeaponRunes[i] = rune.RuneID;
                    UseRune(a, rune);
                }
            }
            return new[] { new Reply(PetRuneId.equipMosaicAck).Int32(0).Int32(equipID).Int32s(a.WeaponRunes) };
        }

        // equipRuneRemove(playerEquipID, runeIDs[4]) -> the runes back, then equipRuneRemoveAck(0, playerEquipID)
        private Reply[] EquipRuneRemove(Request r)
        {
            int equipID = r.Int32();
            short n = r.Int16();
            PetRuneAccount a = PetRuneOf(r);
            List<Reply> replies = new List<Reply>();
            for (int i = 0; i < n; i++)
            {
                int runeID = r.Int32();
                if (runeID != 0 && i < 4 && equipID == a.WeaponID && a.WeaponRunes[i] == runeID)
                {
                    a.WeaponRunes[i] = 0;
                    StorageTake(r, 3001, 1);
                    replies.Add(GiveRune(a, runeID));
                }
            }
            replies.Add(new Reply(PetRuneId.equipRuneRemoveAck).Int32(0).Int32(equipID));
            return replies.ToArray();
        }

        // runeFuse(playerRuneIDs[6], quality, itemID) -> the drawing's rune, then runeFuseAck(0, playerRuneID, itemID);
        // runeFuseAck(1, 0, itemID) and nothing taken without the drawing's item or without each rune as many times as it is sent
        private Reply[] RuneFuse(Request r)
        {
            short n = r.Int16();
            PetRuneAccount a = PetRuneOf(r);
            int[] ids = new int[n];
            for (int i = 0; i < n; i++)
            {
                ids[i] = r.Int32();
            }
            int quality = r.Int32();
            int itemID = r.Int32();
            bool held = Array.TrueForAll(ids, id => { RuneRecord rune = FindRune(a, id); return rune != null && rune.Count >= Array.FindAll(ids, x => x == id).Length; });
            if (StorageCount(r, itemID) < 1 || !held)
            {
                return new[] { new Reply(PetRuneId.runeFuseAck).Int32(1).Int32(0).Int32(itemID) };
            }
            int runeID = 0;
            foreach (int id in ids)
            {
                RuneRecord rune = FindRune(a, id);
                runeID = rune.RuneID;
                UseRune(a, rune);
            }
            int fused;
            if (!gDrawingOutputs.TryGetValue(quality, out fused))
            {
                fused = runeID;
            }
            StorageTake(r, itemID, 1);
            Reply got = GiveRune(a, fused);
            int playerRuneID = a.Runes.Find(x => x.RuneID == fused).Id;
            return new[] { got, new Reply(PetRuneId.runeFuseAck).Int32(0).Int32(playerRuneID).Int32(itemID) };
        }

        // equipOpenHole(playerEquipID) -> equipOpenHoleAck(hole index, playerEquipID, hole type) for the next closed hole
        private Reply[] EquipOpenHole(Request r)
        {
            int equipID = r.Int32();
            PetRuneAccount a = PetRuneOf(r);
            int hole = equipID == a.WeaponID ? Array.IndexOf(a.Holes, 0) + 1 : 0;
            if (hole > 0)
            {
                a.Holes[hole - 1] = OpenedHoleType;
                StorageTake(r, 3002, 1);
            }
            return new[] { new Reply(PetRuneId.equipOpenHoleAck).Byte((byte)hole).Int32(equipID).Int32(OpenedHoleType) };
        }

        // runeLock(playerRuneID, isLock) -> runeLockAck(0, playerRuneID, isLock)
        private Reply[] RuneLock(Request r)
        {
            int id = r.Int32();
            byte isLock = r.Byte();
            RuneRecord rune = FindRune(PetRuneOf(r), id);
            if (rune != null)
            {
                rune.IsLock = isLock;
            }
            return new[] { new Reply(PetRuneId.runeLockAck).Byte(0).Int32(id).Byte(isLock) };
        }

        // playerUnlockRunePackage(packageID) -> the package's rune, then playerUnlockRunePackageAck(0, packageID, playerRuneID, count)
        private Reply[] UnlockRunePackage(Request r)
        {
            int packageID = r.Int32();
            PetRuneAccount a = PetRuneOf(r);
            a.Packages.Remove(packageID);
            Reply got = GiveRune(a, PackageRune);
            int playerRuneID = a.Runes.Find(x => x.RuneID == PackageRune).Id;
            return new[] { got, new Reply(PetRuneId.playerUnlockRunePackageAck).Byte(0).Int32(packageID).Int32(playerRuneID).Int32(1) };
        }
    }
}
