/*
 * Holds the pet and combat-strength configuration tables and the player's owned pets. PetExpMgr
 * and PlayerFsMgr each load one CSV text asset into a list of row objects (PetExpCfg, FsCfg). Both
 * look rows up by a 1-based level that is really the row's position after the header.
 * PlayerPetManager keeps PlayerPet objects in a Hashtable keyed by their unique id, and answers
 * counting, sorting and evolution queries by pairing each pet with its PetCfg from PetSysMgr.
 * PlayerPet.Init and PlayerPetManager share the new-pet counter: Init raises it and ClearPetNew
 * lowers it. The CSV loaders must run before any level lookup, or those lookups return null.
 */
namespace Config
{

    //玩家宠物食物表
    public class PetFood
    {
        //宠物食物类型-经验药剂
        public const int PetFoodType_Exp = 1;
        //宠物食物类型-火之药剂
        public const int PetFoodType_Fire = 2;
        //宠物食物类型-水之药剂
        public const int PetFoodType_Water = 3;
        //宠物食物类型-自然药剂
        public const int PetFoodType_Nature = 4;

        //食物ID
        public int id;
        //食物类型
        public int type;
        //2级食物提供的经验
        public int exp;
        //1级食物消耗的数量
        public int consume;

        public PetFood()
        {
        }

        /// <summary>
        /// Copies the four values as given with no checks; nothing here makes type one of the
        /// PetFoodType_ constants above.
        /// </summary>
        public void Init(int ID, int Type, int Exp, int Consume)
        {
            id = ID;
            type = Type;
            exp = Exp;
            consume = Consume;
        }
    }
    //宠物升级经验的管理类
    public class PetExpMgr
    {
        //宠物升级信息--数组
        private System.Collections.ArrayList lstPetExps;
        /// <summary>
        /// Lazily created singleton; Instance() builds it on the first call and afterwards returns
        /// the same object, along with whatever rows it has loaded.
        /// </summary>
        private static PetExpMgr s;

