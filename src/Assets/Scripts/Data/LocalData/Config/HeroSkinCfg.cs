/*
 * Loads the hero skin cost table from a CSV text asset into a lazily created singleton and serves
 * lookups by row id. OpenSkinCostCSVFile must run before getSkinCost finds anything. Each row
 * becomes a SkinCost holding three skins of four item costs each.
 */
using UnityEngine;
using System.Collections;
using Message;

namespace Config
{
    public class HeroSkinMgr
    {
        private static HeroSkinMgr s;
        private HeroSkinMgr()
        {
            allSkinCostTable = new Hashtable();
        }

        public static HeroSkinMgr Instance()
        {
            if (s == null)
            {
                s = new HeroSkinMgr();
            }

            return s;
        }

        public SkinCost getSkinCost(int id)
        {
            // Returns null when the id was never loaded.
            return allSkinCostTable[id] as SkinCost;
        }

        public bool OpenSkinCostCSVFile()
        {
            TextAsset txt = K17Tools.Load("data/heroSkinCost") as TextAsset;
            string text = txt.text;
            text = text.Replace("\r\n", "\n");
            string[] lines = text.Split('\n');
            for (int i = 1; i < lines.Length && lines[i] != string.Empty; i++)
            {
                string[] data = lines[i].Split(',');
                try
                {
                    int pos = 0;
                    int id = K17Tools.int_Parse(data[pos++]);
                    // After the id a row has 12 cells: skin 1's four costs, then skin 2's, then
                    // skin 3's. Each cell is "itemID_count", e.g. "1001_5" gives item 1001 with
                    // count 5.
                    ItemUnit[][] skinCosts = new ItemUnit[3][];
                    for (int m = 0; m < skinCosts.Length; m++)
                    {
                        skinCosts[m] = new ItemUnit[4];
                        for (int n = 0; n < skinCosts[m].Length; n++)
                        {
                            string str = data[pos++];
                            string[] cost = str.Split('_');
                            skinCosts[m][n] = new ItemUnit();
                            skinCosts[m][n].itemID = K17Tools.int_Parse(cost[0]);
                            skinCosts[m][n].itemCount = K17Tools.int_Parse(cost[1]);
                        }
                    }

                    SkinCost sc = new SkinCost();
                    sc.init(id, skinCosts[0], skinCosts[1], skinCosts[2]);
                    // Hashtable.Add throws on a repeated id, and the catch turns that into a false
                    // result; loading the same file twice therefore fails on its first row.
                    this.allSkinCostTable.Add(id, sc);
                }
                catch (System.Exception ex)
                {
                    // Any bad row stops the load and returns false; rows already added stay in the
                    // table.
                    Debug.Log("heroSkinCost.csv error " + ex.StackTrace);
                    return false;
                }

            }
            return true;
        }

        //----------------------------------------------
		private Hashtable allSkinCostTable;
    }
}
