/*
 * Loads the hero level table (data/level) and the per-point talent table (data/talent) into lists
 * the first time the singleton is requested. Both are kept in file order. GetLevelCfg and
 * GetTalentCfg pick rows by position and clamp out-of-range levels. TalentCfg.GetTalentValue maps
 * each hero talent name to an attribute code and sums the points spent times the unit value for
 * the matching talents. In each CSV, row 0 is a header, reading stops at the first empty row, and
 * a malformed row ends the load with earlier rows kept.
 */
using System.Collections;

namespace Config
{
    /// <summary>
    /// 英雄等级配置 (data/level).
    /// </summary>
    public class LevelCfg
    {
        public int level;
        public int exp;
        public int hp;
        public int mp;
        public int atk;
        /// <summary>
        /// Fixed at five slots, and the loader reads exactly this many entrust columns per row, so
        /// changing the length changes the CSV layout it expects.
        /// </summary>
        public int[] entrustExps = new int[5];
        public int offLineExp;

        // 悬赏难度(1-5)对应的经验
        public int GetEntrustExp(int type)
        {
            // type is 1-based: type 3 reads entrustExps[2], while 0 or 6 yields 0 instead of
            // throwing.
            if (type < 1 || type > entrustExps.Length)
            {
                return 0;
            }
            return entrustExps[type - 1];
        }
    }

    /// <summary>
    /// 天赋每点的属性值 (data/talent).
    /// </summary>
    public class TalentCfg
    {
        public int level;
        public float hp;
        public float mp;
        public float atk;
        public float speed;
        public float restore;
        public float atkSpeed;
        public float allDef;
        public float mpResume;
        public float magicDef;
        public float attackRange;
        public float unknow1;
        public float unknow2;
        public float unknow3;
        public float unknow4;

        // 天赋名对应的属性类型 (与道具效果表的attrType一致)
        int GetAttrType(string talent)
        {
            // Any name not listed here, including a spelling variant, falls through to 0.
            switch (talent)
            {
                case "atk":
                    return 1;
                case "atkSpeed":
                    return 2;
                case "hp":
                    return 17;
                case "mp":
                    return 18;
                case "magic_def":
                    return 21;
                case "mp_resume":
                    return 22;
                case "allDef":
                    return 23;
                case "speed":
                    return 24;
                default:
                    return 0;
            }
        }

        // 英雄加在某属性上的天赋值
        public float GetTalentValue(Hero hero, PlayerHero playerHero, int attrType)
        {
            if (hero == null || playerHero == null)
            {
                return 0;
            }
            float value = 0;
            // Talent slots are 1-based for getTalentValue and GetAttrUnitValue, so i runs from 1
            // to Length and the array is indexed at i - 1. Example: with talents {"atk","hp"} and
            // attrType 17, only slot 2 adds anything: its points times slot 2's unit value at this
            // row's level.
            for (int i = 1; i <= hero.talents.Length; ++i)
            {
                if (GetAttrType(hero.talents[i - 1]) == attrType)
                {
                    value += playerHero.getTalentValue(i) * hero.GetAttrUnitValue(i, level);
                }
            }
            return value;
        }
    }

    public class LevelMgr
    {
        /// <summary>
        /// Created on the first Instance() call, which is also when both CSV files are read.
        /// </summary>
        private static LevelMgr s;
        private ArrayList lstLevel;
        private ArrayList lstTalent;

        /// <summary>
        /// The load results are ignored. A failed load leaves its list empty or partial, and
        /// lookups then return null or clamp to the rows that did load.
        /// </summary>
        private LevelMgr()
        {
            lstLevel = new ArrayList();
            lstTalent = new ArrayList();
            OpenLevelCSVFile();
            OpenTalentCSVFile();
        }

        public static LevelMgr Instance()
        {
            if (s == null)
            {
                s = new LevelMgr();
            }
            return s;
        }

