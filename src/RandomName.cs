/*
 * Builds random character names by joining a prefix, a middle part and a suffix drawn from per-sex
 * lists. OpenRandomNameCsvFile fills the male lists from one CSV asset and then calls
 * OpenRandomNameFCsvFile to fill the female lists, so loading the male file loads both.
 * GetRandomName picks a sex at random, then picks one entry from each of that sex's three lists
 * independently.
 */
namespace Config
{
    //根据性别获得随机名称--男或者女
    public class RandomNameMgr
    {
        private static RandomNameMgr s;
        //名称的前缀信息--男
        private System.Collections.ArrayList preNameM;
        //名称的中间信息--男
        private System.Collections.ArrayList midNameM;
        //名称的后缀信息--男
        private System.Collections.ArrayList sufNameM;
        //名称的前缀信息--女
        private System.Collections.ArrayList preNameF;
        //名称的中间信息--女
        private System.Collections.ArrayList midNameF;
        //名称的后缀信息--女
        private System.Collections.ArrayList sufNameF;
        //前缀名称--数组
        private string[] prefixNames = new string[26];
        //中间名称--数组
        private string[] middleNames = new string[26];
        //后缀名称--数组
        private string[] suffixNames = new string[26];
        private RandomNameMgr()
        {
            preNameM = new System.Collections.ArrayList();
            midNameM = new System.Collections.ArrayList();
            sufNameM = new System.Collections.ArrayList();
            preNameF = new System.Collections.ArrayList();
            midNameF = new System.Collections.ArrayList();
            sufNameF = new System.Collections.ArrayList();
        }
        //获取实例
        public static RandomNameMgr Instance()
        {
            if (null == s)
                s = new RandomNameMgr();
            return s;
        }

        //生成随机名称
        public string GetRandomName()
        {
            //UnityEngine.Random运行时期的随机
            int sex = UnityEngine.Random.Range(1, 3);
            //前缀名
            int pre = 0;
            //中间
            int mid = 0;
            //后缀
            int suf = 0;
            string name = string.Empty;
            // With integer arguments UnityEngine.Random.Range excludes the maximum, so sex is
            // always 1 or 2 and exactly one branch runs.
            if (1 == sex)
            {
                // The three parts are chosen independently, so 10 prefixes, 8 middles and 5
                // suffixes give 400 possible male names. The lists must be loaded first: with an
                // empty list, Range(0, 0) returns 0 and reading element 0 throws.
                pre = UnityEngine.Random.Range(0, preNameM.Count);
                mid = UnityEngine.Random.Range(0, midNameM.Count);
                suf = UnityEngine.Random.Range(0, sufNameM.Count);
                name = (string)preNameM[pre] + (string)midNameM[mid] + (string)sufNameM[suf];
            }
            else if (2 == sex)
            {
                pre = UnityEngine.Random.Range(0, preNameF.Count);
                mid = UnityEngine.Random.Range(0, midNameF.Count);
                suf = UnityEngine.Random.Range(0, sufNameF.Count);
                name = (string)preNameF[pre] + (string)midNameF[mid] + (string)sufNameF[suf];
            }
            return name;
        }
        //打开随机名称文件，男
        public bool OpenRandomNameCsvFile()
        {
            UnityEngine.TextAsset csvFile = K17Tools.Load("data/RandomName") as UnityEngine.TextAsset;
            if (null == csvFile)
                return default(bool);

            string fileText = csvFile.text;

            // Windows换行符是\r\n，Mac换行符是\n，这里把Windows的换行符转成Mac的换行符
            fileText = fileText.Replace("\r\n", "\n");
            string[] strRows = fileText.Split('\n');
            {
                string[] strTemps;
                // Row 0 is a header. Each later row supplies one prefix, one middle and one suffix
                // in columns 0 to 2, and reading stops at the first empty row.
                for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
                {
                    strTemps = strRows[i].Split(',');
                    try
                    {
                        int idx = 0;
                        preNameM.Add(strTemps[idx++]);
                        midNameM.Add(strTemps[idx++]);
                        sufNameM.Add(strTemps[idx++]);
                    }
                    catch (System.Exception err)
                    {
                        // A row with fewer than three fields throws and ends loading with false,
                        // and the female file is then not loaded. Entries added before the failure
                        // stay, possibly including only part of the bad row.
                        UnityEngine.Debug.Log("RandomName.csv error " + err.StackTrace);
                        return default(bool);
                    }
                }
            }
            // The female lists load as part of this call. The bool it returns is not passed on, so
            // this method reports true whatever that load returned.
            OpenRandomNameFCsvFile();
            return true;
        }
        //打开随机名称文件，女
        public bool OpenRandomNameFCsvFile()
        {
            UnityEngine.TextAsset csvFile = K17Tools.Load("data/RandomNameF") as UnityEngine.TextAsset;
            if (null == csvFile)
                return default(bool);

            string fileText = csvFile.text;

            // Windows换行符是\r\n，Mac换行符是\n，这里把Windows的换行符转成Mac的换行符
            fileText = fileText.Replace("\r\n", "\n");
            string[] strRows = fileText.Split('\n');
            {
                string[] strTemps;
                // Uses the same row layout, header skip and stop-at-empty-row rule as the male
                // file.
                for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
                {
                    strTemps = strRows[i].Split(',');
                    try
                    {
                        int idx = 0;
                        preNameF.Add(strTemps[idx++]);
                        midNameF.Add(strTemps[idx++]);
                        sufNameF.Add(strTemps[idx++]);
                    }
                    catch (System.Exception err)
                    {
                        UnityEngine.Debug.Log("RandomNameF.csv error " + err.StackTrace);
                        return default(bool);
                    }
                }
            }
            return true;
        }
    }
}
