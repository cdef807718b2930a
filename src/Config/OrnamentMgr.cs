/*
 * Tracks the player's ornaments from server data, one PlayerOrna per id, each with a position,
 * level, stack count and the hero ids linked to it. The manager merges duplicate ids by adding
 * their counts and drops an entry once its count falls to zero. Power comparison reads the item
 * table for quality and the power table for the ornament's level, then checks the selected hero's
 * equipped ornament of the same sub type.
 */
using System.Collections;
using Message;

namespace Config
{
    /// <summary>
    /// 玩家饰品 (服务器 playerOrnaInit / gotOrnament 发送).
    /// </summary>
    public class PlayerOrna
    {
        public const int Position_Storage = 13;
        public const int Position_Used = 14;

        public int id;
        public int position;
        public int level;
        public int count;
        /// <summary>
        /// Holds boxed ints; Contains and Remove compare them by value.
        /// </summary>
        private ArrayList relatedHeroIDs = new ArrayList();

        public void Init(int ID, int Position, int Level, int Count, RelatedHeroID RelatedHeroIDs)
        {
            id = ID;
            position = Position;
            level = Level;
            count = Count;
            // Cleared first so a repeated Init replaces the links; a null argument or null array
            // leaves none.
            relatedHeroIDs.Clear();
            if (RelatedHeroIDs != null && RelatedHeroIDs.heroIDs != null)
            {
                relatedHeroIDs.AddRange(RelatedHeroIDs.heroIDs);
            }
        }

        public void AddRelatedHeroID(int heroID)
        {
            if (!relatedHeroIDs.Contains(heroID))
            {
                relatedHeroIDs.Add(heroID);
            }
        }

        public void RemoveRelatedHeroID(int heroID)
        {
            relatedHeroIDs.Remove(heroID);
        }

        public int GetRelatedHeroCount()
        {
            return relatedHeroIDs.Count;
        }

        // 饰品战力
        public int GetFs()
        {
            // An unknown item gives 0. With no power row for the level, or a quality outside
            // 1..fsOrna.Length, the quality number itself is returned; otherwise the table value
            // for that quality.
            StorageItem item = StorageItemCfg.Instance().getStorageItem(id);
            if (item == null)
            {
                return 0;
            }
            FsCfg fsCfg = PlayerFsMgr.Instance().GetFsCfg(level);
            if (fsCfg == null || item.quality < 1 || item.quality > fsCfg.fsOrna.Length)
            {
                return item.quality;
            }
            return fsCfg.GetOrnaFs(item.quality);
        }

        // 比当前英雄同位置装备的饰品战力高吗
        public bool IsHighFsThanEquiped()
        {
            PlayerHero hero = PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());
            StorageItem item = StorageItemCfg.Instance().getStorageItem(id);
            // Returns false when no hero is selected, the item is unknown, the hero's level is
            // below the ornament's level, or this ornament is already linked to the hero.
            if (hero == null || item == null || hero.level < level || relatedHeroIDs.Contains(hero.heroID))
            {
                return false;
            }
            PlayerOrna equiped = OrnamentMgr.Instance().GetPlayerOrna(hero.GetOrnament(item.subType));
            // An empty slot means any fitting ornament counts as an improvement.
            if (equiped == null)
            {
                return true;
            }
            return GetFs() > equiped.GetFs();
        }
    }

    public class OrnamentMgr
    {
        private static OrnamentMgr s;
        private ArrayList lstPlayerOrna;

        private OrnamentMgr()
        {
            lstPlayerOrna = new ArrayList();
        }

        public static OrnamentMgr Instance()
        {
            if (s == null)
            {
                s = new OrnamentMgr();
            }
            return s;
        }

        public void InitAllOrna(int[] id, int[] position, int[] level, int[] count, RelatedHeroID[] relatedHeroIds)
        {
            lstPlayerOrna.Clear();
            for (int i = 0; i < id.Length; i++)
            {
                PlayerOrna orna = new PlayerOrna();
                // relatedHeroIds may be shorter than id; positions past its end get no linked
                // heroes.
                orna.Init(id[i], position[i], level[i], count[i], i < relatedHeroIds.Length ? relatedHeroIds[i] : null);
                lstPlayerOrna.Add(orna);
            }
        }

        public void AddPlayerOrna(int id, PlayerOrna playerOrna)
        {
            PlayerOrna old = GetPlayerOrna(id);
            if (old != null)
            {
                // Merging keeps the stored entry. Only the count of the passed object is used, and
                // its other fields are dropped.
                old.count += playerOrna.count;
                return;
            }
            lstPlayerOrna.Add(playerOrna);
        }

        public PlayerOrna GetPlayerOrna(int id)
        {
            foreach (PlayerOrna orna in lstPlayerOrna)
            {
                if (orna.id == id)
                {
                    return orna;
                }
            }
            return null;
        }

        public void DeletePlayerOrna(int id, int count)
        {
            PlayerOrna orna = GetPlayerOrna(id);
            if (orna == null)
            {
                return;
            }
            // Example: count 3 minus 5 gives -2, so the entry is removed.
            orna.count -= count;
            if (orna.count <= 0)
            {
                lstPlayerOrna.Remove(orna);
            }
        }

        public void GetPlayerOrnaLst(ref ArrayList ornaList)
        {
            // Appends, so callers wanting only the current ornaments should pass an empty list.
            ornaList.AddRange(lstPlayerOrna);
        }
    }
}
