/*
 * Holds one hero's combat stats and rebuilds them from level tables, armor level, equipped runes,
 * ornaments, talents and owned skins. ReCalAttrValue does the rebuild. It looks up the owned hero
 * if there is one, reads the level, talent and armor configs, and takes each base field from a
 * fixed value or the level row. It builds each additional field from the two private summing
 * helpers plus talent and skin bonuses. Both helpers scan four slots and also add into a shared
 * four-slot accumulator that the caller passes by reference.
 */
using UnityEngine;

namespace Config
{
    public class HeroAttribute
    {
        /// <summary>
        /// Key that ReCalAttrValue uses to find both the config hero and the owned hero; set it
        /// before recalculating.
        /// </summary>
        public int heroID;
        public int baseDps;							//角色基本攻击力
        public int additionalDps;				//角色額外攻擊力
        public byte dpsType;						//伤害类型
        /// <summary>
        /// After recalculation this holds the hero's equipCoef entry, e.g. 750 for hero id 2.
        /// </summary>
        public int dpsDis;							//伤害距离 远，中，近
        public int baseAtkSpeed;					//攻速基值 
        public float additionalAtkSpeed;				//角色額外攻速
        public int baseHp;							//角色基本生命
        public int additionalHp;						//角色額外生命
        public int armorType;						//护甲类型
        public float allDef;							//角色全体防禦
        public float magicDef;							//角色魔法防禦
        public float soldierDef;						//角色近戰防禦
        public float remoteDef;						//角色远程防禦
        public int baseMp;							//角色基本法力
        public float additionalMp;						//角色額外法力
        public int baseMpRec;						//角色基本法力回复
        public float additionalMpRec;					//角色額外法力回复
        public float baseSpeed;						//角色基本速度
        public float additionalSpeed;					//角色額外速度

        public HeroAttribute()
        {

        }

        /// <summary>
        /// Leaves every base field, additionalAtkSpeed, dpsType and dpsDis as they are.
        /// </summary>
        public void InitAttrs()
        {
            additionalDps = 0;
            additionalHp = 0;
            allDef = 0;
            magicDef = 0;
            soldierDef = 0;
            remoteDef = 0;
            additionalMp = 0;
            additionalMpRec = 0;
            additionalSpeed = 0;
        }

