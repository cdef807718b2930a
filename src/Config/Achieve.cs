/*
 * Holds achievement definitions loaded from a CSV text asset, along with the player's achievement
 * progress. AchieveCfg and PlayerAchieveMgr are singletons created on first use.
 * OpenAchieveCfgCSVFile fills AchieveCfg's list with Achieve rows, and InitAll rebuilds the
 * progress table keyed by achievement id. Achieve maps a step number to reward items and text ids,
 * and PlayerAchieve derives a display step from its step and getStep.
 */
using System;
using System.Collections;
using UnityEngine;
using Config;
using Message;
namespace Config
{
	public class AchieveCfg
	{
		private static AchieveCfg s;		
		private ArrayList allAchieveTable;
		private AchieveCfg()
		{
			allAchieveTable = new ArrayList ();
		}

		public static AchieveCfg Instance()
		{
			if (s == null) 
			{
				s = new AchieveCfg();
			}
			
			return s;
		}

		/// <summary>
		/// Linear scan; returns null when no id matches.
		/// </summary>
		public Achieve GetAchieve(int id)
		{
			IEnumerator  iter = allAchieveTable.GetEnumerator();
			while (iter.MoveNext())
			{
				Achieve ac = iter.Current as Achieve;
				if(ac.id == id)
				{
					return ac;
				}
			}
			return null;
		}

		public ArrayList GetAchieveTable()
		{		
			return allAchieveTable;
		}

		/**
		 * @brief 载入成就配置
		 */
		public bool OpenAchieveCfgCSVFile()
		{
			//id,key,-,type,step1,step2,step3,item1,itemcount1,item2,itemcount2,item3,itemcount3,strIndex
			int idFieldIndex = 0;
			// Column indices follow the header comment: id at 0, key at 1, text at 2 (not read),
			// type at 3, steps at 4 to 6, item and count pairs at 7/8, 9/10 and 11/12, and
			// strIndex at 8 + 5 = 13.
			int keyFieldIndex = idFieldIndex + 1;
			int textFieldIndex = keyFieldIndex + 1;
			int typeFieldIndex = textFieldIndex + 1;
			int step1FieldIndex = typeFieldIndex + 1;
			int item1FieldIndex = step1FieldIndex + 3;
			int itemCount1FieldIndex = item1FieldIndex + 1;
			int strIndexFieldIndex = itemCount1FieldIndex + 5;
			
			
			TextAsset text = K17Tools.Load("data/achievement") as TextAsset;
			
			bool isFirstLine = true;
			
			string textstr = text.text; 
			// Converting CRLF to LF lets one split on '\n' handle both line endings.
			textstr = textstr.Replace("\r\n", "\n");
			
			string[] lines = textstr.Split('\n');		
			foreach(string line in lines)
			{
				// The first empty line ends parsing, so no row after a blank line is read.
				if(line == string.Empty)
				{
					break;
				}
				string[] row = line.Split(',');
				// The header row is split but then skipped.
				if(isFirstLine)
				{
					isFirstLine = false;
					continue;
				}					
				
				try
				{					
					int id = K17Tools.int_Parse(row[idFieldIndex]);
					string key = row[keyFieldIndex];
					string type = row[typeFieldIndex];
			
					int[] step = new int[3];
					int[] item = new int[3];
					int[] itemCount = new int[3];
					for (int i=0; i<3; i++)
					{	
						step[i] = K17Tools.int_Parse(row[step1FieldIndex+i]);
						// Item and count columns alternate, hence the stride of 2: for step i, the
						// item is read from column 7 + 2i and the count from 8 + 2i.
						item[i] =  K17Tools.int_Parse(row[item1FieldIndex+i*2]);
						itemCount[i] = K17Tools.int_Parse(row[itemCount1FieldIndex+i*2]);
					}
					int strIndex = K17Tools.int_Parse(row[strIndexFieldIndex]);
			
					Achieve ac = new Achieve();
					ac.Init(id, key, type, step, item, itemCount, strIndex);	
					allAchieveTable.Add(ac);
				}
				catch(Exception e)
				{
					// Any bad row stops the load and returns false; rows added before it stay in
					// the table.
					Debug.Log("achievement.csv error " + e.StackTrace);
					return false;
				}
				
				
			}
			return true;
		}
	}

