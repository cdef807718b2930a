/*
 * Loads the online reward rows from data/onlineBonus on first use. Each row's state comes from two
 * shared values in ChargeGiftUpdate: a bit mask of claimed rewards and the accumulated online
 * time. The manager's queries walk the rows in file order and ask each one for its state, so no
 * state is cached here.
 */
using System.Collections;

namespace Config
{
    /// <summary>
    /// 在线奖励 (data/onlineBonus).
    /// </summary>
    public class OnlineBonusCfg
    {
        public const byte BonusState_NotReach = 0;
        public const byte BonusState_CanGet = 1;
        public const byte BonusState_Got = 2;

        public int index;
        public int accuTime;
        public int packageID;

        public byte GetBonusState()
        {
            // Bit index - 1 marks the reward as claimed: index 3 tests bit 2 (value 4). A claimed
            // reward reports Got even after its time has passed.
            if ((ChargeGiftUpdate.userGotOnlineBonusCount & (1 << (index - 1))) != 0)
            {
                return BonusState_Got;
            }
            if (ChargeGiftUpdate.GetOnlineTime() >= accuTime)
            {
                return BonusState_CanGet;
            }
            return BonusState_NotReach;
        }
    }

    public class OnlineBonusMgr
    {
        private static OnlineBonusMgr s;
        private ArrayList lstOnlineBonus;

        private OnlineBonusMgr()
        {
            lstOnlineBonus = new ArrayList();
            OpenOnlineBonusCSVFile();
        }

        public static OnlineBonusMgr Instance()
        {
            if (s == null)
            {
                s = new OnlineBonusMgr();
            }
            return s;
        }

        public OnlineBonusCfg GetOnlintBonus(int index)
        {
            // Uses the 0-based row position, not the index column.
            if (index < 0 || index >= lstOnlineBonus.Count)
            {
                return null;
            }
            return lstOnlineBonus[index] as OnlineBonusCfg;
        }

        public bool HaveOnlineReward()
        {
            foreach (OnlineBonusCfg bonus in lstOnlineBonus)
            {
                if (bonus.GetBonusState() == OnlineBonusCfg.BonusState_CanGet)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsAllOnlineRewardGot()
        {
            // An empty list counts as all got.
            foreach (OnlineBonusCfg bonus in lstOnlineBonus)
            {
                if (bonus.GetBonusState() != OnlineBonusCfg.BonusState_Got)
                {
                    return false;
                }
            }
            return true;
        }

        // 距离下一个在线奖励的秒数，0 表示没有要等的
        public int GetCountDownTime()
        {
            // Returns the wait for the first not-reached row in file order, which is the nearest
            // one only if rows ascend by accuTime. Example: accuTime 300 with 120 seconds online
            // gives 180.
            foreach (OnlineBonusCfg bonus in lstOnlineBonus)
            {
                if (bonus.GetBonusState() == OnlineBonusCfg.BonusState_NotReach)
                {
                    return bonus.accuTime - ChargeGiftUpdate.GetOnlineTime();
                }
            }
            return 0;
        }

        public bool OpenOnlineBonusCSVFile()
        {
            UnityEngine.TextAsset csvFile = K17Tools.Load("data/onlineBonus") as UnityEngine.TextAsset;
            if (csvFile == null)
            {
                return false;
            }
            lstOnlineBonus.Clear();
            string[] strRows = csvFile.text.Replace("\r\n", "\n").Split('\n');
            // Columns are index, accuTime and packageID. The header is skipped, the first empty
            // row ends the load, and a bad row aborts it with earlier rows kept.
            for (int i = 1; i < strRows.Length && strRows[i] != string.Empty; ++i)
            {
                string[] strTemps = strRows[i].Split(',');
                try
                {
                    OnlineBonusCfg bonus = new OnlineBonusCfg();
                    bonus.index = K17Tools.int_Parse(strTemps[0]);
                    bonus.accuTime = K17Tools.int_Parse(strTemps[1]);
                    bonus.packageID = K17Tools.int_Parse(strTemps[2]);
                    lstOnlineBonus.Add(bonus);
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.Log("onlineBonus.csv error " + err.StackTrace);
                    return false;
                }
            }
            return true;
        }
    }
}
