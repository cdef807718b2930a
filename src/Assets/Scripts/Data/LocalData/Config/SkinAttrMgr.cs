/*
 * Singleton list of SkinAttr rows loaded from a CSV text asset and looked up by 1-based position.
 * OpenSkinAttrCSVFile must run before lookups. UnInit empties the list; loading again without it
 * appends after the existing rows.
 */
using UnityEngine;
using System.Collections;

namespace Config
{
    public class SkinAttrMgr
    {
        private static SkinAttrMgr s;

        private SkinAttrMgr()
        {
            lstSkinAttr = new ArrayList();
        }

        public static SkinAttrMgr Instance()
        {
            if (s == null)
            {
                s = new SkinAttrMgr();
            }

            return s;
        }

        public void UnInit()
        {
            lstSkinAttr.Clear();
        }

        public SkinAttr GetSkinAttr(int id)
        {
            if (id <= 0 || id > lstSkinAttr.Count)
            {
                return null;
            }
            // Position decides the lookup, not the id column: data row n after the header answers
            // id n. HeroAttribute passes hero ids here.
            return lstSkinAttr[id - 1] as SkinAttr;
        }

        public int GetSkinAttrValue(int heroID, int skinID, int attrType)
        {
            int val = 0;
            SkinAttr skinAttr = GetSkinAttr(heroID);
            if (skinAttr != null)
            {
                // skinID must be 1 to 6, because each row stores six skins; a larger value makes
                // the array index throw.
                for (int i = 0; i < skinAttr.attrs[skinID-1].Length; i++)
                {
                    if (skinAttr.attrs[skinID-1][i].type == attrType)
                    {
                        // The last matching entry wins. Returns 0 when the hero has no row or the
                        // skin lacks that type.
                        val = skinAttr.attrs[skinID-1][i].value;
                    }
                }
            }

            return val;
        }

        //BEGIN CSV
        public bool OpenSkinAttrCSVFile()
        {
            int pos = 0;
            int AttrPos = pos + 1;
            TextAsset txt = K17Tools.Load("data/heroSkinAttr") as TextAsset;

            bool b = true;

            string text = txt.text;
            text = text.Replace("\r\n", "\n");
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length && lines[i] != string.Empty; i++)
            {
                string[] data = lines[i].Split(',');
                // The flag skips the first line as a header; reading stops at the first empty
                // line.
                if (b)
                {
                    b = false;
                }
                else
                {
                    try
                    {
                        int id = K17Tools.int_Parse(data[pos]);
                        // Six skin columns follow the id. Each holds entries joined by '-' in the
                        // form "type_value", so "4_100-9_1" gives two entries.
                        SkinAttr.Attr[][] attrs = new SkinAttr.Attr[6][];

                        int sum = 0;
                        for (int m = 0; m < attrs.Length; m++  )
                        {
                            string strAttrs = data[AttrPos + m];
                            string[] attr = strAttrs.Split('-');
                            attrs[m] = new SkinAttr.Attr[attr.Length];
                            for (int n = 0; n < attr.Length; n++)
                            {
                                string[] val = attr[n].Split('_');
                                attrs[m][n].type = K17Tools.int_Parse(val[0]);
                                attrs[m][n].value = K17Tools.int_Parse(val[1]);
                                if (attrs[m][n].type != 0)
                                {
                                    // Only non-zero types count toward attrCount.
                                    sum++;
                                }
                            }
                        }

                        SkinAttr skinAttr = new SkinAttr();
                        skinAttr.Init(id, attrs, sum);
                        lstSkinAttr.Add(skinAttr);
                    }
                    catch (System.Exception ex)
                    {
                        Debug.Log("exp.csv error " + ex.StackTrace);
                        // A bad row stops the load with false; rows read earlier stay in the list.
                        return false;
                    }
                }
            }

            return true;
        }
        //END

        private ArrayList lstSkinAttr;
    }

}
