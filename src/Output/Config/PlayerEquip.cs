/*
 * Holds one owned piece of equipment: its per-player id, static equipment id, level, storage
 * position, new flag, four socket types and the rune in each socket. It also has helpers that read
 * config tables for damage and skill, and that scale bonuses by level. Sockets are addressed by
 * index 1 to 4 through paired get/set switches; an index outside that range reads as 0 and writes
 * nothing. init with a new flag of 1 also increments PlayerEquipManager.NewEquipCount, so code
 * that later resets the flag must decrement it again.
 */
namespace Config
{
    public class PlayerEquip
    {
        /// <summary>
        /// Socket indexes start at 1, which leaves 0 free to mean "no socket found" in
        /// getFilterHoleIndex.
        /// </summary>
        public const int holeIndex1 = 1;
        public const int holeIndex2 = 2;
        public const int holeIndex3 = 3;
        public const int holeIndex4 = 4;

        /// <summary>
        /// Serves as the key of PlayerEquipManager's table, so it must be unique there.
        /// </summary>
        public int id;//装备在玩家身上的唯一id
        public int equipID;//装备静态id
        public int level;//装备等级
        /// <summary>
        /// Compared with StorageItem.PosType values and with the page passed to
        /// getDisplayEquipList.
        /// </summary>
        public int position; //装备位置
        /// <summary>
        /// init increments the manager's new-equipment counter for 1, and removePlayerEquip and
        /// ClearNew decrement it when they reset this to 0.
        /// </summary>
        public int isNew;//是否是新装备 1新装备 0不是
        //四个孔的属性
        public int hole1;
        public int hole2;
        public int hole3;
        public int hole4;
        //四个孔携带的符石id
        public int rune1;
        public int rune2;
        public int rune3;
        public int rune4;
        public float dps;

        public void init(int pID, int pEquipID, int pLevel, int pPosition, int pIsNew, int Hole1, int Hole2, int Hole3, int Hole4, int Rune1, int Rune2, int Rune3, int Rune4, float Dps)
        {
            id = pID;
            equipID = pEquipID;
            level = pLevel;
            position = pPosition;
            // The counter is bumped on every call with 1, so calling init twice on one object
            // counts it twice.
            if (pIsNew == 1)
            {
                PlayerEquipManager.Instance().NewEquipCount++;
            }
            isNew = pIsNew;
            hole1 = Hole1;
            hole2 = Hole2;
            hole3 = Hole3;
            hole4 = Hole4;
            rune1 = Rune1;
            rune2 = Rune2;
            rune3 = Rune3;
            rune4 = Rune4;
            dps = Dps;
        }

        /// <summary>
        /// Copies another equipment's level, sockets, runes and damage under a new id, puts the
        /// copy in the backpack and flags it new; unlike init, it leaves NewEquipCount unchanged.
        /// </summary>
        public void initWithPlayerEquip(int pID, PlayerEquip pEquip)
        {
            id = pID;
            equipID = pEquip.equipID;
            level = pEquip.level;
            position = (int)StorageItem.PosType.Backpack;
            isNew = 1;
            hole1 = pEquip.hole1;
            hole2 = pEquip.hole2;
            hole3 = pEquip.hole3;
            hole4 = pEquip.hole4;
            rune1 = pEquip.rune1;
            rune2 = pEquip.rune2;
            rune3 = pEquip.rune3;
            rune4 = pEquip.rune4;
            dps = pEquip.dps;
        }

        /// <summary>
        /// 通过dps表和PlayerEquip的level计算dps
        /// </summary>
        /// <returns></returns>
        public int getDPS()
        {
            // Damage comes from the DPS table, keyed by this level and the static item's quality.
            // A missing static item gives 0, and the int cast drops the fraction of the float
            // result.
            StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(this.equipID);
            if (storageItem == null)
            {
                return 0;
            }
            return (int)EquipDPSCfg.Instance().getEquipDPS(this.level, storageItem.quality);
        }

        /// <summary>
        ///通过equipid获取装备的技能
        /// </summary>
        public string GetSkill()
        {
            // An unknown static id yields an empty string rather than null.
            StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(this.equipID);
            if (storageItem == null)
            {
                return string.Empty;
            }
            return storageItem.skill;
        }

