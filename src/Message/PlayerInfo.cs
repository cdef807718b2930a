/*
 * Holds one player's account state on the client: currencies, guild data, storage slot limits, map
 * choices, experience, discount flags, offline-income timers and per-map boss rewards. Nearly
 * every member is a plain field with a getter and setter or a property, with no validation, so
 * callers write values directly and read them back. The few methods with logic combine this state
 * with the storage item config and the equipment and item managers to decide whether an item fits.
 * Others pick a balance by a numeric buy type or trigger currency UI feedback. Boss rewards live
 * in a Hashtable keyed by map ID, which InitAllBossBonus rebuilds and AddBossBonus extends.
 */
using System;
using Config;
using System.Collections;
using UnityEngine;
using MessageBoxSpace;

namespace Message
{
    public class PlayerInfo
    {
        /// <summary>
        /// 64-bit account identifier, reached only through the setUserID/getUserID pair rather than
        /// a property.
        /// </summary>
        private long userID;
        private int mMoney;
        private int mGem;
        private int mBkp;
        private int mHonor;
        private int mGuildPoint;
        private int mGuildID;
        /// <summary>
        /// Capacity limits per storage category; IsHaveEnoughSlot and hasStorageLootRoom compare
        /// the loot and power limits with the occupied counts that the equipment and item managers
        /// report.
        /// </summary>
        private int lootSlotCount;
        private int powerSlotCount;
        private int petSlotCount;
        private int stuffSlotCount;

        private int ventureMap;
        private int exclusiveMap;

        private int dailyCount;
        private int accuLogin;
        public int gotedLogin;
        public int teamID;

        /// <summary>
        /// Non-generic table, so values come back as object and GetBossBonus casts them with as.
        /// </summary>
        Hashtable bossBonusTable = new Hashtable();
        #region variables added form battleland
        /// <summary>
        /// Nothing in this class ties mExp to mMaxExp, so exp can go past maxExp after AddExp.
        /// </summary>
        private int mMaxExp;
        private int mExp;
        private int mlootSubPageCount;
        #endregion

        private bool mPoolGuildTry = false;
        private bool mPoolGemHalfPrice = false;
        private int mPotentialReplenish_TriesLimit;
        private int mPotentialReplenishNeedNum;

        //离线时间剩余
        private int mOffLineRestTime;

        //上次领取离线经验的时间
        private int mOffLineExpLastRequestTime;
        //潜力
        private int mPlayerFs;

        //服务器引导完成的情况
        private int mFinishGuide;

        public void setUserID(long id)
        {
            userID = id;
        }

        public long getUserID()
        {
            return userID;
        }

        public int money
        {
            get
            {
                return mMoney;
            }
            set
            {
                mMoney = value;
            }
        }

        /// <summary>
        /// Chooses one of two kinds of feedback. When Client.getAPUIInstance returns a controller,
        /// it redraws the gold display. Otherwise it plays currency animation 1 through the panel
        /// manager, but only if the stored money is non-zero, so a zero balance gets no feedback on
        /// that path.
        /// </summary>
        public void MoneyEffect()
        {
            UIControlUpdate uiControl = Client.getAPUIInstance();
            if (uiControl != null)
            {
                uiControl.RefreshGold();
            }
            else
            {
               if (money != 0)
               {
                  UIPanelMgr.Instance().CurrencyChangeAnim(1);
               }
            }
        }

        public int gem
        {
            get
            {
                return mGem;
            }
            set
            {
                mGem = value;
            }
        }

        /// <summary>
        /// Unlike MoneyEffect, there is no UI-instance check and no zero test; the call plays
        /// currency animation 2 on every use.
        /// </summary>
        public void GemEffect()
        {
            UIPanelMgr.Instance().CurrencyChangeAnim(2);
        }

        public void AddGem(int gem)
        {
        }

        public int bkp
        {
            get
            {
                return mBkp;
            }
            set
            {
                mBkp = value;
            }
        }

