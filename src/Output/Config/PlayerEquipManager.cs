/*
 * Keeps every owned piece of equipment in one Hashtable keyed by per-player id, behind a lazily
 * created single instance. Loading fills the table from parallel arrays. The list methods filter
 * entries by position, append them to a caller's list and bubble-sort it with a comparison based
 * on item config and the chosen hero. A new-equipment counter is shared with PlayerEquip.init,
 * which increments it, while removePlayerEquip and ClearNew decrement it as they reset flags. The
 * counter therefore matches the flags only if every change goes through these paths.
 */
using System.Collections;

namespace Config
{
    public class PlayerEquipManager
    {
        /// <summary>
        /// Incremented by PlayerEquip.init and decremented where a new flag is reset; UnInitial
        /// leaves it unchanged.
        /// </summary>
        private int newEquipCount=0;//新装备的个数
        private static PlayerEquipManager s;
        /// <summary>
        /// Maps the boxed int per-player equipment id to its PlayerEquip.
        /// </summary>
        private Hashtable playerEquipTable;
        #region 初始化和释放
        private PlayerEquipManager()
        {
            playerEquipTable = new Hashtable();
        }

        public static PlayerEquipManager Instance()
        {
            // Created on the first call; UnInitial empties the table but keeps this instance.
            if (s == null) s = new PlayerEquipManager();
            return s;
        }

        public void UnInitial()
        {
            playerEquipTable.Clear();
        }

        /// <summary>
        /// The arrays are parallel, with element i of each describing one equipment, so every array
        /// needs at least id.Length elements. The table is not cleared first, and Hashtable.Add
        /// throws ArgumentException on a key already present, so reloading needs UnInitial
        /// beforehand.
        /// </summary>
        public void allPlayerEquipInit(int[] id, int[] equipID, short[] level, byte[] position, byte[] isNew,byte[] hole1, byte[] hole2, byte[] hole3, byte[] hole4, short[] rune1, short[] rune2, short[] rune3, short[] rune4, float[] dps)
        {
            for (int i = 0; i < id.Length; ++i)
            {
                PlayerEquip playerEquip = new PlayerEquip();
                // init increments NewEquipCount for each entry loaded with isNew 1.
                playerEquip.init(id[i], equipID[i], level[i], position[i], isNew[i], hole1[i], hole2[i], hole3[i], hole4[i], rune1[i], rune2[i], rune3[i], rune4[i], dps[i]);
                playerEquipTable.Add(id[i], playerEquip);
            }
        }

        #endregion
        /// <summary>
        /// 通过在玩家身上的装备的唯一id获取装备
        /// </summary>
        /// <param name="id">装备在玩家身上的唯一id</param>
        /// <returns>装备数据结构</returns>
        public  PlayerEquip getPlayerEquip(int id)
        {
            // The Hashtable indexer returns null for an absent id, so callers get null rather than
            // an exception.
            return (PlayerEquip)playerEquipTable[id];
        }
        /// <summary>
        /// 通过在玩家身上的装备的静态装备id获取装备
        /// </summary>
        /// <param name="itemID">装备的静态装备id</param>
        /// <returns>装备数据结构</returns>
        public PlayerEquip getPlayerEquipByItemID(int itemID,bool isNew)
        {
            // Returns the first match in Hashtable enumeration order, which is not stable, so with
            // several copies of one static id any of them may come back. With isNew true only
            // flagged copies qualify; null means no match.
            IDictionaryEnumerator Enumerator = playerEquipTable.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                PlayerEquip playerequipItem = Enumerator.Value as PlayerEquip;
                if (playerequipItem.equipID == itemID)
                {
                    if (isNew)
                    {
                        if (playerequipItem.isNew == 1) return playerequipItem;
                    }
                    else return playerequipItem;
                }
            }
            return null;
        }

        public int NewEquipCount
        {
            get { return newEquipCount; }
            set { newEquipCount = value; }
        }

