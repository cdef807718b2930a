/*
 * Holds several game-wide stores in the Config namespace, each one a lazily created singleton
 * reached through Instance(). DailySysMgr and EntrustSysMgr fill themselves from CSV text assets.
 * DailySysMgr keeps accumulated bonuses in file order and looks them up by 1-based position.
 * EntrustSysMgr keeps entrust rows in a Hashtable keyed by id, and EntrustCfg and PlayerEntrust
 * turn those rows into display text through StringImport. FriendManager keeps mail, friend, block
 * and gift lists that callers either replace wholesale through the refresh methods or edit one
 * entry at a time, and its msgCount and dlgCount setters push changes to the main menu UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Config
{
	public class ChargeData
	{
		public const int ChargePage_LoginBonus		= 1;
		public const int ChargePage_TimeLimitBonus	= 2;
		public const int ChargePage_DailyBonus		= 3;
		public const int ChargePage_OnlineBonus		= 4;
		public const int ChargePage_LevelGift		= 5;
		public const int ChargePage_ExchangeGift	= 6;
		public const int ChargePage_FirstCharge		= 7;
		public const int ChargePage_AccuCharge		= 8;
		public const int ChargePage_RankBonus		= 9;
		public const int ChargePage_TimeLimitCharge = 10;
	}
}

namespace Config
{
	/// <summary>
	/// Plain holder for charge data that other code writes into; Instance creates it on first use,
	/// and Uninit resets every field to null or 0 but keeps the instance itself.
	/// </summary>
	public class ChargeGiftMgr
	{	
		private static ChargeGiftMgr s = null;
		
		public Message.ChargeInfo firstChargeInfo;
		
		public Message.ChargeInfo accuChargeInfo;
		public int accuChargeCount;
		
		public Message.RankBonus[] rankBonuses;
		
		public Message.GiftPackInfo firstChargeGiftInfo;
		
		public Message.TimeLimitChargeInfo[] timeLimitInfos;
		public int timeLimitAccuCount;
		
		public static ChargeGiftMgr Instance ()
		{
			if (s == null)
			{
				s = new ChargeGiftMgr ();
			}
			return s;
		}
		
		private ChargeGiftMgr ()
		{
		}
		
		public void Uninit()
		{
			firstChargeInfo = null;
			accuChargeInfo = null;
			accuChargeCount = 0;
			rankBonuses = null;
			firstChargeGiftInfo = null;
			timeLimitInfos = null;
			timeLimitAccuCount = 0;
		}
	}
}

namespace Config
{
	public class DailySysMgr
	{
		private static DailySysMgr s = null;
		/// <summary>
		/// Holds AccumulatedBonus objects in CSV row order; GetAccumulatedBonus depends on that
		/// order because it looks entries up by position, not by their id field.
		/// </summary>
		private System.Collections.ArrayList lstAllAccumulateBonus;

		private DailySysMgr ()
		{
			lstAllAccumulateBonus = new System.Collections.ArrayList();
		}

		public static DailySysMgr Instance ()
		{
			if (s == null) {
				s = new DailySysMgr ();
			}
			return s;
		}

		public void UnInit ()
		{
			lstAllAccumulateBonus.Clear ();
		}

		/// <summary>
		/// 获取显示列表
		/// 显示列表 : lstAllAccumulateBonus
		/// </summary>
		/// <returns>返回显示列表 </returns>
		public System.Collections.ArrayList GetDisplayLst ()
		{
			// Returns the stored list itself, not a copy, so changes a caller makes show up in
			// GetBonusCount and GetAccumulatedBonus.
			return lstAllAccumulateBonus;
		}

		/// <summary>
		/// 获得阶段性奖励个数
		/// </summary>
		/// <returns>阶段性奖励的个数 </returns>
		public int GetBonusCount ()
		{
			return lstAllAccumulateBonus.Count;
		}

		/// <summary>
		/// Gets the accumulated bonus.
		/// </summary>
		/// <returns>The accumulated bonus.</returns>
		/// <param name="id">Identifier.</param>
		public AccumulatedBonus GetAccumulatedBonus (int id)
		{
			// id is a 1-based position: with 3 bonuses loaded, id 3 reads index 2, while 0 or 4
			// return null; the row's own id field is never compared.
			if (id > lstAllAccumulateBonus.Count || id < 1) {
				return null;
			}
			return lstAllAccumulateBonus [id - 1] as AccumulatedBonus;
		}

		/// <summary>
		/// 打开累计奖励配置表
		/// </summary>
		/// <returns><c>true</c> if this instance open accumulated bonus CSV file; otherwise, <c>false</c>.</returns>
		public bool OpenAccumulatedBonusCSVFile ()
		{
			// Column positions: id in column 0, item id in column 1 and item count in column 2.
			int filedBegin = 0;
			int filedItemID = filedBegin + 1;
			int filedItemCount = filedBegin + 2;

			TextAsset curCsv = (TextAsset)K17Tools.Load ("data/AccumulatedBonus");

			if (curCsv == null) {
				return false;
			}
			bool bFistLine = true;
			string strRawText = curCsv.text;
			// Normalizes Windows line endings so each line splits cleanly on '\n' and the last
			// field of a row carries no trailing '\r'.
			strRawText = strRawText.Replace ("\r\n", "\n");
			string[] lines = strRawText.Split ('\n');

			// Stops at the first empty line, so a blank line in the middle ends the load and later
			// rows are ignored; a trailing newline only adds the empty last element that ends the
			// loop.
			for (int i = 0; (i < lines.Length) && (lines[i] != string.Empty); i++) {
				string[] values = lines [i].Split (',');

				// The first line is a header row and is skipped.
				if (bFistLine) {
					bFistLine = false;
				} else {
					try {
						int id = K17Tools.int_Parse (values [filedBegin]);
						int itemID = K17Tools.int_Parse (values [filedItemID]);
						int itemCount = K17Tools.int_Parse (values [filedItemCount]);

						AccumulatedBonus accumulatedBonus = new AccumulatedBonus ();
						accumulatedBonus.Init (id, itemID, itemCount);
                        lstAllAccumulateBonus.Add(accumulatedBonus);
					} catch (Exception ex) {
                        Debug.Log("AccumulatedBonus.csv error " + ex.StackTrace);
						return false;
					}
				}
			}
			return true;
		}

	}
}

namespace Config
{
	public class AccumulatedBonus
	{
		public int id;				//id
		public int itemID;			//道具ID
		public int itemCount;		//个数
		

		public AccumulatedBonus ()
		{

		}

		public void Init (int ID, int ItemID, int ItemCount)
		{
			id			= ID;
			itemID		= ItemID;
			itemCount	= ItemCount;
		}

	}
}

namespace Config
{
	public class EntrustDataCfg
	{
		public const int OneDayMaxCount = 10;
		public const int RefreshItemID	= 3202;

		/// <summary>
		/// State values run from 0 to 3; the GetStateIcon methods map 0, 1 and 2, and any other
		/// value, 3 included, keeps the default icon.
		/// </summary>
		public const int EntrustState_Untake   = 0;
		public const int EntrustState_Continue = 1;
		public const int EntrustState_Complete = 2;
		public const int EntrustState_UnRead 	= 3;

		/// <summary>
		/// Page numbers run from 1 to 5, and EntrustPageCount equals the highest one.
		/// </summary>
		public const int EntrustPageReward = 1;
		public const int EntrustPageGoOn = 2;
		public const int EntrustPageComplete = 3;
		public const int EntrustPageTodayComplete = 4;
		public const int EntrustPageOffLine = 5;
		public const int EntrustPageCount = 5;

		public const int EntrustType_Level1 = 1;
		public const int EntrustType_Level2 = 2;
		public const int EntrustType_Level3 = 3;
		public const int EntrustType_Level4 = 4;
		public const int EntrustType_Level5 = 5;
	}
}
namespace Config
{
	public class EntrustSysMgr
	{
		/// <summary>
		/// Maps each entrust id to its EntrustCfg, filled by OpenEntrustCSVFile.
		/// </summary>
		private System.Collections.Hashtable allEntrustTable;
		/// <summary>
		/// Looked up by level in GetOffLineEntrustCfg, which unboxes each value as a float.
		/// </summary>
		private System.Collections.Hashtable offLineEntrustTable;
		
		/// <summary>
		/// Static fields, shared by all callers whatever instance they hold.
		/// </summary>
		public static PlayerEntrust   playerEntrust;
		public static PlayerEntrust   PlayerEntrustOffLine;
		public static int completedCount;
		public static int refreshCount;

		private EntrustSysMgr ()
		{
			allEntrustTable 		= new System.Collections.Hashtable();
			offLineEntrustTable 	= new System.Collections.Hashtable();
		}


		private static EntrustSysMgr s = null;

		public static EntrustSysMgr Instance ()
		{
			if (s == null) {
				s = new EntrustSysMgr ();
			}

			return s;
		}
		
		public EntrustCfg GetEntrustCfg(int id)
		{
			// The Hashtable indexer returns null for an id that is not loaded, and the as cast
			// gives null for any other value type, so callers get null rather than an exception.
			return allEntrustTable[id] as EntrustCfg;
		}

		public float GetOffLineEntrustCfg(int level)
		{
			// The stored value is unboxed to float, so a level with no entry, or a value boxed as
			// another type, throws instead of returning a default.
			return (float)offLineEntrustTable[level];
		}

		public bool OpenEntrustCSVFile ()
		{
			TextAsset curCsv = (TextAsset)K17Tools.Load ("data/entrust");

			if (curCsv == null) {
				return false;
			}
			bool bFistLine = true;
			string strRawText = curCsv.text;
			strRawText = strRawText.Replace ("\r\n", "\n");
			string[] lines = strRawText.Split ('\n');

			for (int i = 0; (i < lines.Length) && (lines[i] != string.Empty); i++) {
				string[] values = lines [i].Split (',');

				if (bFistLine) {
					bFistLine = false;
				} else {
					try {
						// index advances after every read, so columns are read in a fixed order:
						// id, type, level, max level, target type, target count, then three reward
						// columns.
						int index = 0;
						int id			 	= K17Tools.int_Parse (values[index++]);
						int type			= K17Tools.int_Parse (values[index++]);
						int level			= K17Tools.int_Parse (values[index++]);
						int maxLevel		= K17Tools.int_Parse (values[index++]);
						int targetType		= K17Tools.int_Parse (values[index++]);
						int targetCount		= K17Tools.int_Parse (values[index++]);

						// Each reward column holds an item id and a count joined by '_': "100_5"
						// gives id 100 and count 5, while a column with no '_' throws on index 1
						// and ends the load with false.
						string[] stageBonus1Lv1			= values[index++].Split ('_');
						int bonus1ID		= K17Tools.int_Parse (stageBonus1Lv1 [0]);
						int bonus1Count		= K17Tools.int_Parse (stageBonus1Lv1 [1]);

						string[] stageBonus2Lv1			= values[index++].Split ('_');
						int bonus2ID		= K17Tools.int_Parse (stageBonus2Lv1 [0]);
						int bonus2Count		= K17Tools.int_Parse (stageBonus2Lv1 [1]);

						string[] stageBonus3Lv1			= values[index++].Split ('_');
						int bonus3ID		= K17Tools.int_Parse (stageBonus3Lv1 [0]);
						int bonus3Count		= K17Tools.int_Parse (stageBonus3Lv1 [1]);

						int strIndex = i;

						EntrustCfg entrust = new EntrustCfg();
						entrust.Init(id, type, level, maxLevel, targetType, targetCount, bonus1ID, bonus1Count, bonus2ID, bonus2Count, bonus3ID, bonus3Count, strIndex);
						// Hashtable.Add throws on a duplicate id, and the catch turns that into a
						// false result; calling the method twice fails the same way on the first
						// row.
						allEntrustTable.Add(id, entrust);
					}catch(Exception ex) {
						Debug.Log ("entrust.csv error " + ex.StackTrace);
						return false;
					}
				}
			}
			return true;
		}
	}
}

namespace Config
{
	public class EntrustCfg
	{
		public int	id;				// id
		public int	type;			// 难度
		public int	minLevel;		// 最低等级
		public int 	maxLevel;		// 最高等级
		public int	targetType;		// 任务目标类型
		public int	targetCount;	// 任务目标量

		public int	bonus1ID;		// 酬劳1的id
		public int	bonus1Count;	// 资源数量
		
		public int	bonus2ID;		// 酬劳2的id
		public int	bonus2Count;	// 资源数量
		
		public int	bonus3ID;		// 酬劳3的id
		public int	bonus3Count;	// 资源数量

		
		private int strIndex;		// 字符串索引

		public EntrustCfg ()
		{

		
		}
		
		public void Init(int ID, int Type, int Level, int MaxLevel, int TargetType, int TargetCount, int Bonus1ID, int Bonus1Count,
						 int Bonus2ID, int Bonus2Count, int Bonus3ID, int Bonus3Count, int StrIndex)
		{
			id				= ID;
			type 			= Type;
			minLevel 		= Level;
			maxLevel		= MaxLevel;
			targetType		= TargetType;
			targetCount		= TargetCount;
			bonus1ID 		= Bonus1ID;
			bonus1Count 	= Bonus1Count;
			bonus2ID 		= Bonus2ID;
			bonus2Count 	= Bonus2Count;
			bonus3ID 		= Bonus3ID;
			bonus3Count 	= Bonus3Count;
			strIndex		= StrIndex;
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			// type picks both the quality color and the name text: type 1 reads text 2752 and type
			// 3 reads 2754. The text is wrapped in "[color]" and "[-]" markup.
			string color = StorageItem.GetQualityColor(type);
			return "[" + color + "]" + StringImport.GetText(2752 + type - 1) + "[-]";
		}
				
		public string GetValueDesc()
		{
			// The text chosen by targetType (2757 for type 1) is used as a format string, with
			// targetCount as its argument.
			string strDesc = string.Format(StringImport.GetText(2757 + targetType - 1), targetCount);
			return strDesc;
		}

		public string GetDesc()
		{
			// targetType 1 reads text 2813; each later type reads the next id.
			return StringImport.GetText(2813 + targetType - 1);
		}
	}	

	public class PlayerEntrust
	{
		public int entrustID;
		public int count;
		public int state;

		public PlayerEntrust ()
		{

		
		}
		
		public void Init(int EntrustID, int Count, int State)
		{
			entrustID	= EntrustID;
			count 		= Count;
			state 		= State;
		}

		public string GetStateIcon()
		{
			// Any state other than 0, 1 or 2 keeps this default.
			string strIcon = "EntrustNew";
        	//悬赏状态(0 未领取 1 未完成 2 已完成未领取)
			switch(state)
			{
			case 1:
				strIcon = "";
				break;
			case 2:
				strIcon = "";
				break;
			case 0:
				strIcon = "!";
				break;
			}
			
			return strIcon;
		}


		public string GetBonusStr()
		{
			// The experience shown depends on the level returned by GetMaxHeroLevel and on the
			// entrust type, so the same entrust can show a different amount as that level changes.
			int		 maxHeroLevel	= PlayerHeroManager.Instance().GetMaxHeroLevel();
			LevelCfg levelCfg		= LevelMgr.Instance().GetLevelCfg(maxHeroLevel);


			// GetEntrustCfg returns null for an id that is not loaded, and entrust.type below
			// would then throw.
			EntrustCfg				entrust = Config.EntrustSysMgr.Instance().GetEntrustCfg(entrustID);		//  配置表中的悬赏信息
	
			int exp = levelCfg.GetEntrustExp(entrust.type);
			StorageItem storageItem1 	= Config.StorageItemCfg.Instance().getStorageItem(entrust.bonus1ID);       
			StorageItem storageItem2	= Config.StorageItemCfg.Instance().getStorageItem(entrust.bonus2ID); 
			
			string BonusStr				= string.Empty;
			if (storageItem1 != null)
			{
				// Text 467 is a format string that receives "name x count" for the first reward
				// item.
				BonusStr			   += string.Format(StringImport.GetText(467), storageItem1.GetName() + "x" + entrust.bonus1Count);
			}
			if (storageItem2 != null)
			{
				// The second part pairs storageItem2's name with exp from the level table; each
				// part is added only when its item id resolves to an item, and bonus3 is not
				// shown.
				BonusStr			   += ", " + storageItem2.GetName() + "x" + exp;
			}
			
			return BonusStr;
		}
	}

	public class PlayerEntrustOffLine
	{
		public int state;

		public PlayerEntrustOffLine ()
		{
			
			
		}
		
		public void Init(int State)
		{
			state 		= State;
		}
		
		public string GetStateIcon()
		{
			// Uses the same state codes as PlayerEntrust but returns its own icon name for each
			// state.
			string strIcon = "EntrustNew";
			//悬赏状态(0 未领取 1 未完成 2 已完成未领取)
			switch(state)
			{
			case 1:
				strIcon = "EntrustIng";
				break;
			case 2:
				strIcon = "EntrustComplete";
				break;
			case 0:
				strIcon = "EntrustNew";
				break;
			}
			
			return strIcon;
		}
	}
}
namespace Config
{
    /// <summary>
    /// 关系管理器，（好友，屏蔽用户，邮件）
    /// </summary>
    public class FriendManager
    {
		public const int MaxFriendCount = 50;	// 最大好友数
        /// <summary>
        /// Backing field for msgCount; removeMsgData decrements it, while addMsgData and
        /// refreshMsgData leave it unchanged, so it can differ from msgData.Count.
        /// </summary>
        private int mMsgCount;          //消息个数
        private int mDlgCount;          //未读过私聊消息数

        //数据
        private static FriendManager s = null;
        System.Collections.ArrayList msgData;//邮件
        System.Collections.ArrayList friendData;//好友
        System.Collections.ArrayList blockData;//屏蔽用户
		/// <summary>
		/// Holds the user ids (boxed long values) of friends who have already received a gift;
		/// canSendGift casts each entry back to long.
		/// </summary>
		System.Collections.ArrayList giftData;//已经发送过礼物的好友

        private FriendManager()
        {
            msgData = new System.Collections.ArrayList();
            friendData = new System.Collections.ArrayList();
            blockData = new System.Collections.ArrayList();
            giftData = new System.Collections.ArrayList();
        }

        #region 全局静态数据
        /// <summary>
        /// Static set with each id as both key and value, kept apart from friendData; UnInitial
        /// does not clear it.
        /// </summary>
        private static System.Collections.Hashtable gFriendHash = new System.Collections.Hashtable();
        public static void gAddFriend(long id){
            if (gFriendHash.ContainsKey(id))
                return;
            gFriendHash.Add(id, id);
        }
        public static void gDelFriend(long id){
            gFriendHash.Remove(id);
        }
        public static bool gIsFriend(long id)
        {
            return gFriendHash.ContainsKey(id);
        }
        #endregion



        public int msgCount
        {
            get
            {
                return mMsgCount;
            }
            set
            {
                // Setting msgCount also refreshes the main menu counter when that UI exists; when
                // it is null, only the field changes.
                mMsgCount = value;
                UIMainMenuUpdate ui = Message.Client.getMainMenuUIInstance();
                if (ui != null)
                {
                    ui.RefreshMsgCount(mMsgCount);
                }
            }
        }

        public int dlgCount
        {
            get
            {
                return mDlgCount;
            }
            set
            {
                mDlgCount = value;
                //提示主菜单界面刷新
                UIMainMenuUpdate ui = Message.Client.getMainMenuUIInstance();
                if (ui != null)
                {
                    ui.RefreshFriendMsgCount();
                }
            }
        }


        #region 公共接口
        public static FriendManager Instance()
        {
            if (s == null)
            {
                s = new FriendManager();
            }
            return s;
        }
        public void UnInitial()
        {
            msgData.Clear();
            friendData.Clear();
            blockData.Clear();
            giftData.Clear();
            msgCount = 0;
            // msgCount goes through its setter so the menu shows 0, while mDlgCount is set on the
            // field directly and sends no UI refresh.
            mDlgCount = 0;
        }
        /// <summary>
        /// 刷新信件信息
        /// </summary>
        /// <param name="data"></param>
        public void refreshMsgData(Message.MsgData[] data)
        {
            // Clears first so the list ends up matching data; entries that ArrayList.Contains
            // already finds are skipped. A null data array throws at data.Length after the clear.
            msgData.Clear();
            for (int i = 0; i < data.Length; ++i)
            {
                if (msgData.Contains(data[i]))
                    continue;
                msgData.Add(data[i]);
            }
        }
        /// <summary>
        /// 刷新好友信息（先清空原来的好友信息）
        /// </summary>
        /// <param name="data"></param>
        public void refreshFriendData(Message.FrieldData[] data)
        {
            friendData.Clear();
            for (int i = 0; i < data.Length; ++i)
            {
                if (friendData.Contains(data[i]))
                    continue;
                friendData.Add(data[i]);
            }
            // The list is sorted after every refresh, while addFriendData appends at the end
            // without sorting.
            sortFriendList(ref friendData);
        }
        /// <summary>
        /// 刷新屏蔽用户信息（先清空原来信息）
        /// </summary>
        /// <param name="data"></param>
        public void refreshBlockData(Message.BlockData[] data)
        {
            blockData.Clear();
            for (int i = 0; i < data.Length; ++i)
            {
                if (blockData.Contains(data[i]))
                    continue;
                blockData.Add(data[i]);
            }
            sortBlockList(ref blockData);
        }
        /// <summary>
        /// 获取邮件列表
        /// </summary>
        /// <param name="msgDataList"></param>
        public void getMsgData(ref System.Collections.ArrayList msgDataList)
        {
            // Hands out the internal list itself, so a caller that edits it changes the manager's
            // mail.
            msgDataList = msgData;
        }
		/// <summary>
		/// 刷新发送礼物列表
		/// </summary>
		/// <param name="userId">User ids.</param>
		public void refreshGiftListData(long[] userId)
		{
			giftData.Clear();
			for(int i = 0; i < userId.Length; ++i)
			{
				if(giftData.Contains(userId[i]))
					continue;
				giftData.Add(userId[i]);
			}
		}
		
		// 每赠送一个好友，立即刷新发送礼物列表
		public void AddGiftData(long userID)
		{
			// Contains compares boxed longs by value, so each id is stored once.
			if(!giftData.Contains(userID))
				giftData.Add(userID);
		}
		
		// 获取战斗信息
		public void getBattleMsgData (ref System.Collections.ArrayList battleMsgDataList)
		{
			// Appends type 1 mail to the caller's list without clearing it first, so calling twice
			// with the same list adds the mail again.
			System.Collections.IEnumerator itor = msgData.GetEnumerator();
			while(itor.MoveNext())
			{
				Message.MsgData tempData = itor.Current as Message.MsgData;
				if(tempData.type == 1)
				{
					battleMsgDataList.Add(tempData);
				}
			}
		}
		
		// 获取好友信息
		public void getFriendMsgData (ref System.Collections.ArrayList friendMsgDataList)
		{
			// Types 2, 3 and 4 count as friend mail; the list is not cleared first.
			System.Collections.IEnumerator itor = msgData.GetEnumerator();
			while(itor.MoveNext())
			{
				Message.MsgData tempData = itor.Current as Message.MsgData;
				if(tempData.type == 2 || tempData.type == 3 || tempData.type == 4)
				{
					friendMsgDataList.Add(tempData);
				}
			}
		}
		
		// 获取系统信息
		public void getSystemMsgData (ref System.Collections.ArrayList systemMsgDataList)
		{
			// Types 5 to 11 count as system mail; the list is not cleared first.
			System.Collections.IEnumerator itor = msgData.GetEnumerator();
			while(itor.MoveNext())
			{
				Message.MsgData tempData = itor.Current as Message.MsgData;
				if(tempData.type == 8 || tempData.type == 7 || tempData.type == 5 || tempData.type == 6
				   || tempData.type == 9 || tempData.type == 10 || tempData.type == 11)
				{
					systemMsgDataList.Add(tempData);
				}
			}
		}
		
		// 获取可赠送礼物好友列表（每个好友只增加一次）
		public void GetGiftFriendLst (ref System.Collections.ArrayList lst)
		{
			System.Collections.IEnumerator itor = friendData.GetEnumerator();
			while( itor.MoveNext() )
			{
				Message.FrieldData friend = itor.Current as Message.FrieldData;
				// canSendGift scans giftData once for each friend, so the cost grows with the
				// number of friends times the number of gifts.
				if(canSendGift(friend.id))
				{
					lst.Add(friend);
				}
			}
		}
		
		public bool canSendGift(long friendID)
		{
			// The scan continues after a match, but the result is false as soon as any gift entry
			// equals friendID.
			bool canSend = true;
			System.Collections.IEnumerator itor = giftData.GetEnumerator();
			while( itor.MoveNext() )
			{
				long gifID = (long)itor.Current;
				if(gifID == friendID)
				{
					canSend = false;
				}
			}
			
			return canSend;
		}
		
		public int GetSendGiftCount()
		{
			// Counts by subtraction: 10 friends and 3 gift ids give 7.
			return friendData.Count-giftData.Count;
		}
		
        /// <summary>
        /// 返回好友列表数据
        /// </summary>
        /// <returns></returns>
        public System.Collections.ArrayList getFriendData()
        {
            return friendData;
        }
		
		public int GetFriendCount ()
		{
			return friendData.Count;
		}

		public System.Collections.ArrayList GetDisplayFriendList ()
		{
			return friendData;
		}

        private void sortBlockList(ref System.Collections.ArrayList lst)
        {
            // Bubble sort by name in ascending order using string.CompareTo, so the order follows
            // culture-sensitive string comparison; after pass i, the last i+1 entries are in their
            // final place.
            for( int i = 0; i < lst.Count; ++i )
            {
                for( int j = 0; j < lst.Count - 1 - i; ++j )
                {
                    Message.BlockData btemp1, t1, t2;
                    t1 = lst[j] as Message.BlockData;
                    t2 = lst[j + 1] as Message.BlockData;
					
					if( t1.name.CompareTo(t2.name) > 0 )
                    {
						btemp1 = lst[j] as Message.BlockData;
						lst[j] = lst[j + 1];
						lst[j + 1] = btemp1;
                    }
				}
			}			
		}
		
        private void sortFriendList(ref System.Collections.ArrayList lst)
        {
            for( int i = 0; i < lst.Count; ++i )
            {
                for( int j = 0; j < lst.Count - 1 - i; ++j )
                {
                    Message.FrieldData temp1;
                    Message.FrieldData t1 = lst[j] as Message.FrieldData;
                    Message.FrieldData t2 = lst[j + 1] as Message.FrieldData;
                    // Swaps whenever t1 does not outrank t2, ties included, so friends of equal
                    // rank still trade places within a pass; an online level 10 friend ahead of an
                    // offline level 30 friend outranks it and stays first.
                    if( !friend1IsPriorityThanfriend2(t1, t2) )
                    {
                        temp1 = lst[j] as Message.FrieldData;
                        lst[j] = lst[j + 1];
                        lst[j + 1] = temp1;
                    }
                }
            }
        }
        //是否在线优于不在线，在线的level优于不在线的.
        private bool friend1IsPriorityThanfriend2(Message.FrieldData data1,Message.FrieldData data2)
        {
            // Two online friends are ranked by bestLevel alone, and an online friend ranks above
            // an offline one.
            if (data1.online == 1 && data2.online == 1)
            {
                if (data1.bestLevel > data2.bestLevel)
                {
                    return true;
                }
                return false;
            }
            if (data1.online == 1 && data2.online == 0)
            {
                return true;
            }
            if (data1.online == 0 && data2.online == 1)
            {
                return false;
            }
            // Reached for two offline friends, or for online values other than 0 and 1, and
            // compares bestLevel alone.
            if (data1.bestLevel > data2.bestLevel)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 返回屏蔽列表数据
        /// </summary>
        /// <returns></returns>
        public System.Collections.ArrayList getBlockData()
        {
            return blockData;
        }
        /// <summary>
        /// 增加邮件
        /// </summary>
        /// <param name="data"></param>
        public void addMsgData(Message.MsgData data)
        {
            // null is ignored; unlike the refresh methods, this one does not check for duplicates.
            if (data == null)
                return;
            msgData.Add(data);
        }
        /// <summary>
        /// 添加好友
        /// </summary>
        /// <param name="data"></param>
        public void addFriendData(Message.FrieldData data)
        {
            if (data == null)
                return;
            friendData.Add(data);
        }
        /// <summary>
        /// 添加黑名单
        /// </summary>
        /// <param name="data"></param>
        public void addBlockData(Message.BlockData data)
        {
            if (data == null)
                return;
            blockData.Add(data);
        }
        //根据查询结果取得结果数据
        //参数为邮件id
        public Message.MsgData getMsgData(long msgID)
        {
            // Linear scan that returns the first mail with that id, or null.
            foreach (Message.MsgData data in msgData)
            {
                if (data.id == msgID)
                {
                    return data;
                }
            }
            return null;
        }
        //根据邮件id，删除某条邮件
        public void removeMsgData(long msgID)
        {
            foreach (Message.MsgData data in msgData)
            {
                if (data.id == msgID)
                {
                    // The break right after Remove is required, because editing the ArrayList
                    // during foreach invalidates the enumerator and the next MoveNext would throw
                    // InvalidOperationException; the msgCount decrement goes through the setter
                    // and refreshes the menu.
                    msgData.Remove(data);

                    //邮件个数-1
                    msgCount--;

                    break;
                }
            }
        }

        /// <summary>
        /// 根据好友id删除某个好友
        /// </summary>
        /// <param name="userID"></param>
        public void removeFriendData(long userID)
        {
            foreach (Message.FrieldData data in friendData)
            {
                if (data.id == userID)
                {
                    // Only the first friend with that id is removed, and the loop must stop here
                    // for the same enumerator reason; gFriendHash is not updated.
                    friendData.Remove(data);
                    break;
                }
            }
        }
        /// <summary>
        /// 根据黑名单id删除某个黑名单
        /// </summary>
        /// <param name="userID"></param>
        public void removerBlockData(long userID)
        {
            foreach (Message.BlockData data in blockData)
            {
                if (data.id == userID)
                {
                    // Only the first blocked entry with that id is removed before the loop stops.
                    blockData.Remove(data);
                    break;
                }
            }
        }

        /// <summary>
        /// 通过用户id获取其Message.FrieldData
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public Message.FrieldData GetFrieldDataByID(int userID)
        {
            // userID is an int here, compared against each friend's id.
            foreach (Message.FrieldData data in friendData)
            {
                if (data.id == userID)
                {
                    return data;
                }
            }
            return null;
        }
        public bool IsFriend(long userID)
        {
            foreach (Message.FrieldData data in friendData)
            {
                if (data.id == userID)
                {
                    return true;
                }
            }
            return false;
        }
        public bool IsBlock(long userID)
        {
            foreach (Message.BlockData data in blockData)
            {
                if (data.id == userID)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 获取邮件个数
        /// </summary>
        /// <returns></returns>
        public int GetMsgCount()
        {
            return msgData.Count;
        }

        /// <summary>
        /// whichMsg 1 counts types 2 to 4, 2 counts types 5 to 10, and 3 counts type 1; any other
        /// whichMsg returns 0, and types outside these ranges are counted nowhere.
        /// </summary>
        public int GetDiffMsgCount(int whichMsg)
        {
            int chatCount = 0;
            int systemCount = 0;
            int battleCount = 0;

            foreach(Message.MsgData data in msgData)
            {
                if (data.type == 2 || data.type == 3 || data.type == 4)
                {
                    ++chatCount;
                }
                else if (data.type == 5 || data.type == 6 || data.type == 7 || data.type == 8 || data.type == 9 || data.type == 10)
                {
                    ++systemCount;
                }
                else if (data.type == 1)
                {
                    ++battleCount;
                }
            }

            if(whichMsg == 1)
            {
                return chatCount;
            }
            else if(whichMsg == 2)
            {
                return systemCount;
            }
            else if(whichMsg == 3)
            {
                return battleCount;
            }

            return 0;
        }

        #endregion
    }
}