		public void ReCalAttrValue ()
		{
			// One running total per equipment slot (index = slot − 1). Every helper call in this
			// recalculation adds into it, so it mixes all attribute types together.
			float[] attrVals = new float[]{ 0f, 0f, 0f, 0f };	//装备四个位置属性值
			//equip
			int[] equipCoef = new int[] { 250, 750, 750, 600 };	//角色-距离系数，idle=0,melee=1,ranged=2,magic=3
			Hero hero = HeroCfg.Instance ().getHero (heroID);
			
			//level
			int level = 1;
			// Defaults for a hero the player does not own: the level 1 row and armor level 0. All
			// equipment, ornament and skin bonuses are skipped because pHero stays null.
			int armor = 0;
			PlayerHero pHero = PlayerHeroManager.Instance ().getHero (heroID);
			if (pHero != null) {
				level = pHero.level;
				armor = pHero.armorLevel;
			}
			LevelCfg lCfg = LevelMgr.Instance ().GetLevelCfg (level);
			TalentCfg lTCfg = LevelMgr.Instance ().GetTalentCfg (level);
			ArmorCfg aCfg = HeroArmorMgr.Instance ().GetHeroArmor (armor);

			// Flat attack of the item in equipment slot 1, added on top of rune and talent attack;
			// stays 0 without an owned hero or an item there.
			int nDPS = 0;
			if (pHero != null) {
				int equipid = pHero.GetEquip (1);
				PlayerEquip pEquip = PlayerEquipManager.Instance ().getPlayerEquip (equipid);
				if (pEquip != null) {
					nDPS = pEquip.getDPS ();
				}
			}
			
			baseDps = lCfg.atk;									//!基本攻击
			// Each term is cast to int before adding, so fractions drop per term: rune 2.7, talent
			// 1.6 and weapon 10 give 2 + 1 + 10 = 13.
			additionalDps = (int)GetEquipRuneAttrVal (ref attrVals, pHero, 1) + (int)lTCfg.GetTalentValue (hero, pHero, 1) + nDPS;	//!额外攻击
			dpsType = 1;										//基本伤害类型：物理
			dpsDis = equipCoef [hero.id - 1];								//基本伤害距离
			
			baseAtkSpeed = 1;									//!基本攻速，每秒一次
			// Kept as a float sum, unlike attack and life.
			additionalAtkSpeed = GetEquipRuneAttrVal (ref attrVals, pHero, 2) + lTCfg.GetTalentValue (hero, pHero, 2);			//!额外攻速
			
			baseHp = lCfg.hp;									//!基本生命
			int armorHp = 0;
			if (aCfg != null) {
				armorHp = aCfg.hp;
			}
			// Life bonus combines rune type 17, talent type 17, the armor row's life (0 when no
			// armor row exists) and ornament type 17.
			additionalHp = (int)GetEquipRuneAttrVal (ref attrVals, pHero, 17) + (int)lTCfg.GetTalentValue (hero, pHero, 17) + armorHp + (int)GetOrnaAttrVal (ref attrVals, pHero, 17);	//!额外生命
			//恋小魔
			if (pHero != null) {
				// Skin 2 adds a percentage of base plus bonus life so far, in integer math: base
				// 1000, bonus 200 and skin value 10 give 1200 * 10 / 100 = 120 more. It must run
				// after the line above so the percentage includes equipment and armor life.
				if (pHero.isHaveSkin (2)) {
					//入魔时装：生命值百分比加成
					additionalHp += ((baseHp + additionalHp) * SkinAttrMgr.Instance ().GetSkinAttrValue (pHero.heroID, 2, 5)) / 100;
				}
				// Skin 3 adds its attribute type 5 value straight onto attack as a flat number.
				if (pHero.isHaveSkin (3)) {
					additionalDps += SkinAttrMgr.Instance().GetSkinAttrValue(pHero.heroID, 3, 5);
				}
			}
			
			armorType = 1;										//护甲类型：重甲
			// Defence types used here are 23 all damage, 21 magic, 19 melee and 20 ranged. The
			// ornament part is truncated to int; the rune part keeps its fraction.
			allDef = GetEquipRuneAttrVal (ref attrVals, pHero, 23) + (int)GetOrnaAttrVal (ref attrVals, pHero, 23);						//全伤害减少
			magicDef = GetEquipRuneAttrVal (ref attrVals, pHero, 21) + (int)GetOrnaAttrVal (ref attrVals, pHero, 21);					//魔法伤害减少
			soldierDef = GetEquipRuneAttrVal (ref attrVals, pHero, 19) + (int)GetOrnaAttrVal (ref attrVals, pHero, 19);					//近战伤害减少
			remoteDef = GetEquipRuneAttrVal (ref attrVals, pHero, 20) + (int)GetOrnaAttrVal (ref attrVals, pHero, 20);					//远程伤害减少
			
			baseMp = lCfg.mp;									//法力值上限
			// Talent part keeps its fraction here, unlike additionalSpeed below.
			additionalMp = GetEquipRuneAttrVal (ref attrVals, pHero, 18) + lTCfg.GetTalentValue (hero, pHero, 18);						//额外法力，默认为0
			baseMpRec = 6;										//法力恢复，6s 回复1滴。
			additionalMpRec = GetEquipRuneAttrVal (ref attrVals, pHero, 22) + lTCfg.GetTalentValue (hero, pHero, 22);					//额外回复
			
			baseSpeed = 1.0f;									//基本速度
			// Talent part is truncated to int; the rune part keeps its fraction.
			additionalSpeed = GetEquipRuneAttrVal (ref attrVals, pHero, 24) + (int)lTCfg.GetTalentValue (hero, pHero, 24);
			//恋小魔
			if (pHero != null) {
				// Both skin speed bonuses scale by baseSpeed, which is 1.0 here, so they add the
				// raw type 9 value. Owning skins 2 and 3 adds both.
				if (pHero.isHaveSkin (2)) {
					//入魔时装：移动速度加成
					additionalSpeed += baseSpeed * SkinAttrMgr.Instance().GetSkinAttrValue(pHero.heroID,2,9);
				}
				if (pHero.isHaveSkin (3)) {
					additionalSpeed += baseSpeed * SkinAttrMgr.Instance().GetSkinAttrValue(pHero.heroID,3,9);
				}
			}
		}

