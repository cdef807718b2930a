/*
 * Holds only constants: guide states numbered 0 to 4, guide indexes numbered 1 to 17, a preference
 * key prefix and a maximum count.
 */
using UnityEngine;

namespace Config
{
    public class GuideSysCfg
    {
        public const int GuideState_Null        = 0;
        public const int GuideState_Movie       = 1;
        public const int GuideState_Twon        = 2;
        public const int GuideState_UI          = 3;
        public const int GuideState_Complete    = 4;

        public const string GuidePrefsKeyPrefix = "GuideLocalState";
        /// <summary>
        /// GuideMaxCount is 8, the same value as GuideIndex_Pet, so indexes 9 to 17 lie above it.
        /// </summary>
        public const int GuideMaxCount          = 8; // 如果调整新手引导顺序,则考虑需不需要调整此值

        public const int GuideIndex_FirstBattle = 1;
        public const int GuideIndex_Storage     = 2;
        public const int GuideIndex_Tavern      = 3;
        public const int GuideIndex_SecondBattle= 4;
        public const int GuideIndex_Quest       = 5;
        public const int GuideIndex_Armor       = 6;
        public const int GuideIndex_Team        = 7;
        public const int GuideIndex_Pet         = 8;
        public const int GuideIndex_Daily       = 9;
        public const int GuideIndex_Pool        = 10;
        public const int GuideIndex_Challenge   = 11;
        public const int GuideIndex_Treasure    = 12;
        public const int GuideIndex_Rune        = 13;
        public const int GuideIndex_Arena       = 14;
        public const int GuideIndex_WorldBoss   = 15;
        public const int GuideIndex_Nightmare   = 16;
        public const int GuideIndex_Offline      = 17;
    }
}