        private PetExpMgr()
        {
            lstPetExps = new System.Collections.ArrayList();
        }
        public static PetExpMgr Instance()
        {
            if (null == s)
                s = new PetExpMgr();
            return s;
        }
        //通过宠物等级，返回宠物升级信息
        public PetExpCfg GetPetExp(int lvl)
        {
            // Level maps to list position: lvl 1 reads index 0 and lvl 5 reads index 4. The level
            // column parsed from the file is not consulted, so rows must be stored in level order
            // with no gaps. A lvl of 0, a negative lvl, or one past the row count gives null.
            if (lvl > lstPetExps.Count || lvl < 1)
                return null;
            return lstPetExps[lvl - 1] as PetExpCfg;
        }
        //打开宠物升级信息文件
        public bool OpenPetExpCSVFile()
        {
            // If the asset can't be loaded this returns false and nothing is added to the list.
            UnityEngine.TextAsset csvFile = K17Tools.Load("data/petExp") as UnityEngine.TextAsset;
            if (null == csvFile)
                return default(bool);
            bool isFirstRow = true;

            string fileText = csvFile.text;

            // Windows换行符是\r\n，Mac换行符是\n，这里把Windows的换行符转成Mac的换行符
            fileText = fileText.Replace("\r\n", "\n");
            // After normalising, a trailing newline leaves an empty last element, which the loop
            // condition treats as the end of data. A blank line in the middle also stops reading
            // at that point.
            string[] strRows = fileText.Split('\n');
            {
                string[] strTemps;
                for (int i = 0; i < strRows.Length && strRows[i] != string.Empty; ++i)
                {
                    strTemps = strRows[i].Split(',');

                    // The first row is a header and is skipped without parsing.
                    if (isFirstRow)
                    {
                        isFirstRow = false;
                    }
                    else
                    {
                        try
                        {
                            int idx = 0;

                            // Seventeen columns are read in this fixed order. A row with fewer
                            // fields throws IndexOutOfRangeException, which the catch turns into a
                            // false return; extra trailing fields are ignored.
                            int lvl = K17Tools.int_Parse(strTemps[idx++]);
                            int exp1 = K17Tools.int_Parse(strTemps[idx++]);
                            int exp2 = K17Tools.int_Parse(strTemps[idx++]);
                            int exp3 = K17Tools.int_Parse(strTemps[idx++]);
                            int exp4 = K17Tools.int_Parse(strTemps[idx++]);
                            int exp5 = K17Tools.int_Parse(strTemps[idx++]);
                            // The hp and attack columns are parsed as floats and cast to int, and
                            // the cast truncates toward zero, so a cell such as 12.7 becomes 12.
                            int hp1 = (int)K17Tools.float_Parse(strTemps[idx++]);
                            int attak1 = (int)K17Tools.float_Parse(strTemps[idx++]);
                            int hp2 = (int)K17Tools.float_Parse(strTemps[idx++]);
                            int attack2 = (int)K17Tools.float_Parse(strTemps[idx++]);
                            int hp3 = (int)K17Tools.float_Parse(strTemps[idx++]);
                            int attack3 = (int)K17Tools.float_Parse(strTemps[idx++]);
                            int hp4 = (int)K17Tools.float_Parse(strTemps[idx++]);
                            int attack4 = (int)K17Tools.float_Parse(strTemps[idx++]);
                            int fire = K17Tools.int_Parse(strTemps[idx++]);
                            int water = K17Tools.int_Parse(strTemps[idx++]);
                            int nature = (int)K17Tools.float_Parse(strTemps[idx++]);

                            PetExpCfg petExp = new PetExpCfg();
                            petExp.Init(lvl, exp1, exp2, exp3, exp4, exp5, hp1, attak1, hp2, attack2, hp3, attack3, hp4, attack4, fire, water, nature);

                            // Rows are appended, so loading twice doubles the list, and level
                            // lookups then still read the first copy.
                            lstPetExps.Add(petExp);
                        }
                        catch (System.Exception err)
                        {
                            // Rows added before the bad one stay in the list; the loader returns
                            // false without removing them.
                            UnityEngine.Debug.Log("petExp.csv error " + err.StackTrace);
                            return default(bool);
                        }
                    }
                }
            }
            return true;
        }
    }
    //宠物升级信息
    public class PetExpCfg
    {
        //等级
        public int level;
        //1级宠物经验
        public int exp1;
        //2级宠物经验
        public int exp2;
        //3级宠物经验
        public int exp3;
        //4级宠物经验
        public int exp4;
        //5级宠物经验
        public int exp5;
        //1级宠物生命值
        public int hp1;
        //1级宠物攻击力
        public int power1;
        //2级宠物生命值
        public int hp2;
        //2级宠物攻击力
        public int power2;
        //3级宠物生命值
        public int hp3;
        //3级宠物攻击力
        public int power3;
        //4级宠物生命值
        public int hp4;
        //4级宠物攻击力
        public int power4;
        //宠物火系攻击提升
        public int fire;
        //宠物水系攻击提升
        public int water;
        //自然系攻击提升
        public int nature;

        public PetExpCfg()
        {
        }
        public void Init(int Lvl, int Exp1, int Exp2, int Exp3, int Exp4, int Exp5, int Hp1, int Power1, int Hp2, int Power2, int Hp3, int Power3, int Hp4, int Power4, int Fire, int Water, int Nature)
        {
            level = Lvl;
            exp1 = Exp1;
            exp2 = Exp2;
            exp3 = Exp3;
            exp4 = Exp4;
            exp5 = Exp5;
            hp1 = Hp1;
            power1 = Power1;
            hp2 = Hp2;
            power2 = Power2;
            hp3 = Hp3;
            power3 = Power3;
            hp4 = Hp4;
            power4 = Power4;
            fire = Fire;
            water = Water;
            nature = Nature;
        }
        //通过宠物的品质，获得血量
        public int GetHp(int quality)
        {
            // Quality 1 to 4 picks hp1 to hp4, quality 5 also returns hp4, and any other quality
            // returns 0.
            int result = 0;
            switch (quality)
            {
                case 1:
                    result = hp1;
                    break;
                case 2:
                    result = hp2;
                    break;
                case 3:
                    result = hp3;
                    break;
                case 4:
                    result = hp4;
                    break;
                case 5:
                    result = hp4;
                    break;
            }
            return result;
        }
        //通过宠物的品质，获得攻击
        public int GetPower(int quality)
        {
            // Uses the same mapping as GetHp: quality 5 shares power4, and unknown qualities give
            // 0.
            int result = 0;
            switch (quality)
            {
                case 1:
                    result = power1;
                    break;
                case 2:
                    result = power2;
                    break;
                case 3:
                    result = power3;
                    break;
                case 4:
                    result = power4;
                    break;
                case 5:
                    result = power4;
                    break;
            }
            return result;
        }

    }

