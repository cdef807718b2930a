/*
 * Keeps owned items in one Hashtable behind a lazily created single instance, using the same id as
 * table key and as static id for config lookups. Loading replaces the table from parallel arrays.
 * The list methods filter by position and append to a caller's list; the display lists are also
 * bubble-sorted by level band, type, quality, level and id. Box keys are resolved by mapping a
 * box's quality to a key id and its subtype to a key count. Deleting either shrinks a stack or
 * removes it.
 */
using System.Collections;

namespace Config
{

    public class PlayerItemManager
    {
        private static PlayerItemManager s;
        /// <summary>
        /// Maps the boxed int item id to its PlayerItem, one stack per id.
        /// </summary>
        private Hashtable playerItemTable;

        #region 初始化和释放

        private PlayerItemManager()
        {
            playerItemTable = new Hashtable();
        }

        public static PlayerItemManager Instance()
        {
            if (s == null) s = new PlayerItemManager();
            return s;
        }

        public void UnInitial()
        {
            playerItemTable.Clear();
        }

        /// <summary>
        /// Clears first, so this replaces the whole table. Every array needs at least id.Length
        /// elements, and a repeated id makes Hashtable.Add throw. canuseCount starts at 0 until
        /// refreshCanuseCount runs.
        /// </summary>
        public void allPlayerItemInit(int[] id, int[] count, int[] position, int[] isNew)
        {
            playerItemTable.Clear();
            for (int i = 0; i < id.Length; ++i)
            {
                PlayerItem playerItem = new PlayerItem();
                playerItem.init(id[i], count[i] , position[i], 0, isNew[i]);
                playerItemTable.Add(id[i], playerItem);
            }
        }

        #endregion

        #region 增加和减少
        /// <summary>
        /// 通过在玩家身上的唯一id获得该物品
        /// </summary>
        /// <param name="id">物品在玩家身上的唯一id</param>
        /// <returns>物品对象</returns>
        public  PlayerItem getPlayerItemByID(int id)
        {
            // The Hashtable indexer returns null for an absent id.
            return (PlayerItem)playerItemTable[id];
        }

        /// <summary>
        /// 通过物品的静态id获得该物品
        /// </summary>
        /// <param name="itemID">物品的静态id</param>
        /// <returns></returns>
        public PlayerItem getPlayerItemByItemID(int itemID)
        {
            return null;
        }

        /// <summary>
        /// Uses itemID directly as the table key and returns the stack's count, or 0 when the item
        /// isn't held.
        /// </summary>
        public static int getPlayerItemCount(int itemID)
        {
            PlayerItem playerItem = PlayerItemManager.Instance().getPlayerItemByID(itemID);
            if (playerItem != null)
            {
                return playerItem.count;
            }
            return 0;
        }

        /// <summary>
        /// 通过存放位置获得物品数量
        /// </summary>
        /// <param name="position">存放位置</param>
        /// <returns></returns>
        public int GetItemCount(int position)
        {
            // Counts stacks at the position, not the quantities inside them.
            int result = 0;
            IDictionaryEnumerator Enumerator = playerItemTable.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                PlayerItem playerItem = Enumerator.Value as PlayerItem;
                if (playerItem.position == position)
                {
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// 插入节点
        /// </summary>
        /// <param name="key">道具id</param>
        /// <param name="playerItem">道具对象</param>
        public void AddPlayerItem(int key, PlayerItem playerItem)
        {
            // Keys of 0 or below and null items are ignored. For a key already present the count
            // is replaced, not added to: the stored object keeps its position and flags, and the
            // passed object is dropped.
            if (key <= 0 || playerItem == null) return;

            if (playerItemTable.ContainsKey(key))
            {
                PlayerItem playerItem2 = (PlayerItem)playerItemTable[key];
                playerItem2.count = playerItem.count;
            }
            else
                playerItemTable.Add(key, playerItem);
        }

        /// <summary>
        /// Appends matches to the caller's list without clearing or sorting it.
        /// </summary>
        public void GetItemListByPos(ref ArrayList lst, int position)
        {
            IDictionaryEnumerator Enumerator = playerItemTable.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                PlayerItem playerItem = Enumerator.Value as PlayerItem;
                if (playerItem.position == position)
                {
                    lst.Add(playerItem);
                }
            }
        }
       
        /// <summary>
        /// 获得道具展示列表
        /// </summary>
        /// <param name="page"></param>
        /// <param name="playerItemList"></param>
        public void getDisplayItemList(int page, ref ArrayList playerItemList)
        {
            IDictionaryEnumerator Enumerator = playerItemTable.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                PlayerItem playerItem = (PlayerItem)Enumerator.Value;
                // Lists everything outside the equipped, four gem and rune positions, appending to
                // the caller's list and then sorting the whole list.
                if (playerItem.position != (int)StorageItem.PosType.Equipment
                    && playerItem.position != (int)StorageItem.PosType.Gem1
                    && playerItem.position != (int)StorageItem.PosType.Gem2
                    && playerItem.position != (int)StorageItem.PosType.Gem3
                    && playerItem.position != (int)StorageItem.PosType.Gem4
                    && playerItem.position != (int)StorageItem.PosType.Rune)
                {
                    playerItemList.Add(playerItem);
                }
            }
            sortItemList(ref playerItemList);
        }

