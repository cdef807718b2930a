/*
 * Describes one hero's skin attributes. attrs[skin − 1] lists the type/value pairs that skin
 * grants, and attrCount counts the non-zero types across all skins. CombineAttr folds these
 * together with the skins the owned hero has into per-type totals in allAttrInfos. GetAllAttrs
 * flattens them into display lines, and id serves as the hero id for ownership lookups.
 */
using UnityEngine;
using System.Collections;

namespace Config
{
    public class SkinAttr
    {
        /// <summary>
        /// Type 0 marks an empty entry and is skipped everywhere.
        /// </summary>
        public const int SkinAttrType_Null = 0;
        /// <summary>
        /// 附加攻击力
        /// </summary>
        public const int SkinAttrType_AtkFixedAdd = 1; 

        public const int SkinAttrType_AtkPerAdd = 2;
        public const int SkinAttrType_AtkTalentAdd = 3;
        /// <summary>
        /// 附加生命
        /// </summary>
        public const int SkinAttrType_HpFixedAdd = 4; 

        public const int SkinAttrType_HpPerAdd = 5;
        public const int SkinAttrType_HpTalentAdd = 6;
        /// <summary>
        /// 附加体力值每秒恢复
        /// </summary>
        public const int SkinAttrType_MpRecoverAdd = 7;
        /// <summary>
        /// 附加体力值上限
        /// </summary>
        public const int SkinAttrType_MpMaxValueAdd = 8;
        /// <summary>
        /// 附加移动速度
        /// </summary>
        public const int SkinAttrType_SpeedAdd = 9;
        /// <summary>
        /// 附加暴击
        /// </summary>
        public const int SkinAttrType_Crit = 10;

        public int id;
        public Attr[][] attrs;
        public int attrCount;
        public struct Attr
        {
            /// <summary>
            /// 属性类型
            /// </summary>
            public int type;
            /// <summary>
            /// 属性值
            /// </summary>
            public int value;
        }

        public struct SkinInfo
        {
            public int value;
            public bool isActive;
        }

        public class AttrSumInfo
        {
            public int type;
            /// <summary>
            /// 已解锁皮肤属性总计
            /// </summary>
            public int sumValue;

            /// <summary>
            /// One slot per skin, indexed by skin − 1; skins that lack the type keep value 0 and
            /// isActive false.
            /// </summary>
            public SkinInfo[] infos;
        }

        /// <summary>
        /// Maps type to AttrSumInfo; rebuilt on each CombineAttr call.
        /// </summary>
        public Hashtable allAttrInfos = new Hashtable();
        public SkinAttr()
        {

        }

        public void Init(int ID, Attr[][] Attrs, int AttrCount)
        {
            id = ID;
            this.attrs = Attrs;
            this.attrCount = AttrCount;
        }


        public void CombineAttr()
        {
            PlayerHero playerCurHeroAttr = Config.PlayerHeroManager.Instance().getHero(this.id);
            this.allAttrInfos.Clear();
            for (int i = 0; i < this.attrs.Length; i++)
            {
                for (int j = 0; j < this.attrs[i].Length; j++)
                {
                    // A skin counts only if the hero is owned and has skin i + 1; an unowned hero
                    // makes every sum 0.
                    bool isActive = (playerCurHeroAttr != null) && playerCurHeroAttr.isHaveSkin(i + 1);
                    int type = this.attrs[i][j].type;
                    if (type != 0)
                    {
                        if (this.allAttrInfos.Contains(type))
                        {
                            AttrSumInfo attr = this.allAttrInfos[type] as AttrSumInfo;
                            if (isActive)
                            {
                                attr.sumValue += this.attrs[i][j].value;
                            }
                            // If one skin lists the same type twice, both add to sumValue but
                            // infos keeps the later value.
                            attr.infos[i].value = this.attrs[i][j].value;
                            attr.infos[i].isActive = isActive;
                        }
                        else
                        {
                            // Example: type 4 with 100 on owned skin 1 and 200 on unowned skin 3
                            // ends with sumValue 100, infos[0] {100, true} and infos[2] {200,
                            // false}.
                            AttrSumInfo attr = new AttrSumInfo();
                            attr.type = type;
                            if (isActive)
                            {
                                attr.sumValue = this.attrs[i][j].value;
                            }
                            else
                            {
                                attr.sumValue = 0;
                            }
                            this.allAttrInfos.Add(type, attr);

                            attr.infos = new SkinInfo[this.attrs.Length];
                            attr.infos[i].value = this.attrs[i][j].value;
                            attr.infos[i].isActive = isActive;
                        }
                    }
                }
            }
        }

        public int GetAttrCount(int index)
        {
            int val = 0;
            // index is a 1-based skin. Returns the row length when its first entry is set,
            // otherwise 0, including for out-of-range indexes. The length also counts any type-0
            // entries after the first.
            if (index > 0 && index <= this.attrs.Length && this.attrs[index - 1][0].type != 0)
            {
                val = this.attrs[index - 1].Length;
            }

            return val;
        }

        public struct AttrInfo
        {
            public string attrDesc;
            public bool isOwn;
        }

        public AttrInfo[] GetAllAttrs(PlayerHero playerHero, int selectFashion, ref int startIndex, ref int attrCount)
        {            
            // Sized by the field attrCount. Inside this method the ref parameter of the same name
            // shadows the field, so the assignment below writes the caller's variable.
            AttrInfo[] info = new AttrInfo[this.attrCount];

            int index = 0;
            for (int i = 0; i < this.attrs.Length; i++)
            {
                if (selectFashion == (i + 1))
                {
                    // Flat position of the selected skin's first line. With 2 entries on skin 1
                    // and 1 on skin 2, selectFashion 2 gives startIndex 2 and attrCount 1. If
                    // selectFashion is not a valid skin, both refs stay unchanged.
                    startIndex = index;                    
                }

                int count = 0;
                for (int j = 0; j < this.attrs[i].Length; j++)
                {
                    if (this.attrs[i][j].type != 0)
                    {
                        // Text id is 753 plus the attribute type, formatted with the value; type 4
                        // reads text 757.
                        string attrDesc = string.Format(StringImport.GetText(753 + this.attrs[i][j].type), this.attrs[i][j].value);
                        info[index].attrDesc = attrDesc;
                        if (playerHero == null)
                        {
                            info[index].isOwn = false;
                        }
                        else
                        {
                            info[index].isOwn = playerHero.isHaveSkin(i + 1);
                        }
                        index++;
                        count++;
                    }
                }

                if (selectFashion == (i + 1))
                {
                    attrCount = count;
                }
            }

            return info;
        }
    }
}
