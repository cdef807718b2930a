/*
 * Holds one owned item stack with its count, storage position and new flag, plus a usable count
 * that refreshCanuseCount caps by the item's config.
 */
namespace Config
{
    public class PlayerItem
    {
        public int id;//玩家拥有的道具唯一id
        public int count;//玩家拥有的道具数量
        public int position;//道具位置
        public int canuseCount;//已经确定的可以用的宝石数量
        public int isNew;//是否是新道具 1新道具 0不是

        public void init(int pID,int PCount, int pPosition, int pCanuseCount, int pIsNew)
        {
            id = pID;
            count = PCount;
            position = pPosition;
            canuseCount = pCanuseCount;
            isNew = pIsNew;
        }

        /// <summary>
        /// Takes the smaller of count and the config limit, looked up with id: count 5 against a
        /// limit of 3 gives 3, and count 2 gives 2. Without a config entry the value stays as it
        /// was.
        /// </summary>
        public void refreshCanuseCount()
        {
            StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(id);
            if (storageItem != null)
            {
                if (count > storageItem.canuseCount)
                {
                    canuseCount = storageItem.canuseCount;
                }
                else
                {
                    canuseCount = count;
                }
            }
        }
    }
}