        /// <summary>
        /// 获得装备展示列表
        /// </summary>
        /// <param name="page"></param>
        /// <param name="playerEquipList"></param>
        public void getDisplayEquipList(int page, ref ArrayList playerEquipList,int heroID)
        {
            // Appends to the caller's list without clearing it, then sorts the whole list,
            // including entries already there. page is matched against position.
            IDictionaryEnumerator Enumerator = playerEquipTable.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                PlayerEquip playerItem = (PlayerEquip)Enumerator.Value;
                if (playerItem.position == page)
                {
                    playerEquipList.Add(playerItem);
                }
            }
            sortEquipList(ref playerEquipList,heroID);
        }

        public int GetPlayerEquipCount()
        {
            return playerEquipTable.Count;
        }
        /// <summary>
        /// 获得所有的装备列表
        /// </summary>
        /// <param name="displayLst"></param>
        public void getAllEquipList(ref ArrayList displayLst,int heroID)
        {
            IDictionaryEnumerator Enumerator = playerEquipTable.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                PlayerEquip playerItem = Enumerator.Value as PlayerEquip;
                if (playerItem.position==(int)StorageItem.PosType.Equipment
                    ||playerItem.position==(int)StorageItem.PosType.Backpack)
                {
                    // Only equipped or backpack entries reach this lookup, and only those whose
                    // static type is ITEM_EQUITP are listed.
                    StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerItem.equipID);
                    if (storageItem.itemType == (int)StorageItem.ItemType.ITEM_EQUITP)
                    {
                        displayLst.Add(playerItem);
                    }
                }
            }
            sortEquipList(ref displayLst,heroID);
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="lst"></param>
        /// <param name="heroID"></param>
        private void sortEquipList(ref ArrayList lst,int heroID)
        {
            PlayerEquip playerItem1;
            PlayerEquip playerItem2;
            PlayerEquip perTmp;
            // Each pass swaps neighbours whenever the left one is not ranked ahead, which carries
            // the lowest-ranked entry to the end, so the list ends highest-ranked first. A list of
            // n entries costs n(n-1)/2 comparisons, each doing two item lookups and one hero
            // lookup.
            for (int i = 0; i < lst.Count; i++)
            {
                for (int j = 0; j < lst.Count - 1 - i; j++)
                {
                    playerItem1 = (PlayerEquip)lst[j];
                    playerItem2 = (PlayerEquip)lst[j + 1];
                    if (!equip1IsPriorityThanEquip2(playerItem1, playerItem2,heroID))
                    {
                        perTmp = (PlayerEquip)lst[j];
                        lst[j] = lst[j + 1];
                        lst[j + 1] = perTmp;
                    }
                }
            }
        }
        /// <summary>
        /// 比较两个装备
        /// </summary>
        /// <param name="playerItem1"></param>
        /// <param name="playerItem2"></param>
        /// <returns></returns>
        private bool equip1IsPriorityThanEquip2(PlayerEquip playerItem1, PlayerEquip playerItem2,int heroID)
        {
            StorageItem itemSel1 = StorageItemCfg.Instance().getStorageItem(playerItem1.equipID);
            StorageItem itemSel2 = StorageItemCfg.Instance().getStorageItem(playerItem2.equipID);


            bool isCanBeUse1 = false;//装备1是否可以被该英雄装备
            bool isCanBeUse2 = false;//装备2是否可以被该英雄装备
            // With no hero for heroID both flags stay false, so same-type items are ranked by
            // quality alone.
            Hero hero = HeroCfg.Instance().getHero(heroID);
            if (hero != null)
            {
                isCanBeUse1 = hero.canBeUseItem(playerItem1.equipID);
                isCanBeUse2 = hero.canBeUseItem(playerItem2.equipID);
            }
            // For items of the same type, an item the hero can use beats one it can't. Between two
            // usable items, higher quality wins, then higher fixedlvl, then lower static id.
            // Between two unusable items only higher quality counts.
            if (itemSel1.itemType == itemSel2.itemType)
            {
                if (isCanBeUse1 == false && isCanBeUse2 == false && itemSel1.quality > itemSel2.quality)
                {
                    return true;
                }
                if (isCanBeUse1 == true && isCanBeUse2 == false)
                {
                    return true;
                }
                if (isCanBeUse1==true&&isCanBeUse2==true&&itemSel1.quality>itemSel2.quality)
                {
                    return true;
                }
                if (isCanBeUse1 == true && isCanBeUse2 == true && itemSel1.quality == itemSel2.quality && itemSel1.fixedlvl > itemSel2.fixedlvl)
                {
                    return true;
                }
                if (isCanBeUse1 == true && isCanBeUse2 == true && itemSel1.quality == itemSel2.quality && itemSel1.fixedlvl == itemSel2.fixedlvl && itemSel1.id < itemSel2.id)
                {
                    return true;
                }
                return false;
            }
            else
            {
                // Different types rank weapon, then clothes, then helmet, then the rest: weapon
                // against helmet gives true, helmet against clothes gives false, and two types
                // outside these three give false.
                if (itemSel1.itemType == (int)StorageItem.ItemType.ITEM_EQUITP_WEAPON &&
                itemSel2.itemType != (int)StorageItem.ItemType.ITEM_EQUITP_WEAPON)
                {
                    return true;
                }
                else if (itemSel1.itemType == (int)StorageItem.ItemType.ITEM_EQUITP_CLOTHES
                    && itemSel2.itemType != (int)StorageItem.ItemType.ITEM_EQUITP_CLOTHES &&
                    itemSel2.itemType != (int)StorageItem.ItemType.ITEM_EQUITP_WEAPON)
                {
                    return true;
                }
                else if (itemSel1.itemType == (int)StorageItem.ItemType.ITEM_EQUITP_HELMET
                    && itemSel2.itemType != (int)StorageItem.ItemType.ITEM_EQUITP_HELMET &&
                    itemSel2.itemType != (int)StorageItem.ItemType.ITEM_EQUITP_CLOTHES
                    && itemSel2.itemType != (int)StorageItem.ItemType.ITEM_EQUITP_WEAPON)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// 删除装备
        /// </summary>
        /// <param name="equipID"></param>
        public void removePlayerEquip(int equipID)
        {
            PlayerEquip equip = getPlayerEquip(equipID);
            // Only a found entry that is flagged new decrements the counter; an absent id reaches
            // Remove, which does nothing for a missing key.
            if (equip != null && equip.isNew == 1)
            {
                NewEquipCount--;
                equip.isNew = 0;//这么做是为了避免NewEquipCount--是两次
            }
            playerEquipTable.Remove(equipID);
        }

        /// <summary>
        /// 增加一个节点
        /// </summary>
        /// <param name="key"></param>
        /// <param name="playerEquip"></param>
        public void addPlayerEquip(int key,PlayerEquip playerEquip)
        {
            // Keys of 0 or below and null entries are ignored. Hashtable.Add throws on a key
            // already present, and NewEquipCount is not touched even for an entry flagged new.
            if (key <= 0 || playerEquip == null) return;
            playerEquipTable.Add(key, playerEquip);
        }

        /// <summary>
        /// 获得装备个数
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public int GetEquipCount(int position)
        {
            int result=0;
            IDictionaryEnumerator Enumerator = playerEquipTable.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                PlayerEquip playerItem = Enumerator.Value as PlayerEquip;
                if (playerItem.position == position)
                {
                    result++;
                }
            }
            return result;
        }
        #region 是否有新装备
        /// <summary>
        /// Reads the flags rather than NewEquipCount and stops at the first new entry.
        /// </summary>
        public bool IsHaveNew()
        {
            bool result = false;
            IDictionaryEnumerator Enumerator = playerEquipTable.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                PlayerEquip playerItem = Enumerator.Value as PlayerEquip;
                if (playerItem.isNew == 1)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
        #endregion
        #region 清除装备标识
        public void ClearNew()
        {
            // The counter drops by exactly the number of flags cleared, one per new entry found.
            IDictionaryEnumerator Enumerator = playerEquipTable.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                PlayerEquip playerItem = Enumerator.Value as PlayerEquip;
                if (playerItem.isNew == 1)
                {
                    NewEquipCount--;
                    playerItem.isNew = 0;
                }
            }
        }
        #endregion
    }
}
