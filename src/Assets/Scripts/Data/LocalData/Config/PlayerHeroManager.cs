/*
 * Singleton that owns the player's heroes keyed by hero id, plus a list of daily potential entries
 * built from server arrays. Heroes are added one by one. Armor, ornaments, talents and map
 * progress are then patched onto the stored objects, and the aggregates walk the whole table.
 * SendPotentialValue rebuilds the potential list, GetPotentialData and GetPotentialRate read it,
 * and updatePotentialLevel rewrites it; every hero named there must already be in the table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Message;

namespace Config
{
    public class PlayerHeroManager
    {
        private static PlayerHeroManager s;
        private Hashtable playerHeroTable;
        private List<PotenData> potentialData;
        private PlayerHeroManager() { playerHeroTable = new Hashtable(); potentialData = new List<PotenData>(); }

        public static PlayerHeroManager Instance()
        {
            if (s == null)
            {
                s = new PlayerHeroManager();
            }

            return s;
        }

        public void UnInitial()
        {
            // Also marks config heroes 1 to getHeroCount() as not owned, so ownership seen through
            // HeroCfg resets with the table.
            playerHeroTable.Clear();

            int count = HeroCfg.Instance().getHeroCount();
            for (int i = 0; i < count; i++)
            {
                Hero hero = HeroCfg.Instance().getHero(i + 1);
                if (hero != null)
                {
                    hero.isOwn = false;
                }
            }
        }

        //----------------------------------------------
        public void addHeroToTable(int key, PlayerHero hero)
        {
            // Hashtable.Add throws if the key is already present, so UnInitial must clear before a
            // reload.
            playerHeroTable.Add(key, hero);
        }

        public PlayerHero getHero()
        {
            // Uses the client's selected hero id; 0 or a negative id yields null.
            int heroID = Message.Client.getSelectedHeroID();
            return getHero(heroID);
        }

        public PlayerHero getHero(int heroID)
        {
            if (heroID <= 0)
            {
                return null;
            }

            // Ids not in the table also give null.
            return playerHeroTable[heroID] as PlayerHero;
        }

        public void PlayerHeroInitExtra(int[] heroIDs, int[] armorLvl, int[] orna1, int[] orna2, int[] orna3, int[] orna4)
        {
            // Parallel arrays are read at the same index, so all must be at least as long as
            // heroIDs. Ids not in the table are skipped.
            for (int i = 0; i < heroIDs.Length; i++)
            {
                PlayerHero p = getHero(heroIDs[i]);
                if (p != null)
                {
                    p.armorLevel = armorLvl[i];
                    p.ornament1 = orna1[i];
                    p.ornament2 = orna2[i];
                    p.ornament3 = orna3[i];
                    p.ornament4 = orna4[i];
                }
            }
        }

        public void changeHeroTalent(int heroID, int talentValue1, int talentValue2, int talentValue3, int talentValue4)
        {
            PlayerHero p = getHero(heroID);
            if (p != null)
            {
                // The values are deltas added to the current talents, not new totals.
                p.talent1 += talentValue1;
                p.talent2 += talentValue2;
                p.talent3 += talentValue3;
                p.talent4 += talentValue4;
            }

        }

        public int GetPlayerHeroCount()
        {
            return playerHeroTable.Count;
        }

        public int GetAllRemainPoint()
        {
            // Sum of each owned hero's unspent talent points; 0 for an empty table.
            int RemainPoint = 0;
            IDictionaryEnumerator enumerator = playerHeroTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                PlayerHero curHero = enumerator.Value as PlayerHero;
                RemainPoint += curHero.getRemainTalentPoint();
            }

            return RemainPoint;
        }

        /// <summary>
        /// Debug
        /// </summary>
        public void GMOpenAllMapProgress()
        {
            IDictionaryEnumerator enumerator = playerHeroTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                PlayerHero curHero = (PlayerHero)enumerator.Value;
                // Sets the same fixed progress on every owned hero.
                curHero.mapProgress = 22;
            }
        }

        public int GetMaxHeroLevel()
        {
            // Returns 0 when no hero is owned; the treasure map unlock checks compare against this
            // value.
            int MaxHeroLevel = 0;

            IDictionaryEnumerator enumerator = playerHeroTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                PlayerHero curHero = enumerator.Value as PlayerHero;
                if (curHero.level > MaxHeroLevel)
                {
                    MaxHeroLevel = curHero.level;
                }
            }

            return MaxHeroLevel;
        }

        public int GetMaxMapProgress()
        {
            // 0 when no hero is owned.
            int MaxMapProgress = 0;

            IDictionaryEnumerator enumerator = playerHeroTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                PlayerHero curHero = enumerator.Value as PlayerHero;
                if (curHero.mapProgress > MaxMapProgress)
                {
                    MaxMapProgress = curHero.mapProgress;
                }
            }

            return MaxMapProgress;
        }

        // 設定日潛能值
        public void SendPotentialValue(int[] heroId, int[] curPotent, int[] dailyMaxPotent)
        {
            // Replaces the whole list. Each heroId must be in the table, since a missing one gives
            // a null hero and reading its fields throws.
            this.potentialData.Clear();

            for (int i = 0; i < heroId.Length; i++)
            {
                PlayerHero currentHero = this.getHero(heroId[i]);
                // One entry per hero: id, job name text, icon of the current skin, level, current
                // potential and daily max potential.
                PotenData data = new PotenData(
                    currentHero.heroID, 
                    GetJobName(currentHero.heroID),
                    PlayerHero.GetSkinIcon(currentHero.heroID,currentHero.curSkin),
                    currentHero.level,
                    curPotent[i], 
                    dailyMaxPotent[i]);

                this.potentialData.Add(data);
            }
        }

        // 取得日潛能資料
        public List<PotenData> GetPotentialData()
        {
            // Returns the stored list itself, so changes a caller makes show up here.
            return this.potentialData;
        }

        public float GetPotentialRate(int  heroId)
        {
            float rate = -1f;
            for (int i = 0; i < this.potentialData.Count; i++)
            {
                if (this.potentialData[i].heroId == heroId)
                {
                    // Example: 30 of 120 gives 0.25. A max of 0 gives infinity or NaN instead of
                    // an exception.
                    return (float)(this.potentialData[i].potenCur / (float)this.potentialData[i].potenMax);
                }
            }
            // -1 means the hero has no entry.
            return rate;
        }

        public void updatePotentialLevel(int heroId, int level)
        {
            if (this.potentialData != null)
            {
                // Builds a fresh entry for every row with only the matching hero's level replaced,
                // then refills the list in the same order. All other fields carry over.
                PotenData[] oldDataTable = new PotenData[this.potentialData.Count];
                for (int i = 0; i < this.potentialData.Count; i++)
                {
                    oldDataTable[i] = new PotenData(this.potentialData[i].heroId, this.potentialData[i].jobName,
                     this.potentialData[i].icon, this.potentialData[i].level, this.potentialData[i].potenCur, this.potentialData[i].potenMax);

                    if (this.potentialData[i].heroId == heroId)
                    {
                        oldDataTable[i] = new PotenData(this.potentialData[i].heroId, this.potentialData[i].jobName,
                         this.potentialData[i].icon, level, this.potentialData[i].potenCur, this.potentialData[i].potenMax);
                    }
                    else
                    {
                        oldDataTable[i] = new PotenData(this.potentialData[i].heroId, this.potentialData[i].jobName,
                        this.potentialData[i].icon, this.potentialData[i].level, this.potentialData[i].potenCur, this.potentialData[i].potenMax);
                    }
                }

                this.potentialData.Clear();

                for (int i = 0; i < oldDataTable.Length; i++)
                {
                    this.potentialData.Add(oldDataTable[i]);
                }
            }
        }

        /// <summary>
        /// Job name text ids run consecutively from 927: hero 1 reads 927, hero 3 reads 929.
        /// </summary>
        public string GetJobName(int heroId)
        {
            // 927 + heroId -1
            return StringImport.GetText(927 + heroId - 1);
        }
    }
}