        /// <summary>
        /// 获得材料展示列表
        /// </summary>
        /// <param name="page"></param>
        /// <param name="playerItemList"></param>
        public void getStuffItemList(int page, ref ArrayList playerItemList)
        {
            IDictionaryEnumerator Enumerator = playerItemTable.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                PlayerItem playerItem = (PlayerItem)Enumerator.Value;
                // Only Stuff-position stacks are appended before the whole list is sorted.
                if (playerItem.position == (int)StorageItem.PosType.Stuff)
                {
                    playerItemList.Add(playerItem);
                }
            }
            sortItemList(ref playerItemList);
        }

        private void sortItemList(ref ArrayList lst)
        {
            PlayerItem playerItem1;
            PlayerItem playerItem2;
            PlayerItem perTmp;
            // Neighbours swap whenever the left one is not ranked ahead, so the list ends
            // highest-ranked first.
            for (int i = 0; i < lst.Count; i++)
            {
                for (int j = 0; j < lst.Count - 1 - i; j++)
                {
                    playerItem1 = (PlayerItem)lst[j];
                    playerItem2 = (PlayerItem)lst[j + 1];
                    if (!item1IsPriorityThanItem2(playerItem1, playerItem2))
                    {
                        perTmp = (PlayerItem)lst[j];
                        lst[j] = lst[j + 1];
                        lst[j + 1] = perTmp;
                    }
                }
            }
        }

        private bool item1IsPriorityThanItem2(PlayerItem playerItem1, PlayerItem playerItem2)
        {
            StorageItem itemSel1 = StorageItemCfg.Instance().getStorageItem(playerItem1.id);
            StorageItem itemSel2 = StorageItemCfg.Instance().getStorageItem(playerItem2.id);
            //20级以下的判断类型优先级
            bool isLessThanLevel20 = (20 >= itemSel1.fixedlvl);
            bool isLessThanLevel202 = (20 >= itemSel2.fixedlvl);
            // An item with fixedlvl 20 or less ranks ahead of one above 20. Between two such
            // items, lower itemType wins, then higher quality, then higher fixedlvl, then lower
            // id. Two items both above 20 never rank one ahead of the other.
            if (isLessThanLevel20 && !isLessThanLevel202)
            {
                return true;
            }
            if (isLessThanLevel20 && isLessThanLevel202 && itemSel1.itemType < itemSel2.itemType)
            {
                return true;
            }
            if (isLessThanLevel20 && isLessThanLevel202 && itemSel1.itemType == itemSel2.itemType && itemSel1.quality > itemSel2.quality)
            {
                return true;
            }
            if (isLessThanLevel20 && isLessThanLevel202 && itemSel1.itemType == itemSel2.itemType && itemSel1.quality == itemSel2.quality && itemSel1.fixedlvl > itemSel2.fixedlvl)
            {
                return true;
            }
            if (isLessThanLevel20 && isLessThanLevel202 && itemSel1.itemType == itemSel2.itemType && itemSel1.quality == itemSel2.quality && itemSel1.fixedlvl == itemSel2.fixedlvl && itemSel1.id < itemSel2.id)
            {
                return true;
            }

            return false;


        }