    //玩家宠物信息
    public class PlayerPet
    {
        //可以进化
        public const byte EvoPetState_Fit = 0;
        //当前宠物不存在！
        public const byte EvoPetState_PetNotExist = 1;
        //等级不足
        public const byte EvoPetState_LvlShort = 2;
        //原料不足
        public const byte EvoPetState_MatShort = 3;
        //不可进化
        public const byte EvoPetState_Final = 4;
        //唯一ID
        public int id;
        //宠物名字
        public string name;
        //宠物ID
        public int petID;
        //等级
        public int level;
        //当前经验值
        public int curExp;
        //火系附加值
        public int fire;
        //水系附加值
        public int water;
        //自然系附加值
        public int nature;
        //是否参战
        public byte isFight;
        //生命值
        public int hp;
        //攻击力
        public int power;
        public int maxExp;
        //是否为新宠物
        public byte isNew;
        /// <summary>
        /// Stores the values as given; name is not set here. When IsNew is 1 it also increments the
        /// manager's NewPetCount, so calling Init twice on the same new pet counts it twice.
        /// ClearPetNew is what brings the count back down.
        /// </summary>
        public void Init(int ID, int PetID, int Level, int CurExp, int Fire, int Water, int Nature, byte IsFight, int Hp, int Power, int MaxExp, byte IsNew)
        {
            id = ID;
            petID = PetID;
            level = Level;
            curExp = CurExp;
            fire = Fire;
            water = Water;
            nature = Nature;
            isFight = IsFight;
            hp = Hp;
            power = Power;
            maxExp = MaxExp;
            isNew = IsNew;
            if (IsNew == 1)
            {
                PlayerPetManager.Instance().NewPetCount++;
            }
        }
        //当前宠物是否可以进化
        public byte CanEvoPet()
        {
            // Checks run in a fixed order and the first failing one decides the result. A missing
            // PetCfg gives PetNotExist, a level below cfg.maxLvl gives LvlShort, and all three
            // evolution targets being 0 gives Final; only then are materials checked. So a
            // max-level pet with no targets reports Final even when materials are short.
            PetCfg cfg = PetSysMgr.Instance().GetPetCfg(petID);
            if (null == cfg)
                return EvoPetState_PetNotExist;
            if (level < cfg.maxLvl)
                return EvoPetState_LvlShort;
            if (0 == cfg.evoTarget.target1 && 0 == cfg.evoTarget.target2 && 0 == cfg.evoTarget.target3)
                return EvoPetState_Final;

            // The five material ids and their required counts are paired by index: slot i of mats
            // needs mattCounts[i] of that item.
            int[] mats = new int[]{
            cfg.evoMaterial.material1,
            cfg.evoMaterial.material2,
            cfg.evoMaterial.material3,
            cfg.evoMaterial.material4,
            cfg.evoMaterial.material5
        };

            int[] mattCounts = new int[]{
            cfg.evoMatCount.material1,
            cfg.evoMatCount.material2,
            cfg.evoMatCount.material3,
            cfg.evoMatCount.material4,
            cfg.evoMatCount.material5
        };

            bool enough = true;

            for (int i = 0; i < mats.Length; i++)
            {
                int matId = mats[i];
                // A material id of 0 marks an unused slot and is skipped. Example: material1 = 101
                // needing 5, while the player holds 3 of item 101, stops the loop and gives
                // MatShort. If every used slot is covered, or all five slots are 0, the result is
                // Fit.
                if (0 != matId)
                {
                    PlayerItem tempItem = PlayerItemManager.Instance().getPlayerItemByID(matId);
                    if (null == tempItem)
                    {
                        enough = false;
                        break;
                    }
                    else
                    {
                        if (tempItem.count < mattCounts[i])
                        {
                            enough = false;
                            break;
                        }
                    }
                }
            }
            if (true == enough)
                return EvoPetState_Fit;
            return EvoPetState_MatShort;
        }
    }