	public class Achieve
	{
		public int id;
		public string key;
		public string type;

		public int[] step;
		public int[] item;
		public int[] itemCount;
		public int strIndex;

		public Achieve()
		{
			step = new int[3];
			item = new int[3];
			itemCount = new int[3];
		}

		public void Init(int ID, string Key, string Type, int[] Steps, int[] Items, int[] ItemCounts, int StrIndex)
		{
			id = ID;
			key = Key;
			type = Type;

			// Values are copied into the three-element arrays made by the constructor, so each
			// source array needs at least three elements.
			Steps.CopyTo(step, 0);
			Items.CopyTo(item, 0);
			ItemCounts.CopyTo(itemCount, 0);
			strIndex = StrIndex;
		}

		public string GetName()
		{
			// strIndex starts at 1: strIndex 1 reads text 2583.
			return StringImport.GetText(2583+strIndex-1);
		}

		public string GetDesc(int step)
		{
			// Steps 3 and above use the text of step - 1. Each achievement has three consecutive
			// texts, so strIndex 2 with step 3 reads 2597 + 2 + 3 = 2602.
			if(step >= 3)
				step --;

			return StringImport.GetText(2597+step+(strIndex-1)*3);
		}

		public int GetItemID(int step)
		{
			// Clamps step to the range 1 to 3 before the lookup, which starts at 1. Step 5 reads
			// item[2] and step 0 reads item[0]; GetItemCount and GetStep clamp the same way.
			if(step >= item.Length)
				step = item.Length;
			else if(step <= 0)
				step = 1;

			return item[step-1];
		}

		public int GetItemCount(int step)
		{
			if(step >= item.Length)
				step = item.Length;
			else if(step <= 0)
				step = 1;

			return  itemCount[step-1];
		}

		public int GetStep(int step)
		{
			if(step >= item.Length)
				step = item.Length;
			else if(step <= 0)
				step = 1;
			
			return  this.step[step-1];
		}

		public bool IsDisplayStep()
		{
			if(key == "KillBoss") 
				return false;
			else
				return true;
		}
	}

	public class PlayerAchieve
	{
		public int id;
		public int value;
		public int step;
		public int getStep;

		public void Init(int ID, int Value, int Step, int GetStep)
		{
			id = ID;
			value = Value;
			step = Step;
			getStep = GetStep;
		}

		public int GetDisplayStep()
		{
			// Traces: step 2 with getStep 1 returns 1; step 2 with getStep 2 returns 3; step 1
			// with getStep 2 returns 1.
			if(step > getStep)
			{
				return getStep;
			}
			else if(step == getStep)
			{
				return step + 1;
			}

			return step;
		}

	}
	
	public class PlayerAchieveMgr
	{
		private static PlayerAchieveMgr s;		
		private Hashtable allPlayerAchieveTable;
		private PlayerAchieveMgr()
		{
			allPlayerAchieveTable = new Hashtable ();
		}
		
		public static PlayerAchieveMgr Instance()
		{
			if (s == null) 
			{
				s = new PlayerAchieveMgr();
			}
			
			return s;
		}

		public void InitAll(int[] ids, int[] values, int[] steps, int[] getSteps)
		{
			// The arrays are parallel and read up to ids.Length; Hashtable.Add throws if an id
			// repeats.
			allPlayerAchieveTable.Clear();
			for(int i = 0; i < ids.Length; i ++)
			{
				PlayerAchieve achieve = new PlayerAchieve();
				achieve.Init(ids[i] , values[i], steps[i], getSteps[i]);
				allPlayerAchieveTable.Add(ids[i] , achieve);
			}
		}

		public PlayerAchieve GetPlayerAchieve(int id)
		{
			// A Hashtable returns null for a missing key, so an unknown id gives null.
			return allPlayerAchieveTable[id] as PlayerAchieve;
		}

		public int GetCoundAwardCount()
		{
			int count = 0;
			IDictionaryEnumerator  iter = allPlayerAchieveTable.GetEnumerator();
			while (iter.MoveNext())
			{
				PlayerAchieve pa = iter.Value as PlayerAchieve;

				// Counts only the entries whose step is greater than getStep.
				if(pa.step > pa.getStep)
				{
					count ++;
				}
			}
			return count;
		}
	}
}