        /// <summary>
        /// 获得该打孔装备的孔的个数
        /// </summary>
        /// <returns>孔的个数</returns>
        public int getHoleCount()
        {
            // Starts at 4 and subtracts one per empty socket, so the order of sockets doesn't
            // matter. For example, sockets 1 and 3 filled and sockets 2 and 4 empty gives 4 - 2 =
            // 2.
            int holeCount = (int)PlayerEquip.holeIndex4;
            if (this.hole4 == 0)
            {
                holeCount--;
            }
            if (this.hole3 == 0)
            {
                holeCount--;
            }
            if (this.hole2 == 0)
            {
                holeCount--;
            }
            if (this.hole1 == 0)
            {
                holeCount--;
            }

            return holeCount;
        }
        /// <summary>
        /// 获得该打孔装备的对应孔的类型
        /// </summary>
        /// <returns>该孔的类型</returns>
        public int getHole(int index)
        {
            // Any index other than 1 to 4 falls through the switch and returns 0, the same value
            // as an empty socket.
            int holeType = 0;
            switch (index)
            {
                case (int)PlayerEquip.holeIndex1:
                    holeType = this.hole1;
                    break;
                case (int)PlayerEquip.holeIndex2:
                    holeType = this.hole2;
                    break;
                case (int)PlayerEquip.holeIndex3:
                    holeType = this.hole3;
                    break;
                case (int)PlayerEquip.holeIndex4:
                    holeType = this.hole4;
                    break;
            }
            return holeType;
        }

        /// <summary>
        /// 设置该打孔装备的对应孔的类型
        /// </summary>
        public void SetHole(int index,int holeType)
        {
            // Indexes outside 1 to 4 match no case and are ignored.
            switch (index)
            {
                case (int)PlayerEquip.holeIndex1:
                    hole1=holeType;
                    break;
                case (int)PlayerEquip.holeIndex2:
                    hole2 = holeType;
                    break;
                case (int)PlayerEquip.holeIndex3:
                    hole3 = holeType;
                    break;
                case (int)PlayerEquip.holeIndex4:
                    hole4 = holeType;
                    break;
            }
        }
		
		
        /// <summary>
        /// Indexes outside 1 to 4 return 0, which looks the same as an empty socket.
        /// </summary>
        public int getRune(int index)
        {
            int runeID = 0;
            switch (index)
            {
                case (int)PlayerEquip.holeIndex1:
                    runeID = this.rune1;
                    break;
                case (int)PlayerEquip.holeIndex2:
                    runeID = this.rune2;
                    break;
                case (int)PlayerEquip.holeIndex3:
                    runeID = this.rune3;
                    break;
                case (int)PlayerEquip.holeIndex4:
                    runeID = this.rune4;
                    break;
            }
            return runeID;
        }
        public void setRune(int index, int runeID)
        {
            switch (index)
            {
                case (int)PlayerEquip.holeIndex1:
                    this.rune1 = runeID;
                    break;
                case (int)PlayerEquip.holeIndex2:
                    this.rune2 = runeID;
                    break;
                case (int)PlayerEquip.holeIndex3:
                    this.rune3 = runeID;
                    break;
                case (int)PlayerEquip.holeIndex4:
                    this.rune4 = runeID;
                    break;
            }
        }

        /// <summary>
        /// 获得第一个类型为runeType的孔
        /// </summary>
        /// <param name="runeType">孔的类型</param>
        /// <param name="temRune">正在使用的临时符文缓存</param>
        /// <returns>孔的索引</returns>
        public int getFilterHoleIndex(int runeType, int[] temRune)
        {
            // Returns the lowest index whose type equals runeType, whose rune is 0 and whose
            // temRune[i - 1] is 0, so temRune needs four elements. Example: types {2, 2, 5, 0}
            // with rune1 set and runeType 2 gives 2.
            int result = 0;
            for (int i = 1; i <= 4; i++)
            {
                if (this.getHole(i) == runeType && this.getRune(i) == 0 && temRune[i - 1] == 0)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 装备加金币属性
        /// 小于30，宝石提升装备等级*1%*基础值，大于30级，宝石提升装备等级*2%*基础值。
        /// </summary>
        /// <param name="baseValue"></param>
        /// <returns></returns>
        public int GetGoldAddition(int baseValue)
        {
            // Levels above 30 use 2%, and level 30 and below use 1%. Multiplying first and then
            // dividing as integers truncates once: level 35 with base 100 gives 35 * 100 * 2 / 100
            // = 70, while level 7 with base 10 gives 70 / 100 = 0.
            if(this.level>30)
            {
                return this.level * baseValue * 2 / 100;
            }
            return this.level * baseValue * 1 / 100;
        }
        /// <summary>
        /// 装备加宝石属性
        /// 小于30，提升装备等级*1%*基础值，大于30级，提升装备等级*2%*基础值。
        /// </summary>
        /// <param name="baseValue"></param>
        /// <returns></returns>
        public int GetGemAddition(int baseValue)
        {
            // Same rule as GetGoldAddition; level 30 with base 50 gives 30 * 50 / 100 = 15.
            if (this.level > 30)
            {
                return this.level * baseValue * 2 / 100;
            }
            return this.level * baseValue * 1 / 100;
        }
    }
}
