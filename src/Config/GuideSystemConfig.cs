/*
 * Keeps the guide table as a list on a lazily created singleton and serves rows by one-based
 * position. OpenGuideCSVFile fills the list from the data/Guide text asset, and GetGuideCfg
 * indexes it. GetPopGuideCfg uses the player's FinishGuide value to pick the next row and returns
 * it only when its thresholds are met. InitGuideCfgState zeroes each row's state along with static
 * counters on ChargeGiftUpdate and Client flags. The constructor only creates an empty list, so
 * lookups return null until the file is loaded; UnInit empties the list again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Message;
using System.Collections;


namespace Config
{
	public class GuideSysMgr
	{
		static GuideSysMgr s = null;
		private ArrayList allGuideTable;
		
		//singleton
		private GuideSysMgr()
		{
			Init();
		}
		
		public static GuideSysMgr Instance()
		{
			if(s==null)
			{
				s = new GuideSysMgr();
			}
			return s;
		}
		
		public void Init()
		{
			allGuideTable = new ArrayList();
		}
		
		public void UnInit()
		{
			allGuideTable.Clear();	
		}
		
		public GuideCfg GetGuideCfg(int id)
		{
			if(id <= 0)
			{
				return null;		
			}
			
			if(id > allGuideTable.Count)
			{
				return null;	
			}
			// Lookup is by load order, not by the id column: id n returns the nth data row, so the
			// file's ids must run 1, 2, 3 in order.
			return allGuideTable[id - 1] as GuideCfg;	
		}
		
		public GuideCfg GetPopGuideCfg()
		{
			PlayerInfo mainPlayerInfo = Client.getPlayerInfo();
			int maxLevel = PlayerHeroManager.Instance().GetMaxHeroLevel();
			int maxMapProgress = PlayerHeroManager.Instance().GetMaxMapProgress();
			
			int getNextState = mainPlayerInfo.FinishGuide + 1;
			GuideCfg nextGuideCfg = GetGuideCfg(getNextState);
			if(nextGuideCfg != null)
			{
				// A heroLvl of 0 never pops, and a mapPorgress of 0 skips the progress test.
				// Otherwise progress must be below the maximum: with FinishGuide 4, row 5 at
				// progress 6 against a maximum of 6 returns null.
				if(nextGuideCfg.heroLvl != 0 && nextGuideCfg.heroLvl <= maxLevel)
				{
					if(nextGuideCfg.mapPorgress != 0 && nextGuideCfg.mapPorgress >= maxMapProgress)
					{
						return null;
					}
					else
					return nextGuideCfg;
				}
				
			}
			return null;
		}
		
		public void InitGuideCfgState()
		{
			IEnumerator it = allGuideTable.GetEnumerator();
			while( it.MoveNext())
			{
				GuideCfg guideInfo = it.Current as GuideCfg;
				guideInfo.state = 0;
			}
			
			ChargeGiftUpdate.userOnlineTime = 0;
			ChargeGiftUpdate.userGotOnlineBonusCount = 0;
			ChargeGiftUpdate.startOnlintTime = 0;
				
         	ChargeGiftUpdate.rankBonusRemainTime = 0;
    
			ChargeGiftUpdate.timeLimitBonusRemainTime = null;
			
			ChargeGiftUpdate.timeLimitbonusState = null;

			ChargeGiftUpdate.receiveServerTimePoint = 0;

			Client.SetDailyBonus(false);
			
			Client.isHaveAccuBonus = false;
			
		}
		
		public bool OpenGuideCSVFile()
		{
			string strPath = "data/Guide";
			
			TextAsset tr = K17Tools.Load(strPath) as TextAsset; 
			
			bool bFirstLine = true;
			string tex = tr.text;
			tex = tex.Replace("\r\n","\n");			
			string[] strLines= tex.Split('\n');
			// The first empty line ends reading, and the first line is a header that is skipped.
			for(int a = 0; a < strLines.Length && strLines[a] != string.Empty; a++ )
			{
				string[] str;
				
				str = strLines[a].Split(',');
				
				if( bFirstLine )
				{
					bFirstLine = false;
				}	
				else
				{
					try{
						
						int index = 0;
						// Seven comma-separated columns are expected; a shorter row throws, and
						// the catch returns false with earlier rows left in the list.
						int id = K17Tools.int_Parse(str[index++]);
						int IniState = K17Tools.int_Parse(str[index++]);
						string MoviePre = str[index++];
						string UIPre = str[index++];
						int MapProgress = K17Tools.int_Parse(str[index++]);
						int HeroLvl = K17Tools.int_Parse(str[index++]);
						string Icon = str[index++];
					
						GuideCfg  new_entry = new GuideCfg();
						new_entry.Init( id, IniState, MoviePre, UIPre, MapProgress, HeroLvl, Icon);						
						allGuideTable.Add( new_entry );
						
					}
					catch ( Exception e )
					{
						Debug.Log("Guide.csv error " + e.StackTrace);
						return false;
					}	
				}
			}
			
			return true;
			
		}
	}
}
