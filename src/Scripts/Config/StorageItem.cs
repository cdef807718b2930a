/*
 * Holds item configuration records and several lazily created singleton registries for config
 * data: item definitions keyed by ID, equipment DPS per level and quality, item effects,
 * consumable buffs and localized string tables. StorageItem turns its stringIndex into name,
 * description and source text through fixed offsets into StringImport's flat string array, so
 * StringImport.ImportAllString must run before those getters are called. StorageItemCfg is filled
 * from outside through AddStorageItem and answers lookups, filtering and sorting, while
 * EquipDPSCfg can load its table from a CSV resource. Most registries have an UnInitial that
 * clears their tables; StorageItemCfg.UnInitial instead calls the UnInitial methods of many other
 * managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Message;

namespace Config
{
    public class StorageItem
	{
		/// <summary>
		/// Several names share a value (ITEM_EQUITP and ITEM_EQUITP_WEAPON are both 1), so turning
		/// 1 back into a name may give either of them; compare numbers, not names.
		/// </summary>
		public enum ItemType
		{
			ITEM_EQUITP = 1,
			ITEM_EQUITP_WEAPON = 1,
			Box = 16,
			ITEM_EQUITP_CLOTHES = 5,
			ITEM_EQUITP_HELMET = 6,
			RuneBox = 17,
		}

		/// <summary>
		/// Equip and SUBTYPE_PERSONAL are both 1, and Power and SUBTYPE_GROUP are both 2, so these
		/// pairs cannot be told apart once stored in the int subType field.
		/// </summary>
		public enum SubType
		{
			Equip = 1,
			Power = 2,
			Pet = 6,
			SUBTYPE_PERSONAL = 1,
			SUBTYPE_GROUP = 2,
			SUBTYPE_HOMETOWN = 3,
		}

		public enum PosType
		{
			Backpack = 1,
			Equipment = 5,
			Stuff = 8,
			Rune = 9,
			Gem1 = 10,
			Gem2 = 11,
			Gem3 = 12,
			Gem4 = 13,
		}

		/// <summary>
		/// The values 1 to 5 are the same qualities handled by GetQualityColor and EquipDPS.getDPS.
		/// </summary>
		public enum QualityType
		{
			QUALITY_TYPE_WHITE = 1,
			QUALITY_TYPE_GREEN = 2,
			QUALITY_TYPE_BLUE = 3,
			QUALITY_TYPE_PURPLE = 4,
			QUALITY_TYPE_ORANGE = 5,
		}

		public int		id;
		public string   name;
		public string   icon;
		public string   typeName;
		public int      minlvl;
		public int      maxlvl;
		public int      fixedlvl;
		public int      quality;
		public int      position;
		public int      buy;
		public int      sell;
		public int      gemCost;
		/// <summary>
		/// Holds the per-currency prices that GetPrice reads.
		/// </summary>
		public ItemTradeType tradeType;
		public int      itemType;
		public int      subType;
		public int      equipType;
		public string   skill;
		public int      canuseCount;
		/// <summary>
		/// Offset from which GetName, GetNameText, GetDescription and GetSourceDesc compute their
		/// positions in StringImport.gameAllStringTable.
		/// </summary>
		public int		stringIndex;

		public StorageItem()
		{
		}
		
		public void init(int itemID, string itemName,string itemIcon, string itemTypeName, int itemMinlvl, int itemMaxLvl, int itemFixedlvl,
			int itemQuality, int itemPosition, int itemBuy, int itemSell, int itemGemCost, ItemTradeType itemTradeType, int itemType, int itemSubType, int itemEquipType, string itemSkill, int itemCanuseCount, int itemStringIndex)
		{
			id		    = itemID;
			name        = itemName;
			icon        = itemIcon;
			typeName    = itemTypeName;
			minlvl      = itemMinlvl;
			maxlvl      = itemMaxLvl;
			fixedlvl    = itemFixedlvl;
			quality     = itemQuality;
			position    = itemPosition;
			sell        = itemSell;
			// buy and gemCost are taken from the trade type's gold and gem amounts, the same
			// values that GetPrice(1) and GetPrice(2) return.
			buy         = itemTradeType.gold;
			gemCost     = itemTradeType.gem;
			tradeType   = itemTradeType;
			this.itemType      = itemType;
			subType     = itemSubType;
			equipType   = itemEquipType;
			skill       = itemSkill;
			canuseCount = itemCanuseCount;
			stringIndex = itemStringIndex;
		}
		
		/// <summary>
		/// Counts how many right shifts bring equipType below 1, which is its bit length; for
		/// equipType 8 the loop runs 8, 4, 2, 1, so the result is 4, and zero or a negative value
		/// gives 0.
		/// </summary>
		int	subEquipTypeIndex()
		{
			int index = 0;
			int type = equipType;
			while(type >= 1)
			{
				type >>= 1;
				index++;
			}
			return index;
		}
		
		
		/// <summary>
		/// Returns a six-hex-digit color code without a leading sign, and any quality outside 1 to
		/// 5 gets the same code as quality 1.
		/// </summary>
		public static string GetQualityColor(int quality)
		{
			string color = "ffffff";
			switch(quality)
			{
			case 1:
				color = "ffffff";
				break;
			case 2:
				color = "0076ff";
				break;
			case 3:
				color = "fff800";
				break;
			case 4:
				color = "7600a9";
				break;
			case 5:
				color = "fb2f00";
				break;
			default:
				break;
			}
			return color;
		}
		
		public string GetName()
		{
			string color = StorageItem.GetQualityColor(quality);
			// Wraps the text in "[color]" and "[-]" color markup; with stringIndex 3 the text is
			// entry 1028.
			string ItemName = "[" + color + "]" + StringImport.GetText(1025 + stringIndex) + "[-]";
			return ItemName;
		}
		
		public string GetNameText()
		{
			return StringImport.GetText(1025 + stringIndex);
		}
		
		public string GetDescription()
		{
			int itemAddDiff = 812;
			// The index works out to 1230 + stringIndex, so stringIndex 3 reads entry 1233.
			return StringImport.GetText(2043 - itemAddDiff + stringIndex - 1);
		}
		
		public string GetSourceDesc()
		{
			// The index works out to 1435 + stringIndex, so stringIndex 3 reads entry 1438.
			int itemAddDiff = stringIndex - 812;
			return StringImport.GetText(2248 + itemAddDiff - 1);
		}

        public string GetTypeName()
        {
            // typeName is looked up in StorageItemCfg's 1-based name table, so "Hammer" gives 1
            // and entry 997; an unknown name throws inside getTypeNameIndex.
            return StringImport.GetText(996 + StorageItemCfg.Instance().getTypeNameIndex(typeName));
        }
		
		/// <summary>
		/// buyType is a single-bit currency code: 1 gold, 2 gem, 4 honor, 8 bkp, 16 guildPoint; any
		/// other value, including a combination such as 3, gives 0.
		/// </summary>
		public int GetPrice(int buyType)
		{
			int price = 0;
			if(buyType == 1)
			{
				price = tradeType.gold;
			}
			if(buyType == 2)
			{
				price = tradeType.gem;
			}
			if(buyType == 4)
			{
				price = tradeType.honor;
			}
			if(buyType == 8)
			{
				price = tradeType.bkp;
			}
			if(buyType == 16)
			{
				price = tradeType.guildPoint;
			}
			return price;
		}
		
		public bool CanBuyItem(int buyType)
		{
			return CanBuyItem(buyType, 1);
		}
		
		/// <summary>
		/// Compares the player's balance in that currency with the price times count; at price 20
		/// and count 5 the player needs at least 100.
		/// </summary>
		public bool CanBuyItem(int buyType,int count)
		{
			int itemPrice = GetPrice(buyType);
			
			int playerCurreny = Client.getPlayerInfo().GetTypeCurrency(buyType);

			return playerCurreny >= itemPrice*count;
		}
	}

	
	/// <summary>
	/// Singleton registry of item definitions. allItemTable is keyed by item ID, typeNameTable maps
	/// type names to 1-based positions, itemTable1 is filled from outside and is what
	/// GetPointedTypeItem scans, and the two pool lists hold the award IDs set by setPoolTipsItem.
	/// </summary>
	public class StorageItemCfg
	{
		private static StorageItemCfg s = null;
		private Hashtable allItemTable;
		private Hashtable typeNameTable;
		public Hashtable itemTable1;			
		private List<int> poolGemItem;		
		private List<int> poolGoldItem;		
		private StorageItemCfg()
		{
			string[] typeNameArray ={"Hammer", "Stick", "Axe", "Bow", "Trap", "Arrow", "Wand", "Stone", "Code",
			"BombArrow", "Soul", "Talisman", "Horn", "Cudgel", "Helmet", "CaptureArrow", 
			"IceArrow", "Mallet", "Ring", "Summonbook", "Pistol", "Team Pistol", "Firing gun", "Shell", "Flag", "Launcher", "Machine Gun"};
			allItemTable=new Hashtable();
			typeNameTable=new Hashtable();
			itemTable1 = new Hashtable();
			poolGemItem = new List<int>();
			poolGoldItem = new List<int>();
			// Positions start at 1, so "Hammer" maps to 1 and "Machine Gun" to 27; Hashtable.Add
			// would throw on a repeated name.
			for(int i = 0; i < typeNameArray.Length; i++)
            {
                typeNameTable.Add(typeNameArray[i], i + 1);
            }
		}
		
		/// <summary>
		/// Created on the first call and kept for the rest of the process; the other singletons
		/// below follow the same pattern.
		/// </summary>
		public static StorageItemCfg Instance()
		{
			if (s == null)
			{
				s = new StorageItemCfg();
			}
			return s;
		}

		/// <summary>
		/// Tears down session state in many other managers in this order; it does not clear this
		/// class's own tables, so item definitions stay loaded.
		/// </summary>
		public void UnInitial()
		{
			MessageBoxSpace.MessageBox.ClearMsgBox();
			Client.SetDailyBonus(false);
			PlayerItemManager.Instance().UnInitial();
			PlayerEquipManager.Instance().UnInitial();
			PlayerPetManager.Instance().UnInitial();
			ShopManager.Instance().UnInitial();
			HeroCfg.Instance().Unitial();
			PlayerHeroManager.Instance().UnInitial();
			PlayerTreasureMapManager.Instance().UnInitial();
			FriendManager.Instance().UnInitial();
			MapBonusMgr.Instance().UnInitial();
			PlayerRuneMgr.Instance().UnInit();
			ChargeGiftMgr.Instance().Uninit();
		}
		
		/// <summary>
		/// Replaces the contents of both lists with the given IDs; a null array throws only after
		/// both lists have already been cleared.
		/// </summary>
		public void setPoolTipsItem(int[] gemAwardID, int[] goldAwardID)
		{
			poolGemItem.Clear();
			poolGoldItem.Clear();
			for(int i=0; i < gemAwardID.Length; i++)
			{
				poolGemItem.Add(gemAwardID[i]);
			}
			for(int i=0; i < goldAwardID.Length; i++)
			{
				poolGoldItem.Add(goldAwardID[i]);
			}
		}
		
		/// <summary>
		/// Returns the stored list itself, so a caller's changes alter it, and a later
		/// setPoolTipsItem changes what the caller holds.
		/// </summary>
		public List<int> getPoolTipsGemItem()
		{
			return poolGemItem;
		}
		
		public List<int> getPoolTipsGoldItem()
		{
			return poolGoldItem;
		}

		/// <summary>
		/// IDs 2000 and 2001 are redirected to 253 and 289 before the lookup.
		/// </summary>
		public StorageItem getStorageItem(int itemID)
		{
			if(itemID == 2000)
			{
				itemID = 253;
			}
			else if(itemID == 2001)
			{
				itemID = 289;
			}
			
			if(itemID<= 0 && itemID > allItemTable.Count)
			{
				return null;
			}

			// An ID that is not in the table yields null through the Hashtable indexer and the
			// as-cast.
			return allItemTable[itemID] as StorageItem;
		}
		
		/// <summary>
		/// Keys of zero or below are ignored without notice; a repeated key makes Hashtable.Add
		/// throw ArgumentException.
		/// </summary>
		public void AddStorageItem(int key,StorageItem storageItem)
		{
			if(key <= 0)
			{
				return;
			}
			allItemTable.Add(key,storageItem);
		}

		/// <summary>
		/// An unknown key gives null from the table, and unboxing it to int throws
		/// NullReferenceException.
		/// </summary>
		public int getTypeNameIndex(string key)
		{
			return (int)typeNameTable[key];
		}
        
        /// <summary>
        /// Appends the matching items to the caller's list without clearing it first, then sorts
        /// the whole list, including entries that were already there. Hashtable enumeration order
        /// is unspecified, so only the sort fixes the final order.
        /// </summary>
        public void GetPointedTypeItem(ref ArrayList lstItem, int itemType)
		{
			IDictionaryEnumerator itr = itemTable1.GetEnumerator();
            while (itr.MoveNext())
            {
	            StorageItem item = itr.Value as StorageItem;
	            if (item.itemType == itemType)
	            {
                    lstItem.Add(item);
	            }
            }
            sortedPointedLst(ref lstItem);
		}

		/// <summary>
		/// For each position i, compares the element now at i with each later element and swaps
		/// them whenever the one at i is not ranked higher. For [A, B] with B ranked higher, the
		/// single comparison swaps them into [B, A]. Equal items also compare as not higher, so
		/// they are swapped too.
		/// </summary>
		private void sortedPointedLst(ref ArrayList lst)
		{
			StorageItem itemTemp;
			StorageItem item1;
			StorageItem item2;
			for (int i = 0; i < lst.Count; i++)
			{
				for (int j = i; j < lst.Count - 1; j++)
				{
					item1 = lst[i] as StorageItem;
					item2 = lst[j + 1] as StorageItem;
					if (!item1IsPriorityThanItem2(item1, item2))
					{
						itemTemp = item1;
						lst[i] = item2;
						lst[j + 1] = itemTemp;
					}
				}
			}
		}

		//item1  优先级是否高于 item2
		/*
		 * 1.已拥有的装备
		 * 2.带品质
		 * 3.按id顺序排序
		 */
		private bool item1IsPriorityThanItem2(StorageItem item1, StorageItem item2)
		{
			// Ownership is checked through PlayerItemManager, so the result depends on the
			// player's current items; when both or neither are owned, quality and then ID decide,
			// and identical items give false.
			PlayerItem playerItem1 = PlayerItemManager.Instance().getPlayerItemByID(item1.id);
			PlayerItem playerItem2 = PlayerItemManager.Instance().getPlayerItemByID(item2.id);
			if (playerItem1 != null && playerItem2 == null)
			{
				return true;
			} 
			else if (playerItem1 == null && playerItem2 != null)
			{
				return false;
			}
			
			if ( item1.quality > item2.quality)
			{
				return true;
			}
			
			if(item1.id < item2.id)
			{
				return true;
			}
			
			return false;
		}
		
		//组合生成物品字符串
		public string CombineItemsStr(ItemUnit[] items)
		{
			// Builds "NamexCount" entries joined by ", ", each name in color markup; two units
			// with counts 3 and 1 give "[c]A[-]x3, [c]B[-]x1", and an empty array gives an empty
			// string. An ID with no definition makes sitem null, and GetName then throws.
			string itemsStr = string.Empty;
			for (int i = 0; i < items.Length; i++)
			{
				StorageItem sitem = getStorageItem(items[i].itemID);
				if (i == 0)
				{
					itemsStr = itemsStr + sitem.GetName() + "x" + items[i].itemCount;
				}
				else if(i > 0)
				{
					itemsStr = itemsStr + ", " + sitem.GetName() + "x" + items[i].itemCount;
				}
			}
			return itemsStr;
		}
	}

	// 装备分级DPS
	public class EquipDPS
	{
		public int		level;
		public float   common;
		public float   uncommon;
		public float   rare;
		public float   legend;
		public float   epic;
		
		public EquipDPS()
		{
		}
		
		public void init(int eLevel, float eCommon,float eUncommon, float eRare, float eLegend, float eEpic)
		{
			level  = eLevel;
			common = eCommon;
			uncommon = eUncommon;
			rare = eRare;
			legend = eLegend;
			epic = eEpic;
		}
		
		/// <summary>
		/// Quality 4 reads legend and 5 reads epic; any other value outside 1 to 5 gives 0.
		/// </summary>
		public float getDPS(int quality)
		{
			float dps = 0;
			switch(quality)
			{
			case 1:
				dps = common;
				break;
			case 2:
				dps = uncommon;
				break;
			case 3:
				dps = rare;
				break;
			case 5:
				dps = epic;
				break;
			case 4:
				dps = legend;
				break;
			default:
				break;
			}
			return dps;
		}
	}
	
	public class EquipDPSCfg
	{
		private static EquipDPSCfg s = null;
		private Hashtable allEquipDPSTable;
		
		private EquipDPSCfg()
		{
			allEquipDPSTable = new Hashtable();
		}
		
		public static EquipDPSCfg Instance()
		{
			if (s == null)
			{
				s = new EquipDPSCfg();
			}
			return s;
		}

		public void UnInitial()
		{
			allEquipDPSTable.Clear();
		}

		/// <summary>
		/// The arrays are parallel and indexed up to level.Length, so a shorter array throws
		/// IndexOutOfRangeException; the table is not cleared first, so a level that is already
		/// present throws on Add.
		/// </summary>
		public void initAllEquipDPS(int[] level, float[] common,float[] uncommon, float[] rare, float[] legend, float[] epic)
		{
			for (int i = 0; i < level.Length; i++)
			{
				EquipDPS equipDPS = new EquipDPS();
				equipDPS.init(level[i], common[i], uncommon[i], rare[i], legend[i], epic[i]);
				allEquipDPSTable.Add(level[i], equipDPS);
			}
		}
		
		/// <summary>
		/// Returns 0 when the level is zero or below or has no entry.
		/// </summary>
		public float getEquipDPS(int level,int quality)
		{
			EquipDPS eDPS = getEquipDPS(level);
			
			if(eDPS!=null)
			{
				return eDPS.getDPS(quality);
			}
			return 0;
		}
		
		public EquipDPS getEquipDPS(int level)
		{
			if(level <= 0)
			{
				return null;
			}

			return allEquipDPSTable[level] as EquipDPS;
		}
		
		/// <summary>
		/// Skips the header line, then reads columns in the order level, common, uncommon, rare,
		/// legend, epic; the row "3,1.5,2,2.5,3,4" becomes the entry for level 3. A parse error, a
		/// short row or a repeated level logs and returns false, and rows read before it stay in
		/// the table.
		/// </summary>
		public bool OpenEquipDpsCSVFile()
		{
			TextAsset txt = K17Tools.Load("data/equipDPS") as TextAsset;
			if(txt == null)
				return false;
			
			bool first = true;
			string data = txt.text;

			data = data.Replace("\r\n", "\n");
			
			string[] lines = data.Split('\n');
			// Reading stops at the first empty line, so a trailing newline ends the loop rather
			// than producing an empty row.
			for(int i=0; i<lines.Length && lines[i] != string.Empty; ++i)
			{
				string[] col = lines[i].Split(',');
				if(first)
				{
					first = false;
				}
				else
				{
					try
					{
						int index = 0;
						int equipLevel = 0;
						float common=0;
						float uncommon=0;
						float rare=0;
						float legend=0;
						float epic=0;
						equipLevel = K17Tools.int_Parse(col[index++]);
						common = K17Tools.float_Parse(col[index++]);
						uncommon = K17Tools.float_Parse(col[index++]);
						rare = K17Tools.float_Parse(col[index++]);
						legend = K17Tools.float_Parse(col[index++]);
						epic = K17Tools.float_Parse(col[index++]);
						
						EquipDPS equipDPS = new EquipDPS();
						equipDPS.init(equipLevel,common,uncommon,rare,legend,epic);
						allEquipDPSTable.Add(equipLevel,equipDPS);
					}
					catch(Exception ex)
					{
						Debug.Log("equipDPS.csv error "+ex.StackTrace);
						return false;
					}
				}
			}
			
			return true;
		}
	}

	// 道具效果表
	
	public class ItemEffect
	{
		public int		id;
		public string   icon;
		public int		level;
		public string   attrValue;
		public int		attrType;
		public string   desc;
		public int		strIndex;
		
		public ItemEffect()
		{
		}
		
		public void Init(int ID, string Icon, int Level, string AttrValue, int AttrType,string Desc, int StrIndex)
		{
			id        = ID;
			icon      = Icon;
			level     = Level;
			attrValue = AttrValue;
			attrType  = AttrType;
			desc      = Desc;
			strIndex  = StrIndex;
		}
	}
	
	public class ItemEffectMgr
	{
		private static ItemEffectMgr s = null;
		private Hashtable allEffectTable;
		
		private ItemEffectMgr()
		{
			allEffectTable = new Hashtable();
		}
		
		public static ItemEffectMgr Instance()
		{
			if (s == null)
			{
				s = new ItemEffectMgr();
			}
			return s;
		}

		public void UnInitial()
		{
			allEffectTable.Clear();
		}

		/// <summary>
		/// A repeated key makes Hashtable.Add throw; getItemEffect returns null for an ID that was
		/// never added.
		/// </summary>
		public void AddEffect(int key, ItemEffect effect)
		{
			allEffectTable.Add(key, effect);
		}
		
		public ItemEffect getItemEffect(int id)
		{
			return allEffectTable[id] as ItemEffect;
		}
	}

	//药品Buff
	public class StuffBuff
	{
		public int	   id;
		public int	   remainTime;
		
		public StuffBuff()
		{
		}

		public void Init(int ID, int RemainTime)
		{
			id   = ID;
			remainTime = RemainTime;
		}
	}


	public class StuffBuffMgr
	{
		private static StuffBuffMgr s = null;
		Hashtable stuffBuffTable;
		
		private StuffBuffMgr()
		{
			stuffBuffTable = new Hashtable();
		}
		
		public static StuffBuffMgr Instance()
		{
			if (s == null)
			{
				s = new StuffBuffMgr();
			}
			return s;
		}
		
		public void UnInitial()
		{
			stuffBuffTable.Clear();
		}

		/// <summary>
		/// Replaces all buffs with the given ones; id and remainTime are parallel arrays, and a
		/// repeated id throws partway, leaving the buffs added before it.
		/// </summary>
		public void AddAllBuff(int[] id, int[] remainTime)
		{
			stuffBuffTable.Clear();
			for(int i=0; i<id.Length; i++)
			{
				StuffBuff stuffBuff = new StuffBuff();
				stuffBuff.Init(id[i], remainTime[i]);
				stuffBuffTable.Add(id[i], stuffBuff);
			}
		}
		
		public StuffBuff GetStuffBuff(int id)
		{
			return stuffBuffTable[id] as StuffBuff;
		}
		
		/// <summary>
		/// Appends only buffs with time left to the caller's list, in the Hashtable's unspecified
		/// order.
		/// </summary>
		public void GetDisplayList(ref ArrayList list)
		{
			IDictionaryEnumerator itr = stuffBuffTable.GetEnumerator();
			while (itr.MoveNext())
			{
				StuffBuff stuffBuff = itr.Value as StuffBuff;
				if(stuffBuff.remainTime > 0)
				{
					list.Add(itr.Value);
				}
			}
		}
	}

	
	public class StringImport
	{
		public const string LanguageIndex = "English";

		private static StringImport s = null;
		/// <summary>
		/// The whole language file split on every comma, so any comma inside a text also starts a
		/// new entry, and each entry's position is its ID.
		/// </summary>
		public string[] gameAllStringTable;
		private Hashtable runeStringTable;
		private Hashtable skillDescTable;
		private Hashtable skillStringTable;
		/// <summary>
		/// Maps each key in the index file to its comma position, starting at 1.
		/// </summary>
		private Hashtable strIndexTabel;

		private StringImport()
		{
			runeStringTable = new Hashtable();
			skillDescTable = new Hashtable();
			skillStringTable = new Hashtable();
		}
			
		public static StringImport Instance()
		{
			if (s == null)
			{
				s = new StringImport();
			}
			return s;
		}

		public void UnInitial()
		{
			gameAllStringTable = null;
			runeStringTable.Clear();
			skillDescTable.Clear();
			skillStringTable.Clear();			
		}

		/// <summary>
		/// Moves columns 2, 3 and 1 into slots 0, 1 and 2, so slot languageFlag - 1 holds the text
		/// for that language; a row with fewer than four columns throws.
		/// </summary>
		string[] InitString(string[] orgData)
		{
			string[] data = new string[orgData.Length - 1];
			data[2] = orgData[1];
			data[0] = orgData[2];
			data[1] = orgData[3];
			return data;
		}

		/// <summary>
		/// Names go to slots 0 to 2 from columns 2, 3 and 1, and descriptions to slots 3 to 5 from
		/// columns 5, 6 and 4; at least seven columns are needed.
		/// </summary>
		string[] InitSkillDescString(string[] orgData)
		{
			string[] data = new string[orgData.Length - 1];
			data[2] = orgData[1];
			data[0] = orgData[2];
			data[1] = orgData[3];
			data[5] = orgData[4];
			data[3] = orgData[5];
			data[4] = orgData[6];
			return data;
		}

		public void ImportBaseString()
		{
			// The file number is languageFlag % 3 + 1: flag 1 loads k17string2, flag 2 loads
			// k17string3 and flag 3 loads k17string1.
			int languageFlag = Client.languageFlag%3+1;
			TextAsset txt = K17Tools.Load("data/k17string"+languageFlag) as TextAsset;

			string data = txt.text;
			// Collapses triple quotes and strips quotes next to parentheses; line breaks become
			// single CR characters, and since only commas split entries they stay inside the
			// texts.
			data = data.Replace("\"\"\"", "\"");
			data = data.Replace("\"(", "(");
			data = data.Replace(")\"", ")");
			data = data.Replace("\r\n", "\r");
			
			string[] allStr = data.Split(',');
			gameAllStringTable = allStr;

			BuildAllString(data);
		}

		/// <summary>
		/// Asks the dynamic font to put every character of the text into its texture; it does
		/// nothing if the font asset or its UIFont component cannot be found.
		/// </summary>
		public void BuildAllString(string allStr)
		{
			GameObject comicFontObject = K17Tools.Load("UIRes/Font/FontComicSize40") as GameObject;
			if(comicFontObject != null)
			{
				UIFont uiFont = comicFontObject.GetComponent<UIFont>();
				if(uiFont != null)
				{
					uiFont.dynamicFont.RequestCharactersInTexture(allStr);
				}
			}
			
		}

		/// <summary>
		/// Builds the key index first, then loads the base, rune, skill and skill-description
		/// tables; entry 0 of the index file is skipped, and a repeated key throws.
		/// </summary>
		public void ImportAllString()
		{
			strIndexTabel = new Hashtable();
			TextAsset txt = K17Tools.Load("data/k17string0") as TextAsset;
			string indexStr = txt.text;
			string[] allStrIdx = indexStr.Split(',');
			for(int i=1; i<allStrIdx.Length; i++)
			{
				strIndexTabel.Add(allStrIdx[i], i);
			}

			ImportBaseString();
			ImportRuneString();
			ImportSkillString();
			ImportSkillDescString();
		}

		//导入RuneString
		public void ImportRuneString()
		{
			// Data rows are keyed by their line number, so the first row after the header is key
			// 1; a failing row is logged and skipped, and the import continues.
			TextAsset txt = K17Tools.Load("data/RuneString") as TextAsset;
			
			bool first = true;
			string data = txt.text;
			data = data.Replace("\"\"\"", "\"");
			data = data.Replace("\"(", "(");
			data = data.Replace(")\"", ")");
			data = data.Replace("\r\n", "\r");
			
			string[] lines = data.Split('\r');
			for(int i=0; i<lines.Length && lines[i] != string.Empty; ++i)
			{
				string[] col = lines[i].Split(',');
				if(first)
				{
					first = false;
				}
				else
				{
					try
					{
						int strIndex = i;
						string[] strData = InitString(col);
						runeStringTable.Add(strIndex, strData);
					}
					catch(Exception ex)
					{
						Debug.Log("runestring.csv error "+ex.StackTrace+i);
					}
				}
			}
		}

		public void ImportSkillString()
		{
			// Keyed by line number like ImportRuneString, with the same header skip, stop at an
			// empty line and per-row logging.
			TextAsset txt = K17Tools.Load("data/SkillString") as TextAsset;
			
			bool first = true;
			string data = txt.text;
			data = data.Replace("\"\"\"", "\"");
			data = data.Replace("\"(", "(");
			data = data.Replace(")\"", ")");
			data = data.Replace("\r\n", "\r");

			string[] lines = data.Split('\r');
			for(int i=0; i<lines.Length && lines[i] != string.Empty; ++i)
			{
				string[] col = lines[i].Split(',');
				if(first)
				{
					first = false;
				}
				else
				{
					try
					{
						int strIndex = i;
						string[] strData = InitString(col);
						skillStringTable.Add(strIndex, strData);
					}
					catch(Exception ex)
					{
						Debug.Log("SkillString.csv error "+ex.StackTrace+i);
					}
				}
			}
		}

		public void ImportSkillDescString()
		{
			// Rows are keyed by the skill name in column 0 instead of by line number.
			TextAsset txt = K17Tools.Load("data/skillDesc") as TextAsset;
			
			bool first = true;
			string data = txt.text;
			data = data.Replace("\"\"\"", "\"");
			data = data.Replace("\"(", "(");
			data = data.Replace(")\"", ")");
			data = data.Replace("\r\n", "\r");

			string[] lines = data.Split('\r');
			for(int i=0; i<lines.Length && lines[i] != string.Empty; ++i)
			{
				string[] col = lines[i].Split(',');
				if(first)
				{
					first = false;
				}
				else
				{
					try
					{
						string skill = col[0];
						string[] strData = InitSkillDescString(col);
						skillDescTable.Add(skill, strData);
					}
					catch(Exception ex)
					{
						Debug.Log("skillDesc.csv error "+ex.StackTrace+i);
					}
				}
			}
		}
		

		/// <summary>
		/// Indexes the array directly, so ImportBaseString must already have run, and an ID outside
		/// the array throws.
		/// </summary>
		public static string GetText(int strID)
		{
			return Instance().gameAllStringTable[strID];
		}
		
		public static string GetText(int strID, int flag)
		{
			return Instance().gameAllStringTable[strID];	
		}

		/// <summary>
		/// If the singleton does not exist yet, it is created and every string table is imported
		/// before the lookup; a key not in the index file gives an empty string.
		/// </summary>
		public static string GetText(string str)
		{
			if(s == null)
			{
				Instance().ImportAllString();
			}
			
			if (!s.strIndexTabel.ContainsKey(str))
			{
				return string.Empty;
			}
			
			int strID = (int)s.strIndexTabel[str];
			return Instance().gameAllStringTable[strID];	
		}
		
		/// <summary>
		/// languageFlag 1 to 3 selects slots 0 to 2; an unknown ID gives an empty string.
		/// </summary>
		public static string GetRuneText(int strID)
		{
			string[] strData = Instance().runeStringTable[strID] as string[];
			if(strData == null)
			{
				return string.Empty;
			}
			return strData[Client.languageFlag-1];
		}

		/// <summary>
		/// An unknown ID leaves strData null, and the index access then throws
		/// NullReferenceException.
		/// </summary>
		public static string GetSkillText(int strID)
		{
			string[] strData = Instance().skillStringTable[strID] as string[];
			return strData[Client.languageFlag-1];
		}

		/// <summary>
		/// For languageFlag 2 the name comes from slot 1 and the description from slot 4; if the
		/// skill is unknown, both ref arguments are left unchanged.
		/// </summary>
		public static void GetSkillName(string skill, ref string skillName, ref string skillDesc)
		{
			if(Instance().skillDescTable.Contains(skill))
			{
				string[] strData = Instance().skillDescTable[skill] as string[];
				skillName = strData[Client.languageFlag-1];
				skillDesc = strData[Client.languageFlag-1+3];
			}
		}
	}
}
