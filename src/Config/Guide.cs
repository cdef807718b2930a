/*
 * Holds one row of the guide table and tests it against the player: GetIsReachCondition compares
 * the row's map-progress and hero-level thresholds with the maxima that PlayerHeroManager reports.
 */
namespace Config
{
	public class GuideCfg 
	{
		public int id;
		public int initState;
		public string moviePre;
		public string uiPre;
		public int mapPorgress;
		public int heroLvl;
		public int state;
		public string icon;
		public int expendState;
		
		public GuideCfg()
		{

		}
		 
		public void Init(int ID, int InitState, string MoviePre, string UIPre, int MapProgress, int HeroLvl, string Icon)
		{	
			id = ID;
			initState =InitState;
			moviePre = MoviePre;
			uiPre = UIPre;
			heroLvl = HeroLvl;
			mapPorgress = MapProgress;
			icon = Icon;
			expendState = 0;
		}
		
		public bool GetIsReachCondition()
		{
			int mapLvl = PlayerHeroManager.Instance().GetMaxHeroLevel();
			int maxLevel = PlayerHeroManager.Instance().GetMaxMapProgress();
			bool ret = false;
			// Progress must be strictly below the maximum, while the hero level may equal it;
			// mapPorgress 3 against a maximum of 3 fails.
			if(mapPorgress < maxLevel && heroLvl <= mapLvl)
			{
				ret = true;
			}
			return ret;
		}
		
		public void SetExpendState(int offsetIndex)
		{
		}
	}
}