        public int getBoxKeyCount(StorageItem storageItem,ref int keyCount)
        {
            // keyCount is filled through ref by getBoxKeyID. The result is how many of that key
            // the player holds, or 0 when nothing is stored under the key id.
            int keyID = getBoxKeyID(storageItem,ref keyCount);
            PlayerItem playerItem = getPlayerItemByID(keyID);
            if (playerItem != null)
            {
                return playerItem.count;
            }
            return 0;
        }

        /// <summary>
        /// 已知宝箱道具，通过质量和类型获得钥匙道具ID
        /// </summary>
        /// <param name="storageItem"></param>
        /// <param name="keyCount"></param>
        /// <returns></returns>
        public int getBoxKeyID(StorageItem storageItem,ref int keyCount)
        {
            int temStorageID = 0;
            // White, green, blue and purple each map to a fixed key id; orange and any other
            // quality leave 0.
            if (storageItem.quality == (int)StorageItem.QualityType.QUALITY_TYPE_WHITE)
            {
                temStorageID = 1100;
            }
            else if (storageItem.quality == (int)StorageItem.QualityType.QUALITY_TYPE_GREEN)
            {
                temStorageID = 1101;
            }
            else if (storageItem.quality == (int)StorageItem.QualityType.QUALITY_TYPE_BLUE)
            {
                temStorageID = 1102;
            }
            else if (storageItem.quality == (int)StorageItem.QualityType.QUALITY_TYPE_PURPLE)
            {
                temStorageID = 1103;
            }
            else if (storageItem.quality == (int)StorageItem.QualityType.QUALITY_TYPE_ORANGE)
            {
                temStorageID = 0;
            }

            // Personal boxes need 1 key, group boxes 2 and hometown boxes 3; any other subtype
            // leaves keyCount as the caller passed it.
            if (storageItem.subType == (int)StorageItem.SubType.SUBTYPE_PERSONAL)
            {
                keyCount = 1;
            }
            else if (storageItem.subType == (int)StorageItem.SubType.SUBTYPE_GROUP)
            {
                keyCount = 2;
            }
            else if (storageItem.subType == (int)StorageItem.SubType.SUBTYPE_HOMETOWN)
            {
                keyCount = 3;
            }
            return temStorageID;
        }
        /// <summary>
        /// 删除道具
        /// </summary>
        /// <param name="ItemID"></param>
        /// <param name="count"></param>
        public void deleteItem(int ItemID, int count)
        {
            PlayerItem playerItem = getPlayerItemByID(ItemID);
            if (playerItem != null)
            {
                // A stack with count 0 is left untouched, and an absent id does nothing. Removing
                // less than the stack subtracts, so 5 minus 3 leaves 2. Removing the whole stack
                // or more deletes the entry, so 5 minus 5 and 5 minus 7 both remove it.
                if (playerItem.count == 0)
                {
                    return;
                }
                else if (playerItem.count > count)
                {
                    playerItem.count = playerItem.count - count;
                }
                else
                {
                    playerItemTable.Remove(ItemID);
                }
            }
        }
        #endregion
        #region 是否有新装备
        public bool IsHaveNew(int pos)
        {
            bool result = false;
            IDictionaryEnumerator Enumerator = playerItemTable.GetEnumerator();
            while (Enumerator.MoveNext())
            {
                PlayerItem playerItem = Enumerator.Value as PlayerItem;
                // Returns true as soon as one stack at pos is flagged new; only the flags are
                // read.
                if (playerItem.isNew == 1 && playerItem.position == pos)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
        #endregion
        #region 清除道具标识
        /// <param name="posType">1代表游戏界面的情况,0在其他位置的情况</param>
        public void ClearNew(byte posType)
        {
            IDictionaryEnumerator Enumerator1 = playerItemTable.GetEnumerator();
            while (Enumerator1.MoveNext())
            {
                PlayerItem playerItem = Enumerator1.Value as PlayerItem;
                // posType 0 clears flags everywhere except the rune position, 1 clears only
                // rune-position flags, and any other value clears nothing.
                if (posType == 0)
                {
                    if (playerItem.position != (int)StorageItem.PosType.Rune)
                    {
                        playerItem.isNew = 0;
                    }
                }
                else if (posType == 1)
                {
                    if (playerItem.position == (int)StorageItem.PosType.Rune)
                    {
                        playerItem.isNew = 0;
                    }
                }
            }
        }
        #endregion
    }
}
