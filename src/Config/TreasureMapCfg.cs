/*
 * Parallel static arrays indexed by map kind: kind 0 caps at 3 and refreshes after 14400.
 */
namespace Config
{
    /// <summary>
    /// 寻宝图：三种地图的库存上限和刷新间隔(秒).
    /// </summary>
    public class TreasureMapCfg
    {
        public static int[] Map_MaxCount = new int[] { 3, 2, 1 };
        public static int[] Map_TimeGaps = new int[] { 14400, 21600, 43200 };
    }
}