        //符文属性计算
        //ref float[] attrVals:
        //[0]:Rune[0]符文位置属性值; [1]:Rune[1]符文位置属性值; [2]:Rune[2]符文位置属性值; [3]:Rune[3]符文位置属性值
        private float GetEquipRuneAttrVal(ref float[] attrVals, PlayerHero playerHero, int attrType)
        {
            // Sums one attribute type over every rune in every equipped item. It returns 0 and
            // leaves attrVals untouched when the hero is not owned.
            float attrVal = 0;

            if (playerHero == null)
            {
                return attrVal;
            }

            // Equipment slots and rune sockets are both numbered 1 to 4; a slot whose item the
            // manager cannot find is skipped.
            for (int i = 1; i <= 4; ++i)
            {
                //装备
                PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(playerHero.GetEquip(i));
                if (playerEquip == null)
                {
                    continue;
                }
                //符文
                for (int j = 1; j <= 4; ++j)
                {
                    int runeid = playerEquip.getRune(j);
                    // Rune id 0 marks an empty socket.
                    if (runeid == 0)
                    {
                        continue;
                    }
                    RuneCfg runeCfg = RuneSysMgr.Instance().GetRuneCfg(runeid);
                    if (runeCfg.attrType == attrType)
                    {
                        ItemEffect itemeffect = ItemEffectMgr.Instance().getItemEffect(runeCfg.attr);
                        float _attrval;
                        // Value strings: "12%" keeps only the text before '%', so it counts as 12
                        // just like "12". "1.5" or "1.5%" is parsed as float, anything else as
                        // int.
                        if (itemeffect.attrValue.Contains("%"))
                        {
                            string[] vals = itemeffect.attrValue.Split('%');
                            if (vals[0].Contains("."))
                            {
                                _attrval = K17Tools.float_Parse(vals[0]);
                            }
                            else
                            {
                                _attrval = (float)K17Tools.int_Parse(vals[0]);
                            }
                        }
                        else if (itemeffect.attrValue.Contains("."))
                        {
                            _attrval = K17Tools.float_Parse(itemeffect.attrValue);
                        }
                        else
                        {
                            _attrval = (float)K17Tools.int_Parse(itemeffect.attrValue);
                        }
                        // The same value goes into this slot's total and into the returned sum.
                        attrVals[i - 1] += _attrval;
                        attrVal += _attrval;
                    }
                }
            }

            return attrVal;
        }

        //饰品属性计算
        private float GetOrnaAttrVal(ref float[] attrVals, PlayerHero playerHero, int attrType)
        {
            // Sums one attribute type over the four ornament slots. Each ornament contributes the
            // single effect found through its storage item's equipType, or nothing for a non-owned
            // hero.
            float attrVal = 0;
            if (playerHero == null)
            {
                return attrVal;
            }

            for (int i = 1; i <= 4; i++)
            {
                PlayerOrna playerOrna = OrnamentMgr.Instance().GetPlayerOrna(playerHero.GetOrnament(i));
                if (playerOrna == null)
                {
                    continue;
                }

                StorageItem si = StorageItemCfg.Instance().getStorageItem(playerOrna.id);
                Config.ItemEffect ie = ItemEffectMgr.Instance().getItemEffect(si.equipType);
                // Only one effect per ornament is compared, so an ornament adds to at most one
                // attribute type.
                if (ie.attrType == attrType)
                {
                    float _attrval;
                    // Without '%' the value goes straight to int parsing, with no decimal branch
                    // as in the rune helper.
                    if (ie.attrValue.Contains("%"))
                    {
                        string[] vals = ie.attrValue.Split('%');
                        if (vals[0].Contains("."))
                        {
                            _attrval = K17Tools.float_Parse(vals[0]);
                        }
                        else
                        {
                            _attrval = (float)K17Tools.int_Parse(vals[0]);
                        }
                    }
                    else
                    {
                        _attrval = (float)K17Tools.int_Parse(ie.attrValue);
                    }
                    attrVals[i - 1] += _attrval;
                    attrVal += _attrval;
                }
            }

            return attrVal;
        }
    }
}