        /// <summary>
        /// Selects by row position, not by the level column: level n reads the nth data row. With
        /// 60 rows, level 0 reads row 1 and level 99 reads row 60. Returns null only when nothing
        /// loaded.
        /// </summary>
        public LevelCfg GetLevelCfg(int level)
        {
            if (lstLevel.Count == 0)
            {
                return null;
            }
            if (level < 1)
            {
                level = 1;
            }
            if (level > lstLevel.Count)
            {
                level = lstLevel.Count;
            }
            return lstLevel[level - 1] as LevelCfg;
        }

        /// <summary>
        /// Uses the same clamping as GetLevelCfg, applied to the talent rows.
        /// </summary>
        public TalentCfg GetTalentCfg(int level)
        {
            if (lstTalent.Count == 0)
            {
                return null;
            }
            if (level < 1)
            {
                level = 1;
            }
            if (level > lstTalent.Count)
            {
                level = lstTalent.Count;
            }
            return lstTalent[level - 1] as TalentCfg;
        }

        /// <summary>
        /// Returns null when the asset is missing or is not a TextAsset. CRLF is folded to LF so
        /// rows keep no trailing '\r'. A final newline leaves an empty last row, which the loaders
        /// treat as the end.
        /// </summary>
        static string[] ReadRows(string path)
        {
            UnityEngine.TextAsset csvFile = K17Tools.Load(path) as UnityEngine.TextAsset;
            if (csvFile == null)
            {
                return null;
            }
            return csvFile.text.Replace("\r\n", "\n").Split('\n');
        }

        public bool OpenLevelCSVFile()
        {
            string[] strRows = ReadRows("data/level");
            if (strRows == null)
            {
                return false;
            }
            // Cleared only after the asset is found, so a missing file keeps the previous rows.
            lstLevel.Clear();
            // Row 0 is the header. Reading stops at the first empty row, so any rows after a blank
            // line are ignored.
            for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
            {
                string[] strTemps = strRows[i].Split(',');
                try
                {
                    // Eleven columns in order: level, exp, hp, mp, atk, five entrust exps, offline
                    // exp. A short row throws on the index and lands in the catch.
                    int idx = 0;
                    LevelCfg cfg = new LevelCfg();
                    cfg.level = K17Tools.int_Parse(strTemps[idx++]);
                    cfg.exp = K17Tools.int_Parse(strTemps[idx++]);
                    cfg.hp = K17Tools.int_Parse(strTemps[idx++]);
                    cfg.mp = K17Tools.int_Parse(strTemps[idx++]);
                    cfg.atk = K17Tools.int_Parse(strTemps[idx++]);
                    for (int j = 0; j < cfg.entrustExps.Length; ++j)
                    {
                        cfg.entrustExps[j] = K17Tools.int_Parse(strTemps[idx++]);
                    }
                    cfg.offLineExp = K17Tools.int_Parse(strTemps[idx++]);
                    lstLevel.Add(cfg);
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.Log("level.csv error " + err.StackTrace);
                    // Aborts the whole load on the first bad row; rows added before it stay in the
                    // list.
                    return false;
                }
            }
            return true;
        }

        public bool OpenTalentCSVFile()
        {
            string[] strRows = ReadRows("data/talent");
            if (strRows == null)
            {
                return false;
            }
            lstTalent.Clear();
            for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
            {
                string[] strTemps = strRows[i].Split(',');
                try
                {
                    // Fifteen columns: level as an int, then fourteen floats in field order.
                    int idx = 0;
                    TalentCfg cfg = new TalentCfg();
                    cfg.level = K17Tools.int_Parse(strTemps[idx++]);
                    cfg.hp = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.mp = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.atk = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.speed = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.restore = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.atkSpeed = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.allDef = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.mpResume = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.magicDef = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.attackRange = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.unknow1 = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.unknow2 = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.unknow3 = K17Tools.float_Parse(strTemps[idx++]);
                    cfg.unknow4 = K17Tools.float_Parse(strTemps[idx++]);
                    lstTalent.Add(cfg);
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.Log("talent.csv error " + err.StackTrace);
                    return false;
                }
            }
            return true;
        }
    }
}
