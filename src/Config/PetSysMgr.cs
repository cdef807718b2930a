/*
 * Loads pet definitions from data/pet and pet foods from data/petFood into hashtables keyed by id
 * when the singleton is first requested. Pet rows pack several multi-value fields as
 * underscore-separated lists. ParseInts expands these into fixed-size arrays, which are then
 * copied into the pet structs. GetPetCfg and GetPetFood return null for unknown ids.
 * HavePetExpFood checks the food table against the player's item counts.
 */
using System.Collections;
using Message;

namespace Config
{
    public class PetDataCfg
    {
        // 属性药剂：宠物当前属性值每10点一档，每档喂一次需要的药剂数量
        public static int[] PetFoodNeedCount = new int[] { 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6 };
    }

    /// <summary>
    /// 宠物配置 (data/pet) 和宠物食物 (data/petFood).
    /// </summary>
    public class PetSysMgr
    {
        private static PetSysMgr s;
        private Hashtable petCfgTable;
        private Hashtable petFoodTable;

        private PetSysMgr()
        {
            petCfgTable = new Hashtable();
            petFoodTable = new Hashtable();
            // The load results are ignored; a failed file leaves its table empty or partial.
            OpenPetCfgCSVFile();
            OpenPetFoodCSVFile();
        }

        public static PetSysMgr Instance()
        {
            if (s == null)
            {
                s = new PetSysMgr();
            }
            return s;
        }

        public PetCfg GetPetCfg(int petID)
        {
            // Hashtable yields null for a missing key, so an unknown id gives null.
            return petCfgTable[petID] as PetCfg;
        }

        public PetFood GetPetFood(int itemID)
        {
            return petFoodTable[itemID] as PetFood;
        }

        // 玩家有没有经验药剂
        public bool HavePetExpFood()
        {
            // Hashtable order is unspecified, but the result depends only on whether any exp food
            // has a positive count.
            foreach (PetFood food in petFoodTable.Values)
            {
                if (food.type == PetFood.PetFoodType_Exp && PlayerItemManager.getPlayerItemCount(food.id) > 0)
                {
                    return true;
                }
            }
            return false;
        }

        static string[] ReadRows(string path)
        {
            UnityEngine.TextAsset csvFile = K17Tools.Load(path) as UnityEngine.TextAsset;
            if (csvFile == null)
            {
                return null;
            }
            // CRLF is folded to LF so fields at the end of a row carry no '\r'.
            return csvFile.text.Replace("\r\n", "\n").Split('\n');
        }

        static int[] ParseInts(string str, int count)
        {
            string[] strs = str.Split('_');
            int[] values = new int[count];
            // Missing parts stay 0 and extra parts are dropped: "5_7" with count 3 gives {5, 7,
            // 0}.
            for (int i = 0; i < count && i < strs.Length; i++)
            {
                values[i] = K17Tools.int_Parse(strs[i]);
            }
            return values;
        }

