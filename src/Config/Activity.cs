/*
 * Keeps the active events received from the server as parallel arrays and builds their target
 * descriptions. ActivityMgr is a singleton created on first use that stores Activity objects in a
 * Hashtable keyed by index. AddMultiActivity builds the objects, the score methods update
 * curScore, and GetDisplayActivity copies them out. Each Activity has three numbered targets,
 * required scores and rewards, selected by an index that starts at 1. GetTargetDesc formats a text
 * template chosen by the activity's type from ActDataCfg.
 */
using System;
using System.Collections;
using Config;
using Message;
namespace Config
{
	public class ActDataCfg
	{
		/// <summary>
		/// The valid indexes for the bonus and target getters, which start at 1.
		/// </summary>
		public const int ActBonus_Index1 = 1;
		public const int ActBonus_Index2 = 2;
		public const int ActBonus_Index3 = 3;

		/// <summary>
		/// Values of Activity.type; GetTargetDesc chooses its text template from these.
		/// </summary>
		public const int ActivityType_ClearMap = 1; // 扫荡地图
		public const int ActivityType_KillMonster = 2; // 击杀怪物
		public const int ActivityType_GetItem = 3; // 获得物品
		public const int ActivityType_OpenChest = 4; // 打开宝箱
		public const int ActivityType_GetHonor = 5; // 获得荣誉(RMB)
		public const int ActivityType_GetBkp = 6; // 获得终结之戒
		public const int ActivityType_SingleCharge = 7; // 单笔充值
		public const int ActivityType_AccumuCharge = 8; // 累积充值
		public const int ActivityType_UserLvl = 9; // 玩家等级升级
		public const int ActivityType_HeroLvl= 10; // 英雄等级升级
		public const int ActivityType_EvoPet = 11; // 宠物进化
		public const int ActivityType_GetPet = 12; // 获得宠物

	}

	public class ActivityMgr
	{
		private static ActivityMgr s;		
		private Hashtable allActivity;
		private ActivityMgr()
		{
			allActivity = new Hashtable ();
		}
		
		public static ActivityMgr Instance()
		{
			if (s == null) 
			{
				s = new ActivityMgr();
			}
			
			return s;
		}

		public void AddActivity(int index, Activity activity)
		{
			// Hashtable.Add throws if the index is already present, so an activity has to be
			// deleted before it can be added again.
			allActivity.Add(index, activity);
		}

		public void DeleteActivity(int index)
		{
			allActivity.Remove(index);
		}

		/// <summary>
		/// Appends every stored activity to the caller's list without clearing it first. Hashtable
		/// order does not follow insertion order.
		/// </summary>
		public void GetDisplayActivity(ref ArrayList lst)
		{
			IDictionaryEnumerator iter = allActivity.GetEnumerator();
			while( iter.MoveNext())
			{
				lst.Add(iter.Value);
			}
		}

		/// <summary>
		/// All eighteen arrays are parallel and must be at least as long as indexs.
		/// </summary>
		public void AddMultiActivity(int[] indexs, string[] names, string[] details, long[] startTime, long[] endTime, byte[] type,
		                             int[] target1, int[] target2, int[] target3, int[] score1, int[] score2, int[] score3, 
		                             int[] itemID1, int[] count1, int[] itemID2, int[] count2, int[] itemID3, int[] count3)
		{
			for(int i = 0; i < indexs.Length; i ++)
			{
				Activity activity = new Activity();
				activity.Init(indexs[i] , names[i], details[i], startTime[i], endTime[i], type[i], 
				              target1[i],target2[i], target3[i], score1[i], score2[i], score3[i],
				              itemID1[i],count1[i],itemID2[i],count2[i],itemID3[i],count3[i]);
				AddActivity(indexs[i], activity);
			}
		}

		public Activity GetActivity(int index)
		{
			return allActivity[index] as Activity;
		}

		/// <summary>
		/// Scores for indexes that have no stored activity are ignored.
		/// </summary>
		public void InitActsScores(int[] indexs, int[] scores)
		{
			for(int i = 0; i < indexs.Length; i ++)
			{
				Activity act = GetActivity(indexs[i]);
				if(act != null)
				{
					act.curScore = scores[i];
				}
			}
		}

		public void ChangeActScore(int index, int score)
		{
			Activity act = GetActivity(index);
			if(act != null)
			{
				act.curScore = score;
			}
		}

		/// <summary>
		/// Adds to the current score, whereas ChangeActScore replaces it.
		/// </summary>
		public void AddActScore(int index, int addScore)
		{
			Activity act = GetActivity(index);
			if(act != null)
			{
				act.curScore += addScore;
			}
		}
	}

	public class Activity
	{
		public int index;
		public string name;
		public string detail;
		public long startTime;
		public long  endTime;
		public byte type;

		public int  target1;
		public int target2;
		public int target3;

		public int  score1;
		public int  score2;
		public int  score3;

		public int  itemID1;
		public int  itemCount1;
		public int  itemID2;
		public int  itemCount2;
		public int  itemID3;
		public int  itemCount3;
		//自定义的数据
		public int  curScore;

		public void Init(int Index , string Name, string Detail, long StartTime, long EndTime, byte Type,
		                 int Target1, int Target2, int Target3, int Score1, int Score2, int Score3,
		                 int ItemID1, int ItemCount1, int ItemID2, int ItemCount2, int ItemID3, int ItemCount3)
		{
			index = Index;
			name = Name;
			detail = Detail;
			startTime = StartTime;
			endTime = EndTime;
			type = Type;
			target1 = Target1;
			target2 = Target2;
			target3 = Target3;
			score1 = Score1;
			score2 = Score2;
			score3 = Score3;
			itemID1 = ItemID1;
			itemCount1 = ItemCount1;
			itemID2 = ItemID2;
			itemCount2 = ItemCount2;
			itemID3 = ItemID3;
			itemCount3 = ItemCount3;
			
			curScore = 0;
		}