    //玩家宠物管理对象
    public class PlayerPetManager
    {
        //新宠物的数量
        private int newPetCount;

        /// <summary>
        /// A plain counter with no lower bound; PlayerPet.Init increments it and ClearPetNew
        /// decrements it.
        /// </summary>
        public int NewPetCount
        {
            get
            {
                return newPetCount;
            }
            set
            {
                newPetCount = value;
            }
        }
        private static PlayerPetManager s;
        //玩家所拥有的宠物信息
        private System.Collections.Hashtable playerPetTable;
        private PlayerPetManager()
        {
            playerPetTable = new System.Collections.Hashtable();
        }
        public static PlayerPetManager Instance()
        {
            if (s == null)
            {
                s = new PlayerPetManager();
            }
            return s;
        }
        /// <summary>
        /// Empties the pet table but leaves NewPetCount as it is.
        /// </summary>
        public void UnInitial()
        {
            playerPetTable.Clear();
        }
        /// <summary>
        /// All twelve arrays are parallel and indexed by position. id.Length sets the count, so any
        /// shorter array throws IndexOutOfRangeException. Hashtable.Add throws ArgumentException on
        /// an id already in the table, including ids left from an earlier call without UnInitial,
        /// and pets added before the throw remain.
        /// </summary>
        public void InitAllPlayerPet(int[] id, int[] petID, int[] level, int[] curExp, int[] fire, int[] water, int[] nature, byte[] isFight, int[] hp, int[] power, int[] maxExp, byte[] isNew)
        {
            for (int i = 0; i < id.Length; i++)
            {
                PlayerPet playerPet = new PlayerPet();
                playerPet.Init(id[i], petID[i], level[i], curExp[i], fire[i], water[i], nature[i], isFight[i], hp[i], power[i], maxExp[i], isNew[i]);
                playerPetTable.Add(id[i], playerPet);
            }
        }
        //通过宠物ID，返回玩家宠物信息
        public PlayerPet GetPlayerPet(int id)
        {
            // Ids of 0 or below return null without a lookup. An unknown positive id also yields
            // null, because the Hashtable indexer returns null for a missing key.
            if (id <= 0)
                return null;
            return (PlayerPet)playerPetTable[id];
        }
        //获得当前参战宠物的ID
        public int GetFightPetId()
        {
            // Returns the config petID of the first pet with isFight set, not its unique id.
            // Hashtable enumeration order is unspecified, so when several pets are marked, which
            // one is returned is not defined. Returns 0 when none is marked.
            System.Collections.IDictionaryEnumerator pets = playerPetTable.GetEnumerator();
            while (pets.MoveNext())
            {
                PlayerPet tempPet = (PlayerPet)pets.Value;
                if (tempPet.isFight != 0)
                {
                    return tempPet.petID;
                }
            }
            return 0;
        }

        // 增加一个宠物
        public void AddPlayerPet(int id, PlayerPet playerPet)
        {
            // Ids of 0 or below and null pets are ignored silently; a duplicate id makes
            // Hashtable.Add throw.
            if (id <= 0)
                return;
            if (playerPet == null)
                return;
            playerPetTable.Add(id, playerPet);
        }

        // 删除一个宠物
        public void DeletePlayerPet(int id)
        {
            // Removing an id that is not present does nothing.
            playerPetTable.Remove(id);
        }

        //清除新宠物的信息
        public void ClearPetNew()
        {
            // Only fields of the stored pets change, not the table itself, so editing while
            // enumerating is allowed. Each pet still marked new lowers NewPetCount by one.
            System.Collections.IDictionaryEnumerator pets = playerPetTable.GetEnumerator();
            while (pets.MoveNext())
            {
                PlayerPet temp = (PlayerPet)pets.Value;
                if (temp.isNew == 1)
                {
                    temp.isNew = 0;
                    NewPetCount--;
                }
            }
        }



