/*
 * Declares rank-type and rank-page codes, and a singleton that holds three RankInfo arrays plus
 * the player's own rank values. The arrays start null and the ranks 0 until something assigns
 * them.
 */
using Message;

namespace Config
{
    //排行榜数据
    public class RankData
    {
        //按照公会排行，本期没有
        public const int RankType_Guild = 1;
        //按照个人排行
        public const int RankType_Player = 2;

        //玩家查看排行榜
        //战力排名
        public const int RankPage_Fs = 1;
        //挑战者排名
        public const int RankPage_Challenge = 2;
        //竞技场排名
        public const int RankPage_Arena = 3;

        public RankData()
        {

        }
    }
    public class RankCfg
    {
        public RankCfg()
        {

        }
    }
    public class RankDataMgr
    {

        public Message.RankInfo[] playerFsRanks;
        public Message.RankInfo[] playerChallenge;
        public Message.RankInfo[] playerArena;

        public int selfFsRank;
        public int selfChallengeRank;
        public int selfArenaRank;

        private static RankDataMgr s;

        private RankDataMgr()
        {

        }

        /// <summary>
        /// Lazily created; every caller shares this one instance and its public fields.
        /// </summary>
        public static RankDataMgr Instance()
        {
            if (s == null)
            {
                s = new RankDataMgr();
            }
            return s;
        }
    }
}
