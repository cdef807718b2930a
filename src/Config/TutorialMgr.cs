/*
 * Loads tutorial entries from the data/tutorial text asset into a lazily created singleton, whose
 * constructor runs the load on first use; GetTutorial then scans the loaded list by id. Only the
 * first comma-separated column of each row is kept, as the entry's id.
 */
using System.Collections;

namespace Config
{
    /// <summary>
    /// 游戏教程条目 (data/tutorial); 标题和内容在字符串表里.
    /// </summary>
    public class Tutorial
    {
        public int id;
    }

    public class TutorialMgr
    {
        private static TutorialMgr s;
        /// <summary>
        /// Holds Tutorial objects in file order; filled only by OpenTutorialCSVFile.
        /// </summary>
        private ArrayList lstTutorial;

        private TutorialMgr()
        {
            lstTutorial = new ArrayList();
            OpenTutorialCSVFile();
        }

        public static TutorialMgr Instance()
        {
            if (s == null)
            {
                s = new TutorialMgr();
            }
            return s;
        }

        public int getTutorialCount()
        {
            return lstTutorial.Count;
        }

        public Tutorial GetTutorial(int id)
        {
            // Linear scan that returns the first match, so a duplicate id later in the file is
            // never reached; an unknown id gives null.
            foreach (Tutorial tr in lstTutorial)
            {
                if (tr.id == id)
                {
                    return tr;
                }
            }
            return null;
        }

        public bool OpenTutorialCSVFile()
        {
            UnityEngine.TextAsset csvFile = K17Tools.Load("data/tutorial") as UnityEngine.TextAsset;
            if (csvFile == null)
            {
                // A missing asset leaves the list as it was, which is empty on the first load.
                return false;
            }
            // Cleared so that a repeated load replaces the entries rather than appending to them.
            lstTutorial.Clear();
            string[] strRows = csvFile.text.Replace("\r\n", "\n").Split('\n');
            // Row 0 is the header; the loop stops at the first empty row, so a blank line ends
            // parsing and any rows after it are dropped.
            for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
            {
                try
                {
                    Tutorial tr = new Tutorial();
                    tr.id = K17Tools.int_Parse(strRows[i].Split(',')[0]);
                    lstTutorial.Add(tr);
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.Log("tutorial.csv error " + err.StackTrace);
                    // A parse failure stops loading, and rows read before the bad one stay in the
                    // list.
                    return false;
                }
            }
            return true;
        }
    }
}