        public int honor
        {
            get
            {
                return mHonor;
            }
            set
            {
                mHonor = value;
            }
        }

        public int guildPoint
        {
            get
            {
                return mGuildPoint;
            }
            set
            {
                mGuildPoint = value;
            }
        }

        public int guildID
        {
            get
            {
                return mGuildID;
            }
            set
            {
                mGuildID = value;
            }
        }

        public void setLootSlotCount(int count)
        {
            lootSlotCount = count;
        }

        public int getLootSlotCount()
        {
            return lootSlotCount;
        }

        public void setPowerSlotCount(int count)
        {
            powerSlotCount = count;
        }

        public int getPowerSlotCount()
        {
            return powerSlotCount;
        }

        public void setPetSlotCount(int count)
        {
            petSlotCount = count;
        }

        public int getPetSlotCount()
        {
            return petSlotCount;
        }

        public void setStuffSlotCount(int count)
        {
            stuffSlotCount = count;
        }

        public int getStuffSlotCount()
        {
            return stuffSlotCount;
        }
        public void setVentureMap(int mapID)
        {
            ventureMap = mapID;
        }

        public int getVentureMap()
        {
            return ventureMap;
        }
        public void setExclusiveMap(int mapID)
        {
            exclusiveMap = mapID;
        }

        public int getExclusiveMap()
        {
            return exclusiveMap;
        }
        public void setDailyCount(int count)
        {
            dailyCount = count;
        }

        public int getDailyCount()
        {
            return dailyCount;
        }

        public void setAccuLogin(int v)
        {
            accuLogin = v;
        }

        public int getAccuLogin()
        {
            return accuLogin;
        }
        #region implemented member function from classic/battleleand
        public int maxExp
        {
            get
            {
                return mMaxExp;
            }
            set
            {
                mMaxExp = value;
            }
        }
        public int exp
        {
            get
            {
                return mExp;
            }
            set
            {
                mExp = value;
            }
        }

        /// <summary>
        /// Adds Value to the current experience with no clamp to maxExp and no overflow check; a
        /// negative Value lowers it.
        /// </summary>
        public void AddExp(int Value)
        {
            mExp += Value;
        }

        public int lootSubPageCount
        {
            get
            {
                return mlootSubPageCount;
            }
            set
            {
                mlootSubPageCount = value;
            }
        }