        /// <summary>
        /// Appends every owned pet to the caller's list without clearing it first, then sorts the
        /// whole list. Entries already in the list are therefore sorted together with the pets.
        /// </summary>
        public void getDisplayPetList(ref System.Collections.ArrayList playerPetList)
        {
            System.Collections.IDictionaryEnumerator pets = playerPetTable.GetEnumerator();
            while (pets.MoveNext())
            {
                PlayerPet temp = (PlayerPet)pets.Value;
                playerPetList.Add(temp);
            }

            SortPlayerPet(ref playerPetList);
        }

        /// <summary>
        /// Selection-style sort: for each position i, it compares the pet now at i with every later
        /// pet and swaps whenever the pet at i lacks priority. Position i thus ends up with the
        /// highest-priority pet of those remaining. Example by quality [2, 4, 3]: i = 0 swaps 4 to
        /// the front and keeps it against 3; i = 1 swaps 3 ahead of 2, giving [4, 3, 2].
        /// </summary>
        private void SortPlayerPet(ref System.Collections.ArrayList petLst)
        {
            PlayerPet tempPet;
            PlayerPet pet1;
            PlayerPet pet2;

            for (int i = 0; i < petLst.Count; i++)
            {
                for (int j = i; j < petLst.Count - 1; j++)
                {
                    pet1 = petLst[i] as PlayerPet;
                    pet2 = petLst[j + 1] as PlayerPet;
                    if (false == Pet1IsPriorityThanPet2(pet1, pet2))
                    {
                        tempPet = petLst[i] as PlayerPet;
                        petLst[i] = petLst[j + 1];
                        petLst[j + 1] = tempPet;
                    }
                }
            }
        }

        private bool Pet1IsPriorityThanPet2(PlayerPet playerPet1, PlayerPet playerPet2)
        {
            // Higher quality ranks first, then higher level, then lower petID. Equal petIDs return
            // true, so pets with identical keys never swap. Both petIDs must have a PetCfg, since
            // a null config throws when quality is read.
            PetCfg pet1 = PetSysMgr.Instance().GetPetCfg(playerPet1.petID);
            PetCfg pet2 = PetSysMgr.Instance().GetPetCfg(playerPet2.petID);
            //先按品质排序， 如果品质相同再按等级排序 如果等级相同，继续按宠物ID来排序
            if (pet1.quality < pet2.quality)
            {
                return false;
            } if (pet1.quality > pet2.quality)
            {

                return true;
            }
            if (playerPet1.level < playerPet2.level)
            {
                return false;
            }
            if (playerPet1.level > playerPet2.level)
            {

                return true;
            }
            if (playerPet1.petID > playerPet2.petID)
            {
                return false;
            }
            return true;
        }

        public int getEquipedPlayerPetID()
        {
            System.Collections.IDictionaryEnumerator pets = playerPetTable.GetEnumerator();
            while (pets.MoveNext())
            {
            }
            return 0;
        }

        public int getPlayerPetCount()
        {
            return playerPetTable.Count;
        }

        /// <summary>
        /// Counts pets whose level is below their config's maxLvl. The count is a byte, so past 255
        /// it wraps to 0 under C#'s default unchecked arithmetic. A pet without a PetCfg throws
        /// here.
        /// </summary>
        public byte GetShortLvlPetCount()
        {
            byte count = 0;
            System.Collections.IDictionaryEnumerator pets = playerPetTable.GetEnumerator();
            while (pets.MoveNext())
            {
                PlayerPet tempPet = (PlayerPet)pets.Value;
                PetCfg cfg = PetSysMgr.Instance().GetPetCfg(tempPet.petID);
                if (tempPet.level < cfg.maxLvl)
                    count++;
            }

            return count;
        }

        /// <summary>
        /// Counts pets for which CanEvoPet returns Fit, so each call re-runs the config and
        /// inventory checks for every pet. The byte count wraps the same way as in
        /// GetShortLvlPetCount.
        /// </summary>
        public byte GetCanEvoPetCount()
        {
            byte count = 0;
            System.Collections.IDictionaryEnumerator pets = playerPetTable.GetEnumerator();
            while (pets.MoveNext())
            {
                PlayerPet tempPet = (PlayerPet)pets.Value;
                if (tempPet.CanEvoPet() == PlayerPet.EvoPetState_Fit)
                {
                    count++;
                }
            }
            return count;
        }
    }