		/// <summary>
		/// Index 1 to 3 selects itemID1 to itemID3; any other index gives 0. GetBonusItemCount
		/// works the same way for counts.
		/// </summary>
		public int GetBonusItemID(int index)
		{
			int itemID = 0;
			switch(index)
			{
			case 1:
				itemID = itemID1;
				break;
			case 2:
				itemID = itemID2;
				break;
			case 3:
				itemID = itemID3;
				break;
			}
			return itemID;
		}

		public int GetBonusItemCount(int index)
		{
			int count = 0;
			switch(index)
			{
			case 1:
				count = itemCount1;
				break;
			case 2:
				count = itemCount2;
				break;
			case 3:
				count = itemCount3;
				break;
			}
			return count;
		}

		/// <summary>
		/// Makes the same 1-to-3 selection for target ids and, below, for scores, returning 0
		/// otherwise. A 0 id makes GetTargetDesc return an empty string.
		/// </summary>
		int GetTargetID(int index)
		{
			int id = 0;
			switch(index)
			{
			case 1:
				id = target1;
				break;
			case 2:
				id = target2;
				break;
			case 3:
				id = target3;
				break;
			}
			return id;
		}

		int GetTargetScore(int index)
		{
			int score = 0;
			switch(index)
			{
			case 1:
				score = score1;
				break;
			case 2:
				score = score2;
				break;
			case 3:
				score = score3;
				break;
			}
			
			return score;
		}
		/// <summary>
		/// Returns an empty string when the id is 0, when the looked-up item, hero or pet is
		/// missing, or when the type is not listed. For example, type 3 with target2 = 5001 and
		/// score2 = 10 looks up storage item 5001 and puts its name and 10 into text 2951.
		/// </summary>
		public string GetTargetDesc(int index)
		{
			string desc = string.Empty;
			int id = GetTargetID(index);
			int score = GetTargetScore(index);
			switch(type)
			{
			// The map, monster, honor, ring, charge and user-level types put the raw id and score
			// straight into their template.
			case ActDataCfg.ActivityType_ClearMap:
				if(id != 0)
				{
					desc  = System.String.Format(StringImport.GetText(2949) , id, score);
				}
				break;
			case ActDataCfg.ActivityType_KillMonster:
				if(id != 0)
				{
					desc  = System.String.Format(StringImport.GetText(2950) , id, score);
				}
				break;
			case ActDataCfg.ActivityType_GetItem:
				if(id != 0)
				{
					StorageItem taitem =StorageItemCfg.Instance().getStorageItem(id);
					if(taitem != null)
					{
						desc  = System.String.Format(StringImport.GetText(2951) , taitem.GetName(), score);
					}
				}
				break;
			case ActDataCfg.ActivityType_OpenChest:
				if(id != 0)
				{
					StorageItem taitem =StorageItemCfg.Instance().getStorageItem(id);
					if(taitem != null)
					{
						desc  = System.String.Format(StringImport.GetText(2952) , taitem.GetName(), score);
					}
				}
				break;
			case ActDataCfg.ActivityType_GetHonor:
				if(id != 0)
				{
					desc  = System.String.Format(StringImport.GetText(2953) , id, score);
				}
				break;
			case ActDataCfg.ActivityType_GetBkp:
				if(id != 0)
				{
					desc  = System.String.Format(StringImport.GetText(2954) , id, score);
				}
				break;
			case ActDataCfg.ActivityType_SingleCharge:
				if(id != 0)
				{
					desc  = System.String.Format(StringImport.GetText(2955) , id, score);
				}
				break;
			case ActDataCfg.ActivityType_AccumuCharge:
				if(id != 0)
				{
					desc  = System.String.Format(StringImport.GetText(2956) , id, score);
				}
				break;
			case ActDataCfg.ActivityType_UserLvl:
				if(id != 0)
				{
					desc  = System.String.Format(StringImport.GetText(2957) , id, score);
				}
				break;
			case ActDataCfg.ActivityType_HeroLvl:
				// Hero level uses one fixed target: target1 is the hero id and target2 the level.
				// A description is built only for index 1 or lower, and the score still comes from
				// that index.
				if(index <= 1)
				{
					int heroID = target1;
					int level = target2;
					if(heroID != 0)
					{
						Hero hero =HeroCfg.Instance().getHero(heroID);
						if(hero != null)
						{
							desc  = System.String.Format(StringImport.GetText(2958) , hero.GetName(), level, score);
						}
					}
				}
				break;
			case ActDataCfg.ActivityType_EvoPet:
				if(id != 0)
				{
					// Both pet types format the pet config's name and the score.
					PetCfg petData = PetSysMgr.Instance().GetPetCfg(id);
					if(petData != null)
					{
						desc  = System.String.Format(StringImport.GetText(2959), petData.GetName(), score);
					}
				}
				break;
			case ActDataCfg.ActivityType_GetPet:
				{
					if(id != 0)
					{
						PetCfg petData = PetSysMgr.Instance().GetPetCfg(id);
						if(petData != null)
						{
							desc  = System.String.Format(StringImport.GetText(2960) , petData.GetName(), score);
						}
					}
				}
				break;
			}
			return desc;
		}
	}
}
