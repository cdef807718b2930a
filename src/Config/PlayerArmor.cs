/*
 * Armor levels for heroes. HeroArmorMgr is a lazily created singleton that reads the data/Armor
 * text asset into a list where row n serves level n, and it compares levels to name the bonus a
 * later level brings. ArmorCfg holds one level's stats, upgrade item costs and gold cost, and
 * checks a player's gold and PlayerItemManager counts against them. ArmorData holds the constants
 * that both use.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Config
{
    /// <summary>
    /// 玩家护甲.
    /// </summary>
    public class ArmorData
    {
        public const int ArmorPage1 = 1;
        public const int ArmorPage2 = 2;
        public const int ArmorPage3 = 3;
        /// <summary>
        /// Upgrade cost arrays hold ArmorPageCount + 1 = 4 item entries.
        /// </summary>
        public const int ArmorPageCount = 3;

        public const int ArmorSubLvlCount = 10;

        public const byte NextMainLvl_BonusNull = 0;
        public const byte NextMainLvl_BonusSlot = 1;
        public const byte NextMainLvl_BonusFashion = 2;

        public const int OrnamentSlotMaxCount = 96;
        public const int OrnamentInvisibleMaxCount = 256;

        /// <summary>
        /// CanEquipOrnament in PlayerHero returns only Success or LvlShort; SlotUnlock is not
        /// returned there.
        /// </summary>
        public const byte OrnaCanUse_Success = 0;
        public const byte OrnaCanUse_LvlShort = 1;
        public const byte OrnaCanUse_SlotUnlock = 2;

		public const int MaxArmorLevel = 90; 

        public ArmorData()
        {
        }
    }

    /// <summary>
    /// 护甲管理.
    /// </summary>
    public class HeroArmorMgr
    {
        static HeroArmorMgr s = null;

        ArrayList lstHeroArmor = null;

        private HeroArmorMgr()
        {
            lstHeroArmor = new ArrayList();
        }

        public static HeroArmorMgr Instance()
        {
            if (s == null)
            {
                s = new HeroArmorMgr();
            }

            return s;
        }

        /// <summary>
        /// 得到英雄护甲.
        /// </summary>
        /// <returns>The hero armor.</returns>
        /// <param name="level">Level.</param>
        public ArmorCfg GetHeroArmor(int level)
        {
            // Lookup is by position, not by the level column: level 1 reads the first data row, so
            // rows must be in level order starting from 1.
            if (level < 1 || level > lstHeroArmor.Count)
            {
                return null;
            }

            return lstHeroArmor[level - 1] as ArmorCfg;
        }

        /// <summary>
        /// 下一级奖励.
        /// </summary>
        /// <returns>The next main lvl bonus.</returns>
        /// <param name="curLvl">Current level.</param>
        public byte GetNextMainLvlBonus(int curLvl)
        {
            // Compares the current level with the level three above it, so curLvl 4 is compared
            // against level 7. A slot gain takes precedence over a fashion gain, and no row three
            // above gives BonusNull. curCfg is read directly, so curLvl must itself be a loaded
            // level whenever curLvl + 3 is.
            ArmorCfg curCfg = GetHeroArmor(curLvl);
            ArmorCfg nextCfg = GetHeroArmor(curLvl + 3);
            if (nextCfg == null)
            {
                return ArmorData.NextMainLvl_BonusNull;
            }
            if (nextCfg.slotCount > curCfg.slotCount)
            {
                return ArmorData.NextMainLvl_BonusSlot;
            }
            if (nextCfg.fashionCount > curCfg.fashionCount)
            {
                return ArmorData.NextMainLvl_BonusFashion;
            }

            return ArmorData.NextMainLvl_BonusNull;
        }

        /// <summary>
        /// 打开护甲配置文件.
        /// </summary>
        public bool OpenHeroArmorFile()
        {
            UnityEngine.TextAsset _text = K17Tools.Load("data/Armor") as UnityEngine.TextAsset;
            string text = _text.text;
            text = text.Replace("\r\n", "\n");
            string[] strLines = text.Split('\n');
            // Starting at 1 skips the header, and the first empty line ends reading.
            for (int lineIndex = 1; lineIndex < strLines.Length && strLines[lineIndex] != string.Empty; ++lineIndex)
            {
                string[] str = strLines[lineIndex].Split(',');
                {
                    try
                    {
                        int index = 0;
                        int level = K17Tools.int_Parse (str [index++]);
                        int hp = K17Tools.int_Parse (str [index++]);
                        int defend = K17Tools.int_Parse (str [index++]);

                        // Four pairs of item id and count follow level, hp and defend, then slot
                        // count, fashion count, gold cost and required hero level: 15 columns in
                        // all.
                        UpgradeArmorCost[] costs = new UpgradeArmorCost[ArmorData.ArmorPageCount + 1];
                        for (int i = 0; i < costs.Length; ++i)
                        {
                            costs [i].itemID = K17Tools.int_Parse (str [index++]);
                            costs [i].itemCount = K17Tools.int_Parse (str [index++]);
                        }
						
                        int slotCount = K17Tools.int_Parse (str [index++]);
                        int fashionCount = K17Tools.int_Parse (str [index++]);
                        int goldCost = K17Tools.int_Parse (str [index++]);
                        int needHeroLvl = K17Tools.int_Parse (str [index++]);

                        ArmorCfg new_entry = new ArmorCfg ();
                        new_entry.Init (level, hp, defend, costs, slotCount, fashionCount, goldCost, needHeroLvl);
						
						
                        lstHeroArmor.Add (new_entry);
                    }
                    catch (Exception e)
                    {
                        // Returns false and keeps the rows added before the failing one.
                        UnityEngine.Debug.Log ("Armor.csv error" + e.StackTrace);
                        return false;
                    }
                }

            }

            return true;
        }
    }

    /// <summary>
    /// 单个护甲配置.
    /// </summary>
    public class ArmorCfg
    {
        public int level;
        public int hp;
        public int defend;
        public int slotCount;
        public int fashionCount;
        public int goldCost;
        public int needHeroLvl;
        public UpgradeArmorCost[] costs = new UpgradeArmorCost[ArmorData.ArmorPageCount + 1];

        public ArmorCfg()
        {
        }

        public void Init(int Level, int HP, int Defend, UpgradeArmorCost[] Costs, int SlotCount, int FashionCount, int GoldCost, int NeedHeroLvl)
        {
            level = Level;
            hp = HP;
            defend = Defend;
            // CopyTo throws if Costs has more than four entries; fewer entries leave the rest as
            // they were.
            Costs.CopyTo(costs, 0);
            slotCount = SlotCount;
            fashionCount = FashionCount;
            goldCost = GoldCost;
            needHeroLvl = NeedHeroLvl;
        }

        /// <summary>
        /// 得到主等级.
        /// </summary>
        /// <returns>The main level.</returns>
        public int GetMainLevel()
        {
            return level;
        }

        /// <summary>
        /// 得到附属等级.
        /// </summary>
        /// <returns>The sub level.</returns>
        public int GetSubLevel()
        {
            // Maps each level into 1 to 10 within its block of ten: level 23 gives 3, and level 20
            // gives 10 rather than 0.
            if (level % ArmorData.ArmorSubLvlCount == 0)
            {
                return ArmorData.ArmorSubLvlCount;
            }

            return level % ArmorData.ArmorSubLvlCount;
        }

        /// <summary>
        /// 是否能升级.
        /// </summary>
        /// <returns><c>true</c>, if upgrade was caned, <c>false</c> otherwise.</returns>
        /// <param name="gold">Gold.</param>
        public bool CanUpgrade(int gold)
        {
            // Gold must reach goldCost first. Each cost with a nonzero item id then needs the item
            // to exist in PlayerItemManager when its count is nonzero, with at least that count
            // held: needing 5 with 3 held gives false. A cost with count 0 passes even if the item
            // is missing.
            bool can = true;
            if (gold < goldCost)
            {
                return false;
            }

            for (int i = 0; i < costs.Length; ++i)
            {
                UpgradeArmorCost cost = costs[i];
                int itemID = cost.itemID;
                if (itemID != 0)
                {
                    PlayerItem _pi = PlayerItemManager.Instance().getPlayerItemByID(itemID);
                    if (cost.itemCount != 0)
                    {
                        if (_pi == null)
                        {
                            can = false;
                            break;
                        }
                    }
                    if (_pi != null && _pi.count < cost.itemCount)
                    {
                        can = false;
                        break;
                    }
                }
            }

            return can;
        }
    }
}
