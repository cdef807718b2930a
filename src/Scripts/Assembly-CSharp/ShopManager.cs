/*
 * Keeps one shared store of exchange records and builds filtered ID lists from it. allExItemInit
 * turns parallel arrays into ShopExItem records and appends them. Each getter walks the store in
 * insertion order and copies one nonzero field per record into a list the caller supplies.
 * UnInitial empties the store and clears the static recommendation array, so a later allExItemInit
 * starts from nothing instead of adding to old records.
 */
using Message;
using System.Collections;

namespace Config
{
    class ShopExItem
    {
        public int id;
        public int itemID;
        public int boxID;
        public int propID;
        public int petPackID;
        public int honorItem;
        public ShopExItem()
        {

        }

        /// <summary>
        /// Stores all six values exactly as given; a zero in any ID field makes the matching getter
        /// skip this record for that field.
        /// </summary>
        public void init(int exId, int exItemID, int exBoxID, int exPropID, int exPetPackID, int exHonorItem)
        {
            this.id = exId;
            this.itemID = exItemID;
            this.boxID = exBoxID;
            this.propID = exPropID;
            this.petPackID = exPetPackID;
            this.honorItem = exHonorItem;
        }
    }

    class ShopManager
    {
        /// <summary>
        /// Filled only by allExItemInit with ShopExItem objects; the getters still cast with as and
        /// skip any entry that is not one.
        /// </summary>
        ArrayList lsgShopExItem;
        public static ShopSRecommend[] recommendItems = null;
        public static int recommendRemainTime;
        public static float startCountRemainTime;

        private ShopManager()
        {
            lsgShopExItem = new ArrayList();
        }
        private static ShopManager s = null;
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static ShopManager Instance()
        {
            if (s == null)
            {
                s = new ShopManager();
            }

            return s;
        }

        public void UnInitial()
        {
            lsgShopExItem.Clear();
            recommendItems = null;
        }
        /// <summary>
        /// The loop length comes from id.Length, so every other array must be at least that long or
        /// indexing throws IndexOutOfRangeException. A second call without UnInitial adds another
        /// set of records. Example: id {5,6} with itemID {0,12} gives two records, and
        /// getDisplayExItemList then yields only 12.
        /// </summary>
        public void allExItemInit(int[] id, int[] itemID, int[] boxID, int[] propID, int[] petPackID, int[] honorItems)
        {
            for(int i = 0; i < id.Length; ++i)
            {
                ShopExItem t = new ShopExItem();

                t.init(id[i], itemID[i], boxID[i], propID[i], petPackID[i], honorItems[i]);

                lsgShopExItem.Add(t);
            }
        }

        /// <summary>
        /// Appends to displayList and does not clear it, so earlier entries stay; an itemID shared
        /// by two records is added twice.
        /// </summary>
        public void getDisplayExItemList(ref ArrayList displayList)
        {
            for(int i = 0; i < lsgShopExItem.Count; ++i)
            {
                ShopExItem t = lsgShopExItem[i] as ShopExItem;
                if (t != null && t.itemID != 0)
                {
                    displayList.Add(t.itemID);
                }
            }
        }

        public void getDisplayExPetPackLst(ref ArrayList displayLst)
        {
            for (int i = 0; i < lsgShopExItem.Count; ++i)
            {
                ShopExItem t = lsgShopExItem[i] as ShopExItem;
                if (t != null && t.petPackID != 0)
                {
                    displayLst.Add(t.petPackID);
                }
            }
        }
        public void getDisplayExHonorItemLst(ref ArrayList displayLst)
        {
            for (int i = 0; i < lsgShopExItem.Count; ++i)
            {
                ShopExItem t = lsgShopExItem[i] as ShopExItem;
                if (t != null && t.honorItem != 0)
                {
                    displayLst.Add(t.honorItem);
                }
            }
        }
        public void GetShopBoxList(ref ArrayList lstBoxID)
        {
            for (int i = 0; i < lsgShopExItem.Count; ++i)
            {
                ShopExItem t = lsgShopExItem[i] as ShopExItem;
                if (t != null && t.boxID != 0)
                {
                    lstBoxID.Add(t.boxID);
                }
            }
        }

        public void GetShopPropIDList(ref ArrayList lstPropID)
        {
            for (int i = 0; i < lsgShopExItem.Count; ++i)
            {
                ShopExItem t = lsgShopExItem[i] as ShopExItem;
                if (t != null && t.propID != 0)
                {
                    lstPropID.Add(t.propID);
                }
            }
        }
    }
}
