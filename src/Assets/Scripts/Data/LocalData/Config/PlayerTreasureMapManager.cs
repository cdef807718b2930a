/*
 * Tracks the player's treasure maps, one PlayerTreasureMap per map type id from 1 to 3, and
 * answers questions across them. Type ids double as indexes into fixed three-entry tables for map
 * counts, refresh periods, prices and unlock levels, so an id outside 1 to 3 throws. The unlock
 * checks read the highest hero level from PlayerHeroManager, so heroes should be loaded first.
 */
using UnityEngine;
using System.Collections;

namespace Config
{
    public class PlayerTreasureMap
    {
		public int id;					//!地图类型ID
		public int mapID;				//!地图ID
		public int remainTime;			//!剩余时间
		/// <summary>
		/// Nonzero means a reward is waiting; HaveTreasuerBonus reads it.
		/// </summary>
		public int haveBonus;			//!有没有奖励
		
		/// <summary>
		/// 0 makes getRemainMapCount return 0 and GetTreasureMapIsInit return false.
		/// </summary>
		public int isInit;				//!是否初始
		public int buyStockCount;		//!已购买次数

        public PlayerTreasureMap()
        {

        }

        public void init(int ID, int MapID, int RemainTime, int HaveBonus, int IsInit, int BuyCount)
        {
            this.id = ID;
            this.mapID = MapID;
            this.remainTime = RemainTime;
            this.haveBonus = HaveBonus;
            this.isInit = IsInit;
            this.buyStockCount = BuyCount;
        }

		//////////////////////////////////////////////////////////////////////////
		//注释：
		//地图类型
		//mapType==1
		//剩余次数=地图数量(3) - 地图刷新总次数 (~4小时)
		//mapType==2
		//剩余次数=地图数量(2) - 地图刷新总次数 (~6小时)
		//mapType==3
		//剩余次数=地图数量(1) - 地图刷新总次数 (~12小时)
		//////////////////////////////////////////////////////////////////////////
		public int getRemainMapCount(int mapType)
		{
			if( 0 == this.isInit )
			{
				return 0;
			}

			int nRemainCount = 0;
			int[] mapNum = new int[]{ 3, 2, 1 };
			int[] refreshTimeLeft = new int[]{ 14400,21600,43200 };	//4,6,12 hours
			// Pending refreshes are ceil(remainTime / period), or 0 when remainTime is 0. Type 1
			// with remainTime 10000 gives (9999 / 14400) + 1 = 1 pending, so 3 − 1 = 2 left; 14401
			// gives 2 pending and 1 left. The result is not clamped, so a remainTime beyond mapNum
			// periods goes negative.
			nRemainCount = mapNum[mapType-1] - (0==this.remainTime? this.remainTime : (this.remainTime -1)/refreshTimeLeft[mapType-1] + 1);

			return nRemainCount;
		}

		public int getBuyStockPrice()
		{
			int[] nBuyStock = new int[]{ 21, 64, 128 };
			// Base price per type times 1.5 to the power of purchases, then Math.Round, which
			// rounds halves to even. Type 1 with one purchase is 31.5 and gives 32; two purchases
			// give 47.25 and 47.
			return (int)System.Math.Round( nBuyStock[this.id-1] * System.Math.Pow(1.5, (float)this.buyStockCount));
		}
    }

    public class PlayerTreasureMapManager
    {
        private static PlayerTreasureMapManager s;
        private PlayerTreasureMapManager() 
        { 
            treasureMapTable = new Hashtable();
        }

        public static PlayerTreasureMapManager Instance()
        {
            if (s == null)
            {
                s = new PlayerTreasureMapManager();
            }

            return s;
        }

        public void UnInitial()
        {
            treasureMapTable.Clear();
        }

        /// <summary>
        /// Parallel arrays are read by index. Add throws on a repeated id, so UnInitial must clear
        /// before a second call.
        /// </summary>
        public void InitAllPlayerTreasureMap(int[] id, int[] mapID, int[] remainTime, int[] haveBonus, int[] isInit, int[] buyCount)
        {
            for (int i = 0; i < id.Length; i++)
            {
                PlayerTreasureMap PTM = new PlayerTreasureMap();
                PTM.init(id[i], mapID[i], remainTime[i], haveBonus[i], isInit[i], buyCount[i]);
                this.treasureMapTable.Add(id[i], PTM);
            }
        }

        public PlayerTreasureMap GetPlayerTreasureMap(int id)
        {
            // Null when the id is missing.
            return (PlayerTreasureMap)this.treasureMapTable[id];
        }

		/// <summary>
		/// 判断是否有寻宝图
		/// </summary>
		/// <returns></returns>
		public bool IsHaveTreasureMap()
		{
			int[] nTypeLevel = new int[]{15,26,45};		//等级达到1,2,3级时开启宝图
			int nMaxHeroLevel = PlayerHeroManager.Instance().GetMaxHeroLevel();

			IDictionaryEnumerator enumerator = treasureMapTable.GetEnumerator();
			while(enumerator.MoveNext())
			{
				PlayerTreasureMap curMap = enumerator.Value as PlayerTreasureMap;
				// A type counts once the highest level reaches its threshold, so level 15 opens
				// type 1.
				if( nTypeLevel[curMap.id -1] > nMaxHeroLevel )
				{
					continue;
				}
				// mapID 0 means this slot holds no map.
				if( curMap.mapID != 0 )
				{
					return true;
				}
			}

			return false;
		}

        public int GetAllRemainCount()
        {
			int[] nTypeLevel = new int[]{15,26,45};		//等级达到1,2,3级时开启宝图
			int nMaxHeroLevel = PlayerHeroManager.Instance().GetMaxHeroLevel();

            int RemainCount = 0;
            IDictionaryEnumerator enumerator = treasureMapTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                PlayerTreasureMap curTreasureMap = enumerator.Value as PlayerTreasureMap;
				// Here the level must exceed the threshold. At exactly level 15, type 1 counts in
				// IsHaveTreasureMap but not here.
				if (nTypeLevel[curTreasureMap.id - 1] >= nMaxHeroLevel)
				{
					continue;
				}
                // The type id is passed as mapType.
                RemainCount += curTreasureMap.getRemainMapCount(curTreasureMap.id);
            }

            return RemainCount;
        }

        public bool HaveTreasuerBonus()
        {
            IDictionaryEnumerator enumerator = treasureMapTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                PlayerTreasureMap curMap = enumerator.Value as PlayerTreasureMap;
                if (curMap.haveBonus != 0)
                {
                    return true;
                }

            }

            return false;
        }


        public int GetTreasureMapType(int mapID)
        {
            IDictionaryEnumerator enumerator = treasureMapTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                PlayerTreasureMap curMap = enumerator.Value as PlayerTreasureMap;
                // Returns the first match in Hashtable order, or 0 if no slot holds that mapID.
                if (curMap.mapID == mapID)
                {
                    return curMap.id;
                }
            }
            return 0;
        }

        public bool GetTreasureMapIsInit()
        {
            IDictionaryEnumerator enumerator = treasureMapTable.GetEnumerator();
            while (enumerator.MoveNext())
            {
                PlayerTreasureMap curMap = enumerator.Value as PlayerTreasureMap;
                // True for an empty table; false as soon as any slot is uninitialized.
                if (curMap.isInit == 0)
                {
                    return false;
                }
            }
            return true;
        }

        //----------------------------------------------
        private Hashtable treasureMapTable;
    }
    
}