        /// <summary>
        /// Looks the item up in the storage config, and an unknown itemID yields false. A known
        /// item whose position is neither the loot nor the power type is accepted. For loot, the
        /// occupied count plus the incoming count must fit: with 30 loot slots and 28 equipped,
        /// count 2 gives 30 &gt;= 30, true, while count 3 gives false.
        /// </summary>
        public bool IsHaveEnoughSlot(int itemID, int count)
        {
            StorageItem item = StorageItemCfg.Instance().getStorageItem(itemID);
            if (item != null)
            {
                switch (item.position)
                {
                    case (int)StorageType.TYPE_NOT:
                        return true;
                    case (int)StorageType.TYPE_LOOT:
                        return getLootSlotCount() >= PlayerEquipManager.Instance().GetEquipCount(item.position) + count;
                    // The power check ignores count and asks for only one free slot. With 10 slots
                    // and 9 items it is true; with 10 slots and 10 items it is false, whatever
                    // count is.
                    case (int)StorageType.TYPE_POWER:
                        return getPowerSlotCount() > PlayerItemManager.Instance().GetItemCount(item.position);
                    case (int)StorageType.TYPE_HONOR:
                        return true;
                    case (int)StorageType.TYPE_FACTION:
                        return true;
                    case (int)StorageType.TYPE_GM:
                        return true;
                    case (int)StorageType.TYPE_PET:
                        return true;
                    case (int)StorageType.TYPE_UPGRADE:
                        return true;
                    case (int)StorageType.TYPE_GUILD:
                        return true;
                    default:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same test as the loot case of IsHaveEnoughSlot with count 1. It is true while the
        /// occupied loot count is strictly below the slot limit: 20 slots with 19 equipped passes,
        /// 20 with 20 fails.
        /// </summary>
        public bool hasStorageLootRoom()
        {
            int count = getLootSlotCount();
            if (count >= PlayerEquipManager.Instance().GetEquipCount((int)StorageType.TYPE_LOOT) + 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a buy type code to the matching balance: 1 money, 2 gem, 4 honor, 8 bkp, 16
        /// guildPoint. The codes are tested by equality, not as bit flags. A combined value such as
        /// 3, or any unknown code, returns 0, and callers cannot tell that from an empty balance.
        /// </summary>
        public int GetTypeCurrency(int buyType)
        {
            int cur = 0;
            //金币
            if (buyType == 1)
            {
                cur = money;
            }
            //钻石
            if (buyType == 2)
            {
                cur = gem;
            }
            //荣誉
            if (buyType == 4)
            {
                cur = honor;
            }
            //梦币
            if (buyType == 8)
            {
                cur = bkp;
            }
            //公会声望
            if (buyType == 16)
            {
                cur = guildPoint;
            }
            return cur;
        }
        #endregion

        #region new members added to implement discount events in 3.0

        public bool poolGuildTry
        {
            get
            {
                return mPoolGuildTry;
            }
            set
            {
                mPoolGuildTry = value;
            }
        }

        public bool poolGemHalfPrice
        {
            get
            {
                return mPoolGemHalfPrice;
            }
            set
            {
                mPoolGemHalfPrice = value;
            }
        }

        public int potentialReplenish_TriesLimit
        {
            get
            {
                return mPotentialReplenish_TriesLimit;
            }
            set
            {
                mPotentialReplenish_TriesLimit = value;
            }
        }

        public int potentialReplenishNeedNum
        {
            get
            {
                return mPotentialReplenishNeedNum;
            }
            set
            {
                mPotentialReplenishNeedNum = value;
            }
        }

        #endregion
        //3.5 离线时产生的收益
        public int OffLineRestTime
        {
            get
            {
                return mOffLineRestTime;
            }
            set
            {
                mOffLineRestTime = value;
            }
        }

        public int OffLineExpLastRequestTime
        {
            get
            {
                return mOffLineExpLastRequestTime;
            }
            set
            {
                mOffLineExpLastRequestTime = value;
            }
        }
        //3.6 玩家潜力属性
        public int PlayerFs
        {
            get
            {
                return mPlayerFs;
            }
            set
            {
                mPlayerFs = value;
            }
        }

        //3.7 服务器管理玩家引导
        public int FinishGuide
        {
            get { return mFinishGuide; }
            set { mFinishGuide = value; }
        }

        #region reward for defeating boss
        /// <summary>
        /// Rebuilds the table from scratch. When two bonuses share a mapID, only the first one in
        /// the array is kept. A null array throws at bonuses.Length after the table has already
        /// been cleared.
        /// </summary>
        public void InitAllBossBonus(BossBonus[] bonuses)
        {
            bossBonusTable.Clear();
            for (int i = 0; i < bonuses.Length; i++)
            {
                if (!bossBonusTable.Contains(bonuses[i].mapID))
                {
                    bossBonusTable.Add(bonuses[i].mapID, bonuses[i]);
                }
            }
        }
        /// <summary>
        /// Returns null when mapID has no entry, because the Hashtable indexer yields null for a
        /// missing key and the as cast passes that through.
        /// </summary>
        public BossBonus GetBossBonus(int mapID)
        {
            return bossBonusTable[mapID] as BossBonus;
        }
        /// <summary>
        /// Only inserts. An existing entry for mapID is left unchanged, so replacing a bonus needs
        /// InitAllBossBonus.
        /// </summary>
        public void AddBossBonus(int mapID, BossBonus bonus)
        {
            if (!bossBonusTable.Contains(mapID))
            {
                bossBonusTable.Add(mapID, bonus);
            }
        }
        #endregion
    }
}
