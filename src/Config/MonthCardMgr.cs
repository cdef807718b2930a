/*
 * Holds the month card status in a single MonthCardData object that the setters update in place.
 * setDate overwrites all three fields, while setHaveBonus changes only the flag.
 */
namespace Config
{
    /// <summary>
    /// 月卡状态 (服务器 sendMonthCardStatus 发送).
    /// </summary>
    public class MonthCardData
    {
        public int status;
        public int restDay;
        public bool haveBonus;
    }

    public class MonthCardMgr
    {
        private static MonthCardMgr s;
        private MonthCardData data;

        private MonthCardMgr()
        {
            data = new MonthCardData();
        }

        public static MonthCardMgr Instance()
        {
            if (s == null)
            {
                s = new MonthCardMgr();
            }
            return s;
        }

        public void setDate(int status, int restDay, bool haveBonus)
        {
            data.status = status;
            data.restDay = restDay;
            data.haveBonus = haveBonus;
        }

        public void setHaveBonus(bool haveBonus)
        {
            data.haveBonus = haveBonus;
        }

        /// <summary>
        /// Returns the shared object, so a caller holding it sees later updates.
        /// </summary>
        public MonthCardData Getdata()
        {
            return data;
        }
    }
}
