/*
 * Answers two offline entrust questions from shared player state: whether the countdown has run
 * out, and how much offline exp the level table grants at the highest hero level.
 */
using Message;

namespace Config
{
    /// <summary>
    /// 离线挂机：倒计时在 PlayerInfo，经验按最高英雄等级查 data/level.
    /// </summary>
    public class OffLineEntrustMgr
    {
        private static OffLineEntrustMgr s;

        private OffLineEntrustMgr()
        {
        }

        public static OffLineEntrustMgr Instance()
        {
            if (s == null)
            {
                s = new OffLineEntrustMgr();
            }
            return s;
        }

        public bool isFinishOfflineEntrust()
        {
            // Below the start level the entrust never counts as finished.
            if (PlayerHeroManager.Instance().GetMaxHeroLevel() < Client.OfflineEntrust_StartLevel)
            {
                return false;
            }
            PlayerInfo playerInfo = Client.getPlayerInfo();
            // Remaining time is the stored time minus whole seconds since the last request. For
            // example, 600 - (750 - 100) = -50, so it is finished.
            int rest = playerInfo.OffLineRestTime - ((int)UnityEngine.Time.realtimeSinceStartup - playerInfo.OffLineExpLastRequestTime);
            return rest <= 0;
        }

        public int getTableOffLineExp()
        {
            LevelCfg levelCfg = LevelMgr.Instance().GetLevelCfg(PlayerHeroManager.Instance().GetMaxHeroLevel());
            if (levelCfg == null)
            {
                return 0;
            }
            return levelCfg.offLineExp;
        }
    }
}
