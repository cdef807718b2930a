/*
 * Loads skill definitions from a CSV text asset into a table keyed by skill index. Each SkillCfg
 * then looks up its display text in the skill string table by its row position in the file.
 */
using UnityEngine;
using System.Collections;
using Config;

namespace Config
{
	public class SkillCfgMgr
	{
		private static SkillCfgMgr s;	
		private Hashtable skillCfgTable;
		
		private SkillCfgMgr()
		{
			skillCfgTable = new Hashtable();
		}
		public static SkillCfgMgr Instance()
		{
			if(s == null)
			{
				s = new SkillCfgMgr();
			}

			return s;
		}
		public SkillCfg GetSkillCfg(int id)
		{
			SkillCfg cfg = skillCfgTable[id] as SkillCfg;
			return cfg;
		}
		
		/// <summary>
		/// Reads the columns in order: index, name, icon, skill type, influence type, damage type,
		/// MP cost and cooldown. The header is skipped and reading stops at the first empty line.
		/// </summary>
		public bool OpenSkillCfgCSVFile()
		{
			TextAsset text = K17Tools.Load("data/SkillCfg") as TextAsset;
			if(text == null)
			{
				
			}
			
			bool bFirst = true;
			string bigString = text.text;
			bigString = bigString.Replace("\r\n", "\n");
			string[] Lines = bigString.Split('\n'); // split a text in lines
			for (int line = 0; line < Lines.Length && Lines[line] != string.Empty; ++line) 
			{
				string[] Words = Lines[line].Split(','); // split a line in values
				if(bFirst)
				{
					bFirst = false;
				}
				else
				{
					try
					{
						int iIndex = 0;
						int index = K17Tools.int_Parse(Words[iIndex++]);
						string name = Words[iIndex++];
						string icon = Words[iIndex++];
						byte skillType = K17Tools.byte_Parse(Words[iIndex++]);
						byte influenceType = K17Tools.byte_Parse(Words[iIndex++]);
						byte damageType = K17Tools.byte_Parse(Words[iIndex++]);
						int mpCost = K17Tools.int_Parse(Words[iIndex++]);
						int skillCd = K17Tools.int_Parse(Words[iIndex++]);
						int iTemp = line;
						SkillCfg SkillCfg = new SkillCfg();
						SkillCfg.Init(index, name, icon, skillType, influenceType, damageType, mpCost, skillCd, iTemp);
						// Hashtable.Add throws on a repeated index; that lands in the catch and
						// ends the load with false, keeping the rows added so far.
						skillCfgTable.Add(index, SkillCfg);
					}
					catch(System.Exception ex)
					{
						Debug.Log("runecfg.csv error " + ex.StackTrace);
						return false;
					}
				}
			}
			return true;
		}
	}
	
	public class SkillCfg
	{
		public int index;
		public string name;
		public string icon;
		public byte skillType;
		public byte influenceType;
		public byte damageType;
		public int mpCost;
		public int skillCD;
		public int strIndex; // 文字库中的索引

		public SkillCfg()
		{
		}
		
		public void Init(int Index, string Name, string Icon, byte SkillType, byte InfluenceType, byte DamageType, int MpCost, int SkillCd, int StrIndex)
		{
			index = Index;
			name = Name;
			icon = Icon;
			skillType = SkillType;
			influenceType = InfluenceType;
			damageType = DamageType;
			mpCost = MpCost;
			skillCD = SkillCd;
			strIndex = StrIndex;
		}
		
		/// <summary>
		/// Each text getter adds strIndex - 1 to a fixed start. For example, strIndex 1 reads entry
		/// 2 for the name and 24 for the description, and strIndex 3 reads 4 and 26.
		/// </summary>
		public string GetName()
		{
			return StringImport.GetSkillText(2 + strIndex - 1);
		}
		
		public string GetWeaponName()
		{
			return StringImport.GetSkillText(274 + strIndex - 1);
		}
		
		public string GetDesc()
		{
			return StringImport.GetSkillText(24 + strIndex - 1);
		}

		/// <summary>
		/// Eight parameter entries per skill, with index counted from 1: strIndex 2 with index 3
		/// gives 112 + 8 + 2 = 122.
		/// </summary>
		public string GetSkillParam(int index)
		{
			return StringImport.GetSkillText(112 + (strIndex - 1) * 8 + index - 1);
		}

		public string GetSkillType()
		{
			return StringImport.GetSkillText(46 + strIndex - 1);
		}
		
		public string GetInfluenceType()
		{
			return StringImport.GetSkillText(68 + strIndex - 1);
		}
		
		public string GetDamageType()
		{
			return StringImport.GetSkillText(90 + strIndex - 1);
		}
	}
}