        //id,name,icon,type,quality,fire_water_nature,tradeType_gem_honor_bkp_guildPoint,evoTarget1_2_3,evoRate1_2_3,evoMaterial1_..5,evoMatCount1_..5,maxLvl,skill1_..4,skillIcon1_..4
        public bool OpenPetCfgCSVFile()
        {
            string[] strRows = ReadRows("data/pet");
            if (strRows == null)
            {
                return false;
            }
            // Cleared only after the file is found, so a missing file keeps the earlier entries.
            petCfgTable.Clear();
            for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
            {
                string[] str = strRows[i].Split(',');
                try
                {
                    int idx = 0;
                    int id = K17Tools.int_Parse(str[idx++]);
                    string name = str[idx++];
                    string icon = str[idx++];
                    // These are narrowing casts: type and quality keep only the low byte of the
                    // parsed value, and maxLvl keeps the low 16 bits.
                    byte type = (byte)K17Tools.int_Parse(str[idx++]);
                    byte quality = (byte)K17Tools.int_Parse(str[idx++]);

                    int[] v = ParseInts(str[idx++], 3);
                    SPetAttr attrMax = new SPetAttr();
                    attrMax.fire = v[0];
                    attrMax.water = v[1];
                    attrMax.nature = v[2];

                    v = ParseInts(str[idx++], 5);
                    SkinCostType tradeWay = new SkinCostType();
                    tradeWay.type = v[0];
                    tradeWay.gem = v[1];
                    tradeWay.honor = v[2];
                    tradeWay.bkp = v[3];
                    tradeWay.guildPoint = v[4];

                    v = ParseInts(str[idx++], 3);
                    SPetEvoTarget evoTarget = new SPetEvoTarget();
                    evoTarget.target1 = v[0];
                    evoTarget.target2 = v[1];
                    evoTarget.target3 = v[2];

                    // Rates reuse the target struct, so rate n pairs with target n.
                    v = ParseInts(str[idx++], 3);
                    SPetEvoTarget evoRate = new SPetEvoTarget();
                    evoRate.target1 = v[0];
                    evoRate.target2 = v[1];
                    evoRate.target3 = v[2];

                    v = ParseInts(str[idx++], 5);
                    SPetEvoMaterial evoMaterial = new SPetEvoMaterial();
                    evoMaterial.material1 = v[0];
                    evoMaterial.material2 = v[1];
                    evoMaterial.material3 = v[2];
                    evoMaterial.material4 = v[3];
                    evoMaterial.material5 = v[4];

                    // Counts reuse the material struct, so count n pairs with material n.
                    v = ParseInts(str[idx++], 5);
                    SPetEvoMaterial evoMatCount = new SPetEvoMaterial();
                    evoMatCount.material1 = v[0];
                    evoMatCount.material2 = v[1];
                    evoMatCount.material3 = v[2];
                    evoMatCount.material4 = v[3];
                    evoMatCount.material5 = v[4];

                    short maxLvl = (short)K17Tools.int_Parse(str[idx++]);

                    // Unlike ParseInts, skill lists are not padded: fewer than four parts throws
                    // and aborts the load.
                    string[] s1 = str[idx++].Split('_');
                    SPetSkill skills = new SPetSkill();
                    skills.skill1 = s1[0];
                    skills.skill2 = s1[1];
                    skills.skill3 = s1[2];
                    skills.skill4 = s1[3];

                    string[] s2 = str[idx++].Split('_');
                    SPetSkill skillIcons = new SPetSkill();
                    skillIcons.skill1 = s2[0];
                    skillIcons.skill2 = s2[1];
                    skillIcons.skill3 = s2[2];
                    skillIcons.skill4 = s2[3];

                    PetCfg cfg = new PetCfg();
                    cfg.Init(id, name, icon, type, quality, attrMax, tradeWay, evoTarget, evoRate, evoMaterial, evoMatCount, maxLvl, skills, skillIcons);
                    // A repeated id overwrites the earlier row.
                    petCfgTable[id] = cfg;
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.Log("pet.csv error " + err.StackTrace);
                    // Stops at the first bad row; rows stored before it remain.
                    return false;
                }
            }
            return true;
        }

        //itemID,type,exp,consume
        public bool OpenPetFoodCSVFile()
        {
            string[] strRows = ReadRows("data/petFood");
            if (strRows == null)
            {
                return false;
            }
            petFoodTable.Clear();
            // The header row is skipped, and the first empty row ends reading.
            for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
            {
                string[] str = strRows[i].Split(',');
                try
                {
                    PetFood food = new PetFood();
                    food.Init(K17Tools.int_Parse(str[0]), K17Tools.int_Parse(str[1]), K17Tools.int_Parse(str[2]), K17Tools.int_Parse(str[3]));
                    // Keyed by the parsed item id from the first column.
                    petFoodTable[food.id] = food;
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.Log("petFood.csv error " + err.StackTrace);
                    return false;
                }
            }
            return true;
        }
    }
}
