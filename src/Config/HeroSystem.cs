/*
 * Hero configuration and per-player hero state. HeroCfg is a lazily created singleton that reads
 * the data/hero text asset into a Hashtable keyed by hero id and adds a matching HeroAttribute for
 * each hero, so OpenHeroCfgCSVFile must run before getHero or GetHeroAttr return anything. Hero
 * holds one static row and answers item, skin, text and talent queries through StorageItemCfg,
 * StringImport and LevelMgr. PlayerHero holds the player's copy of a hero: level, talents, four
 * equip slots holding player-equip ids, battle items, ornaments, owned skins and a bitmask of
 * claimed map bonuses, resolved through PlayerEquipManager and StorageItemCfg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Message;

namespace Config
{
    public class HeroData
    {
        public const byte HeroFashionState_Unlock = 1;
        public const byte HeroFashionState_Make = 2;
        public const byte HeroFashionState_Own = 3;
        public HeroData()
        {
        }
    }

    /// <summary>
    /// 英雄配置.
    /// </summary>
    public class Hero
    {
        public int id;
        public string name;
        public int attack; //max is 255
        public int defend; //max is 255
        public int speed;  //max is 255
        public int weaponType;
        public int equipSub1;
        public int equipSub2;
        public int equipSub3;
        public int job;
        public int goldcost;
        public int gemcost;
        public string backgroundStory;
        public string prefabName;
        public string icon;
        public int equipMain;
        public int equipSub;
        public int skinCount;
        public bool isOwn;
        /// <summary>
        /// Fixed sizes of 4, 5 and 5: init fills them with CopyTo, which throws if a source array
        /// is longer, while a shorter one leaves trailing entries unchanged.
        /// </summary>
        public string[] talents = new string[4];
        public int[] skillIDs = new int[5];
        public int[] skillIcons = new int[5];
        
        static  Dictionary<string, int> cl;
        
        /// <summary>
        /// Seven suffixes, the same count as PlayerHero.skinArray; getSkinSuffix maps index 0 and
        /// out-of-range values to entry 1.
        /// </summary>
        private string[] skinSuffix = new string[]{ "Normal", "Normal", "Skin2","Skin3","Normal","Normal","Normal"};
        public Hero()
        {
        }

        /// <summary>
        /// 初始化Hero.
        /// </summary>
        /// <param name="ID">ID.</param>
        /// <param name="Name">Name.</param>
        /// <param name="Attack">Attack.</param>
        /// <param name="Defend">Defend.</param>
        /// <param name="Speed">Speed.</param>
        /// <param name="WeaponType">Weapon type.</param>
        /// <param name="EquipSub1">Equip sub1.</param>
        /// <param name="EquipSub2">Equip sub2.</param>
        /// <param name="EquipSub3">Equip sub3.</param>
        /// <param name="Job">Job.</param>
        /// <param name="Goldcost">Goldcost.</param>
        /// <param name="Gemcost">Gemcost.</param>
        /// <param name="Talents">Talents.</param>
        /// <param name="Story">Story.</param>
        /// <param name="Prefab">Prefab.</param>
        /// <param name="Icon">Icon.</param>
        /// <param name="EquipMain">Equip main.</param>
        /// <param name="EquipSub">Equip sub.</param>
        /// <param name="SkinCount">Skin count.</param>
        /// <param name="SkillIDs">Skill I ds.</param>
        /// <param name="SkillIcons">Skill icons.</param>
        public void init(int ID, string Name, int Attack, int Defend, int Speed, int WeaponType, int EquipSub1, int EquipSub2, int EquipSub3, int Job,
        int Goldcost, int Gemcost, string[] Talents, string Story, string Prefab, string Icon, int EquipMain, int EquipSub, int SkinCount, int[] SkillIDs, int[] SkillIcons)
        {
            id = ID;
            name = Name;
            attack = Attack;
            defend = Defend;
            speed = Speed;
            weaponType = WeaponType;
            equipSub1 = EquipSub1;
            equipSub2 = EquipSub2;
            equipSub3 = EquipSub3;
            job = Job;
            goldcost = Goldcost;
            gemcost = Gemcost;
            Talents.CopyTo(talents, 0);
            backgroundStory = Story;
            prefabName = Prefab;
            icon = Icon;
            equipMain = EquipMain;
            equipSub = EquipSub;
            skinCount = SkinCount;
            SkillIDs.CopyTo(skillIDs, 0);
            SkillIcons.CopyTo(skillIcons, 0);
            // isOwn starts false on every load; HeroCfg.isOwnedHero is what sets it.
            isOwn = false;
        }

        /// <summary>
        /// Unknown item ids give false, and items whose itemType is not 1 give true. For itemType
        /// 1, subType 1 needs equipMain to equal the item's equipType, subType 2 defers to
        /// IsMatchSub on the packed equipSub, and any other subType gives false.
        /// </summary>
        public bool canBeUseItem(int itemID)
        {
            StorageItem _storageItem = StorageItemCfg.Instance().getStorageItem(itemID);
            if (_storageItem != null)
            {
                if (_storageItem.itemType == 1)
                {
                    if (_storageItem.subType == 1)
                    {
                        if (equipMain == _storageItem.equipType)
                        {
                            return true;
                        }
                        else
                        {        
                            return false;        
                        }
                    }
                    else if (_storageItem.subType == 2)
                    {
                        return IsMatchSub(equipSub, _storageItem.equipType);
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// equipSub packs up to four two-digit decimal codes, and bitArray is used only for its
        /// length of four. Group i is the value divided by 100 to the power i, mod 100: 30512
        /// yields 12, 5, 3 and 0, so equipType 5 matches.
        /// </summary>
        private bool IsMatchSub(int heroEquipSub, int equipType)
        {
            int[] bitArray = { 0xFF, 0xFF00, 0xFF0000, 0x7F000000 };
            for (int i = 0; i < bitArray.Length; ++i)
            {
                int subCanUse = 0;
                if (i == 0)
                {
                    subCanUse = heroEquipSub % 100;
                }
                else
                {
                    subCanUse = (heroEquipSub - heroEquipSub % (int)Math.Pow(100.0f, i)) / (int)Math.Pow(100.0f, i) % 100;
                }
					
                if (subCanUse == equipType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Index 2 gives Skin2, 3 gives Skin3, and every other index gives Normal, including 0 and
        /// values of 7 or more.
        /// </summary>
        public string getSkinSuffix(int index)
        {
            if (index <= 0 || index >= skinSuffix.Length)
            {
                return skinSuffix[1];
            }
            return skinSuffix[index];
        }

        public string GetName()
        {
            // Text ids are consecutive per hero: hero 1 reads 922, hero 2 reads 923.
            return StringImport.GetText(922 + id - 1);
        }

        public string GetStory()
        {
            // Story texts follow the same scheme starting at 939: hero 3 reads 941.
            return StringImport.GetText(939 + id - 1);
        }

        /// <summary>
        /// Only an owned hero with a known PlayerHero reports a quality. The player-equip id in
        /// slot 1 resolves to a PlayerEquip, whose equipID resolves to the item config, and any
        /// missing link returns 0.
        /// </summary>
        public int GetMainEquipQuality()
        {
            if (isOwn == true)
            {
                PlayerHero playerHero = PlayerHeroManager.Instance().getHero(id);
                if (playerHero != null)
                {
                    int equipID = playerHero.GetEquip(PlayerHero.equipIndex1);
                    PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(equipID);
                    if (playerEquip != null)
                    {
                        StorageItem equipConfig = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
                        if (equipConfig != null)
                        {
                            return equipConfig.quality;
                        }
                    }
                    return 0;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// index is the one-based talent slot, so 1 reads talents[0], and values outside 1 to 4
        /// throw. The slot's stat name picks a field of the TalentCfg for level, and a name that is
        /// not listed returns 0; if LevelMgr gives null, any listed name throws.
        /// </summary>
        public float GetAttrUnitValue(int index, int level)
        {
            TalentCfg talentCfg = LevelMgr.Instance().GetTalentCfg(level);
            string strTalent = talents[index - 1];
            switch (strTalent)
            {
                case "hp":
                    return talentCfg.hp;
                case "mp":
                    return talentCfg.mp;
                case "atk":
                    return talentCfg.atk;
                case "speed":
                    return talentCfg.speed;
                case "restore":
                    return talentCfg.restore;
                case "atkSpeed":
                    return talentCfg.atkSpeed;
                case "allDef":
                    return talentCfg.allDef;
                case "skillCryBuff_SkillTime":
                    return talentCfg.unknow1;
                case "mp_resume":
                    return talentCfg.mpResume;
                case "magic_def":
                    return talentCfg.magicDef;
                case "NormalShootArrow_attackRange":
                    return talentCfg.attackRange;
                case "mp_zs":
                    return talentCfg.unknow2;
                case "mp_lr":
                    return talentCfg.unknow3;
                case "cd_fs":
                    return talentCfg.unknow4;
                default:
                    return 0; //should not goes here
            }
        }
    }
    /// <summary>
    /// 英雄配置类.
    /// </summary>
    public class HeroCfg
    {
        static HeroCfg s = null;
        private Hashtable allHeroTable;//all hero config .the key is heroID not index of the array
        /// <summary>
        /// Holds one HeroAttribute per loaded hero, also keyed by hero id.
        /// </summary>
        private Hashtable lstHeroAttr;

        private HeroCfg()
        {
            allHeroTable = new Hashtable();
            lstHeroAttr = new Hashtable();
        }

        public static HeroCfg Instance()
        {
            if (s == null)
            {
                s = new HeroCfg();
            }
            return s;
        }

        public void Unitial()
        {
			
        }

        public void initAllHeroCfg(int[] heroID, string[] heroName, int[] heroAttack, int[] heroDefend, int[] heroSpeed, int[] heroWeaponType, int[] heroEquipSub1, int[] heroEquipSub2, int[] heroEquipSub3, int[] heroJob
            , int[] heroGoldcost, int[] heroGemcost, string[] heroBackgroundStory, string[] heroPrefab, string[] head, int[] equipMain, int[] equipSub, int[] skinCount)
        {
        }

        public Hero getHero(int heroID)
        {
            if (heroID <= 0)
            {
                return null;
            }

            // A Hashtable indexer returns null for a missing key, so unknown ids give null rather
            // than throwing.
            return (Hero)allHeroTable[heroID];
        }

        public HeroAttribute GetHeroAttr(int heroID)
        {
            if (heroID <= 0)
            {
                return null;
            }

            return lstHeroAttr[heroID] as HeroAttribute;
        }

        /// <summary>
        /// 重新计算所有英雄的属性值.
        /// </summary>
        public void ReCalAllHeroAttrValue()
        {
            // Ids are walked from 1 to the number of loaded heroes, so this relies on ids being
            // consecutive from 1; with ids 1, 2 and 5 loaded, hero 5 is not recalculated.
            for (int heroID = 1; heroID <= HeroCfg.Instance().getHeroCount(); ++heroID)
            {
                HeroAttribute hLst = GetHeroAttr(heroID);
                if (hLst != null)
                {
                    hLst.ReCalAttrValue();
                }
            }
        }

        public int getHeroCount()
        {
            return allHeroTable.Count;
        }

        /// <summary>
        /// Besides answering whether the id is loaded, this marks the matching Hero as owned. It
        /// scans the values one by one even though the keys equal the ids.
        /// </summary>
        public bool isOwnedHero(int heroID)
        {
            IDictionaryEnumerator it = allHeroTable.GetEnumerator();
            while (it.MoveNext())
            {
                if (((Hero)it.Value).id == heroID)
                {
                    ((Hero)it.Value).isOwn = true;
                    return true;
                }
            }

            return false;
        }

        #region 1 parse excel
        public bool OpenHeroCfgCSVFile()
        {
            UnityEngine.TextAsset tr = K17Tools.Load("data/hero") as UnityEngine.TextAsset;

            bool bFirstLine = true;

            string tex = tr.text;
            tex = tex.Replace("\r\n", "\n");
            string[] strLines = tex.Split('\n');
            // Reading stops at the first empty line, and the first line is a header.
            for (int lineIndex = 0; lineIndex < strLines.Length && strLines[lineIndex] != string.Empty; ++lineIndex)
            {
                string[] str;

                str = strLines[lineIndex].Split(',');

                if (bFirstLine)
                {
                    bFirstLine = false;
                }
                else
                {
                    try
                    {
                        int index = 0;
                        // Columns begin with id, name, attack, defend, speed, weapon type, three
                        // equip sub codes, job, gold cost and gem cost.
                        int id = K17Tools.int_Parse(str[index++]);
                        string name = str[index++];
                        int attack = K17Tools.int_Parse(str[index++]);
                        int defend = K17Tools.int_Parse(str[index++]);
                        int speed = K17Tools.int_Parse(str[index++]);
                        int weaponType = K17Tools.int_Parse(str[index++]);
                        int equipSub1 = K17Tools.int_Parse(str[index++]);
                        int equipSub2 = K17Tools.int_Parse(str[index++]);
                        int equipSub3 = K17Tools.int_Parse(str[index++]);
                        int job = K17Tools.int_Parse(str[index++]);
                        int goldcost = K17Tools.int_Parse(str[index++]);
                        int gemcost = K17Tools.int_Parse(str[index++]);
                        //p2新设定 
                        gemcost = 150 * id;
                        goldcost = 15000 * id;
                        // Four talent columns follow the costs, then story, prefab, icon, the main
                        // and sub equip codes and the skin count.
                        string[] talents = new string[4];
                        for (int i = 0; i < talents.Length; ++i)
                        {
                            talents[i] = str[index++];
                        }
                        string story = str[index++];
                        string prefab = str[index++];
                        string Icon = str[index++];
                        int Equip1 = K17Tools.int_Parse(str[index++]);
                        int Equip2 = K17Tools.int_Parse(str[index++]);
                        int SkinCount = K17Tools.int_Parse(str[index++]);


                        // The last two columns are underscore-separated lists. Exactly the first
                        // five entries are used, and a list with fewer than five throws and ends
                        // the load.
                        string[] strSkillIDs = str[index++].Split('_');
                        int[] skillIDs = new int[5];

                        string[] strSkillIcons = str[index++].Split('_');
                        int[] skillIncons = new int[5];

                        for (int i = 0; i < 5; ++i)
                        {
                            skillIDs[i] = K17Tools.int_Parse(strSkillIDs[i]);
                            skillIncons[i] = K17Tools.int_Parse(strSkillIcons[i]);
                        }

                        // Each row creates a Hero and a HeroAttribute under the same id, which
                        // GetHeroAttr and ReCalAllHeroAttrValue rely on.
                        Hero new_entry = new Hero();
                        new_entry.init(id, name, attack, defend, speed, weaponType, equipSub1, equipSub2, equipSub3, job,
                        goldcost, gemcost, talents, story, prefab, Icon, Equip1, Equip2, SkinCount,
                        skillIDs, skillIncons);

                        // Hashtable.Add throws on a repeated key, so a duplicate id ends the load
                        // through the catch.
                        allHeroTable.Add(id, new_entry);

                        HeroAttribute _ha = new HeroAttribute();
                        _ha.heroID = id;
                        lstHeroAttr.Add(id, _ha);
                    }
                    catch (Exception e)
                    {
                        // Returns false and keeps the rows loaded before the failing one.
                        UnityEngine.Debug.Log("hero.csv error " + e.StackTrace);
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion
    }

    /// <summary>
    /// 玩家英雄.
    /// </summary>
    public class PlayerHero
    {
        /// <summary>
        /// Slot numbers are one-based; GetEquip and SetEquip return 0 for any other index or ignore
        /// it.
        /// </summary>
        public const int equipIndex1 = 1;
        public const int equipIndex2 = 2;
        public const int equipIndex3 = 3;
        public const int equipIndex4 = 4;

        public const int battleItemIndex1 = 1;
        public const int battleItemIndex2 = 2;

        public const int ornaIndexRing = 1;
        public const int ornaIndexNecklace = 2;
        public const int ornaIndexEarring = 3;
        public const int ornaIndexSeal = 4;

        public const int MaxHeroLvl = 45;

        public enum SkinQuality
        {
            White = 1,
        }

        public int heroID;
        public int level;
        public int exp;
        public int maxExp;
        /// <summary>
        /// Each slot holds a player-equip id that is looked up through PlayerEquipManager, with 0
        /// meaning empty.
        /// </summary>
        public int equip1; //pe
        public int equip2; //pe
        public int equip3; //pe
        public int equip4; //pe
        public int talent1;
        public int talent2;
        public int talent3;
        public int talent4;
        public int battleItem1;//itemID
        public int battleItem2;//itemID
        public int mapProgress;
        public int curSkin;
        /// <summary>
        /// Bit n-1 is set once the bonus of map n has been claimed; see isGotBonus.
        /// </summary>
        public int mapBonus;

        public int armorLevel;//护甲等级
        public int ornament1;//装备1
        public int ornament2;//装备2
        public int ornament3;//装备3
        public int ornament4;//装备4 
        /// <summary>
        /// Nonzero entries mark owned skins; setSkinArray ignores indexes outside 0 to 6, and
        /// isHaveSkin reads them as not owned.
        /// </summary>
        private int[] skinArray = new int[7];

        public PlayerHero()
        {
        }

        /// <summary>
        /// armorLevel is always reset to 1 and the four ornaments to 0, whatever the hero had
        /// before; skinArray is left as it was.
        /// </summary>
        public void init(int id, int lvl, int heroExp, int heroMaxExp, int heroEquip1, int heroEquip2, int heroEquip3, int heroEquip4, int heroTalent1, int heroTalent2, int heroTalent3,
        int heroTalent4, int heroBattleItem1, int heroBattleItem2, int heroMapProgress, int heroCurSkin, int heroMapBonus)
        {
            heroID = id;
            level = lvl;
            exp = heroExp;
            maxExp = heroMaxExp;
            equip1 = heroEquip1;
            equip2 = heroEquip2;
            equip3 = heroEquip3;
            equip4 = heroEquip4;
            talent1 = heroTalent1;
            talent2 = heroTalent2;
            talent3 = heroTalent3;
            talent4 = heroTalent4;
            battleItem1 = heroBattleItem1;
            battleItem2 = heroBattleItem2;
            mapProgress = heroMapProgress;
            curSkin = heroCurSkin;
            mapBonus = heroMapBonus;

            armorLevel = 1;
            ornament1 = 0;
            ornament2 = 0;
            ornament3 = 0;
            ornament4 = 0;
        }

        public int getRemainTalentPoint()
        {
            // One point per level above 1: level 10 with talents 3, 2, 1 and 0 leaves 9 - 6 = 3.
            // The result is negative if the spent points exceed level - 1.
            return level - 1 - (talent1 + talent2 + talent3 + talent4);
        }

        /// <summary>
        /// One-based like the talent fields; any other index returns 0.
        /// </summary>
        public int getTalentValue(int index)
        {
            int _v = 0;
            switch (index)
            {
                case 1:
                    _v = talent1;
                    break;
                case 2:
                    _v = talent2;
                    break;
                case 3:
                    _v = talent3;
                    break;
                case 4:
                    _v = talent4;
                    break;
            }

            return _v;
        }

        /// <summary>
        /// 判断天赋是否可以重置
        /// </summary>
        /// <returns></returns>
        public bool canBeRetrained()
        {
            return talent1 + talent2 + talent3 + talent4 > 0;
        }

        public void setSkinArray(int index, int skin)
        {
            if (index < 0 || index >= skinArray.Length)
                return;
            skinArray[index] = skin;
        }

        public bool isHaveSkin(int index)
        {
            if (index < 0 || index >= skinArray.Length)
                return false;
            return skinArray[index] == 0 ? false : true;
        }

        /// <summary>
        /// mapIndex is one-based, so map 3 tests bit value 4. C# masks the shift count to five
        /// bits, so mapIndex 0 tests the sign bit.
        /// </summary>
        public bool isGotBonus(int mapIndex)
        {
            int fixData = 1 << (mapIndex - 1);
            if ((mapBonus & fixData) == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Setting a bit that is already set changes nothing, so a repeated claim leaves mapBonus
        /// the same.
        /// </summary>
        public void SetHeroMapBonus(int mapIndex)
        {
            int fixData = 1 << (mapIndex - 1);
            mapBonus = mapBonus | fixData;
        }

        /// <summary>
        /// Checks maps 1 to 9 in order and returns the first whose bit is clear and whose number is
        /// below the page reached by mapProgress, or 0 if none. With page 3 reached and mapBonus 1,
        /// map 1 is already claimed, so map 2 is returned.
        /// </summary>
        public int GetFirstUnGotMapBonus()
        {
            for (int i = 0; i < 9; ++i)
            {
                if (((mapBonus & (1 << i)) == 0) && (MapDataMgr.GetMapPageByProgress(mapProgress) > i + 1))
                {
                    return i + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// 有相同的武器.
        /// </summary>
        /// <returns>The have same type weapon.</returns>
        /// <param name="itemID">Item ID.</param>
        public int GetHaveSameTypeWeapon(int itemID)
        {
            // Scans slots 2 to 4 only and returns the first slot whose equipped item shares the
            // equipType of itemID, or whose player-equip id no longer resolves; 0 means no such
            // slot. itemID must resolve to a config, because its equipType is read whenever a slot
            // is filled.
            int ret = 0;
            StorageItem curData = StorageItemCfg.Instance().getStorageItem(itemID);
            for(int i = PlayerHero.equipIndex2; i <= PlayerHero.equipIndex4; ++i)
            {
                int peID = GetEquip(i);
                if(peID != 0)
                {                
                    PlayerEquip pe = PlayerEquipManager.Instance().getPlayerEquip(peID);
                    if(pe != null)
                    {
                        StorageItem equipCfg = StorageItemCfg.Instance().getStorageItem(pe.equipID);
                        if(equipCfg.equipType == curData.equipType)
                        {
                            ret = i;
                            break;
                        }
                    }
                    else
                    {
                        ret = i;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Only indexes 1 and 2 exist; other indexes read 0, and SetBattleItem drops writes to
        /// them.
        /// </summary>
        public int GetBattleItem(int index)
        {
            int item = 0;
            switch (index)
            {
                case battleItemIndex1:
                    item = battleItem1;
                    break;
                case battleItemIndex2:
                    item = battleItem2;
                    break;
            }
            return item;
        }

        public void SetBattleItem(int index, int itemID)
        {
            switch (index)
            {
                case battleItemIndex1:
                    battleItem1 = itemID;
                    break;
                case battleItemIndex2:
                    battleItem2 = itemID;
                    break;
            }
        }

        /// <summary>
        /// Returns the player-equip id, not the item id; resolve it through PlayerEquipManager and
        /// then resolve equipID through StorageItemCfg.
        /// </summary>
        public int GetEquip(int index)
        {
            int playerEquip = 0;
            switch (index)
            {
                case equipIndex1:
                    playerEquip = equip1;
                    break;
                case equipIndex2:
                    playerEquip = equip2;
                    break;
                case equipIndex3:
                    playerEquip = equip3;
                    break;
                case equipIndex4:
                    playerEquip = equip4;
                    break;
            }
            return playerEquip;
        }

        public void SetEquip(int index, int equip)
        {
            switch (index)
            {
                case equipIndex1:
                    equip1 = equip;
                    break;
                case equipIndex2:
                    equip2 = equip;
                    break;
                case equipIndex3:
                    equip3 = equip;
                    break;
                case equipIndex4:
                    equip4 = equip;
                    break;
            }
        }

        /// <summary>
        /// Unlike GetHaveSameTypeWeapon, this checks all four slots including slot 1 and returns
        /// the equipped PlayerEquip itself. playerEquip and each equipped item's config must be
        /// non-null.
        /// </summary>
        public PlayerEquip GetSameEquip(PlayerEquip playerEquip)
        {
            StorageItem checkEquip = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
            for (int i = equipIndex1; i <= equipIndex4; ++i)
            {
                PlayerEquip equip = PlayerEquipManager.Instance().getPlayerEquip(GetEquip(i));
                if (equip != null)
                {
                    StorageItem haveEquip = StorageItemCfg.Instance().getStorageItem(equip.equipID);
                    if (checkEquip.equipType == haveEquip.equipType)
                    {
                        return equip;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Icon names are hskin, the hero id, an underscore and the skin number: hero 4 wearing
        /// skin 2 gives hskin4_2, and isDefault forces skin 1.
        /// </summary>
        public string GetSkinIcon(bool isDefault)
        {
            if (isDefault)
            {
                return "hskin" + heroID + "_1";
            }

            return "hskin" + heroID + "_" + curSkin;
        }

        public static string GetSkinIcon(int heroID, int skin)
        {
            return "hskin" + heroID + "_" + skin;
        }

        /// <summary>
        /// Clears only the first slot holding that player-equip id; the break leaves any later
        /// duplicate in place.
        /// </summary>
        public void PlayerEquipInit(int playerEquip)
        {
            int _equip = 0;
            for (int i = PlayerHero.equipIndex1; i <= PlayerHero.equipIndex4; ++i)
            {
                _equip = GetEquip(i);
				
                if (_equip == playerEquip)
                {
                    SetEquip(i, 0);
                    break;
                }
            }
        }

        /// <summary>
        /// Ornament slots are one-based, in the order ring, necklace, earring, seal; any other
        /// index reads 0, and SetOrnament ignores it.
        /// </summary>
        public int GetOrnament(int index)
        {
            int ornament = 0;
            switch (index)
            {
                case ornaIndexRing:
                    ornament = ornament1;
                    break;
                case ornaIndexNecklace:
                    ornament = ornament2;
                    break;
                case ornaIndexEarring:
                    ornament = ornament3;
                    break;
                case ornaIndexSeal:
                    ornament = ornament4;
                    break;
            }
            return ornament;
        }

        public void SetOrnament(int index, int ornaID)
        {
            switch (index)
            {
                case ornaIndexRing:
                    ornament1 = ornaID;
                    break;
                case ornaIndexNecklace:
                    ornament2 = ornaID;
                    break;
                case ornaIndexEarring:
                    ornament3 = ornaID;
                    break;
                case ornaIndexSeal:
                    ornament4 = ornaID;
                    break;
            }
        }

        /// <summary>
        /// An index outside the skin array counts as not owned and so returns Make; Unlock is never
        /// returned here.
        /// </summary>
        public byte GetFashionState(int fashionIndex)
        {
            if (isHaveSkin(fashionIndex) == false)
            {
                return HeroData.HeroFashionState_Make;
            }
            else
            {
                return HeroData.HeroFashionState_Own;
            }
        }

        /// <summary>
        /// 能装备饰品吗.
        /// </summary>
        /// <returns><c>true</c>, if use ornament was caned, <c>false</c> otherwise.</returns>
        /// <param name="ornaID">饰品ID.</param>
        public byte CanEquipOrnament(int ornaID)
        {
            // Only a found ornament whose level is above the hero's level gives
            // OrnaCanUse_LvlShort; an unknown ornament id passes as OrnaCanUse_Success.
            byte ret = ArmorData.OrnaCanUse_Success;
            PlayerOrna po = OrnamentMgr.Instance().GetPlayerOrna(ornaID);
            ArmorCfg armorCfg = HeroArmorMgr.Instance().GetHeroArmor(armorLevel);
            if (po != null)
            {
                if (level < po.level)
                {
                    ret = ArmorData.OrnaCanUse_LvlShort;
                }
            }
	
            return ret;
        }
    }

    /// <summary>
    /// 天赋数据.
    /// </summary>
    public struct PotenData
    {
        public int heroId;
        public string jobName;
        public string icon;
        public int level;
        public int potenCur;
        public int potenMax;

        /// <summary>
        /// A struct constructor must assign every field, which this one does; PotenData values are
        /// copied on assignment.
        /// </summary>
        public PotenData(int id, string jobname, string icon, int level, int potenCur, int potenMax)
        {
            heroId = id;
            jobName = jobname;
            this.icon = icon;
            this.level = level;
            this.potenCur = potenCur;
            this.potenMax = potenMax;
        }
    }
}