    //表示一行配置文件
    public class FsCfg
    {
        //战力数值级别
        public int level;
        //英雄战力
        public float fsHero;
        //宠物五行各种的天生资质比
        public float[] fsPetTalent = new float[5];
        //宠物等级属性权重
        public float fsPetAttr;
        //盔甲属性权重
        public float fsArmor;
        //宠物装备品质绝对值表
        public float[] fsOrna = new float[4];

        public FsCfg()
        {

        }
        /// <summary>
        /// Quality is 1-based, so quality 1 reads fsPetTalent[0]. The array has five slots, so a
        /// quality outside 1 to 5 throws IndexOutOfRangeException. The float is cast to int,
        /// dropping any fraction.
        /// </summary>
        public int GetPetTalent(int quality)
        {
            return (int)this.fsPetTalent[quality - 1];
        }
        /// <summary>
        /// fsOrna has four slots, so only quality 1 to 4 is valid here; quality 5 throws.
        /// </summary>
        public int GetOrnaFs(int quality)
        {
            return (int)this.fsOrna[quality - 1];
        }
    }


    //玩家战力数据的管理
    public class PlayerFsMgr
    {
        private static PlayerFsMgr s;

        //玩家战力数据
        private System.Collections.ArrayList lstPlayerFs;

        private PlayerFsMgr()
        {
            lstPlayerFs = new System.Collections.ArrayList();
        }
        public static PlayerFsMgr Instance()
        {
            if (null == s)
                s = new PlayerFsMgr();
            return s;
        }

        /// <summary>
        /// Same positional lookup as GetPetExp: level 1 reads the first data row, whatever its
        /// level column holds.
        /// </summary>
        public FsCfg GetFsCfg(int level)
        {
            if (level < 1 || level > lstPlayerFs.Count)
                return null;
            return lstPlayerFs[level - 1] as FsCfg;
        }

        //打开玩家战力文件
        public bool OpenPlayerFsCSVFile()
        {
            UnityEngine.TextAsset csvFile = K17Tools.Load("data/PlayerFs") as UnityEngine.TextAsset;
            if (null == csvFile)
                return default(bool);
            string fileText = csvFile.text;

            // Windows换行符是\r\n，Mac换行符是\n，这里把Windows的换行符转成Mac的换行符
            fileText = fileText.Replace("\r\n", "\n");
            string[] strRows = fileText.Split('\n');
            {
                string[] strTemps;
                // Starting at i = 1 skips the header row. Reading stops at the first empty row,
                // which includes the empty element left by a trailing newline.
                for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
                {
                    strTemps = strRows[i].Split(',');
                    try
                    {
                        int idx = 0;
                        FsCfg tempFsCfg = new FsCfg();
                        // Each row has thirteen columns: level, fsHero, five talent values,
                        // fsPetAttr, fsArmor, then four ornament values. The loops consume as many
                        // columns as each array has slots, so changing an array size shifts every
                        // later column.
                        tempFsCfg.level = K17Tools.int_Parse(strTemps[idx++]);
                        tempFsCfg.fsHero = K17Tools.float_Parse(strTemps[idx++]);
                        for (int j = 0; j < tempFsCfg.fsPetTalent.Length; j++)
                        {
                            tempFsCfg.fsPetTalent[j] = K17Tools.float_Parse(strTemps[idx++]);
                        }

                        tempFsCfg.fsPetAttr = K17Tools.float_Parse(strTemps[idx++]);
                        tempFsCfg.fsArmor = K17Tools.float_Parse(strTemps[idx++]);
                        for (int j = 0; j < tempFsCfg.fsOrna.Length; j++)
                        {
                            tempFsCfg.fsOrna[j] = K17Tools.float_Parse(strTemps[idx++]);
                        }
                        lstPlayerFs.Add(tempFsCfg);
                    }
                    catch (System.Exception err)
                    {
                        // Rows parsed before the failing one remain in the list.
                        UnityEngine.Debug.Log("playerFs.csv error " + err.StackTrace);
                        return default(bool);
                    }
                }
            }
            return true;
        }
    }
}
