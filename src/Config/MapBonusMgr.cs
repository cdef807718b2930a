/*
 * Builds chapter reward entries from parallel arrays sent by the server and stores them keyed by
 * their index value. Each entry holds four item/count slots. The getters choose a slot from the
 * hero id and a 1-based reward index.
 */
using System.Collections;

namespace Config
{
    /// <summary>
    /// 章节奖励 (服务器 mapBonusInit 发送).
    /// </summary>
    public class MapBonus
    {
        public int index;
        public int type;
        private int[] itemIDs = new int[4];
        private int[] itemCounts = new int[4];

        public void Init(int Index, int Type, int[] ItemIDs, int[] ItemCounts)
        {
            index = Index;
            type = Type;
            // The source must fit in four slots: a longer array throws, and a shorter one leaves
            // the later slots at 0.
            ItemIDs.CopyTo(itemIDs, 0);
            ItemCounts.CopyTo(itemCounts, 0);
        }

        // 第1,2组给1,2号英雄，第3,4组给3,4号英雄
        int GetSlot(int heroID, int index)
        {
            // Heroes 1–2 use slots 0–1 and heroes above 2 use slots 2–3. For example, heroID 3
            // with index 2 gives 2 + 2 - 1 = 3.
            return (heroID > 2 ? 2 : 0) + index - 1;
        }

        public int GetItemID(int heroID, int index)
        {
            // Only index 1 or 2 is valid; any other value returns 0 before a slot is computed.
            if (index < 1 || index > 2)
            {
                return 0;
            }
            return itemIDs[GetSlot(heroID, index)];
        }

        public int GetItemCount(int heroID, int index)
        {
            if (index < 1 || index > 2)
            {
                return 0;
            }
            return itemCounts[GetSlot(heroID, index)];
        }
    }

    public class MapBonusMgr
    {
        private static MapBonusMgr s;
        private Hashtable mapBonusTable;

        private MapBonusMgr()
        {
            mapBonusTable = new Hashtable();
        }

        public static MapBonusMgr Instance()
        {
            if (s == null)
            {
                s = new MapBonusMgr();
            }
            return s;
        }

        public void UnInitial()
        {
            mapBonusTable.Clear();
        }

        public void InitAllMapBonus(int[] index, int[] type, int[] itemID1, int[] count1, int[] itemID2, int[] count2, int[] itemID3, int[] count3, int[] itemID4, int[] count4)
        {
            mapBonusTable.Clear();
            // All ten arrays are read at position i up to index.Length. An index value repeated
            // later overwrites the earlier entry.
            for (int i = 0; i < index.Length; i++)
            {
                MapBonus bonus = new MapBonus();
                bonus.Init(index[i], type[i], new int[] { itemID1[i], itemID2[i], itemID3[i], itemID4[i] }, new int[] { count1[i], count2[i], count3[i], count4[i] });
                mapBonusTable[index[i]] = bonus;
            }
        }

        public MapBonus GetMapBonus(int index)
        {
            // Hashtable returns null for a missing key, so an unknown index yields null.
            return mapBonusTable[index] as MapBonus;
        }
    }
}
