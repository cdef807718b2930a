/*
 * Holds an internal map type list and a per-hero potential record; MessageDelegate adds a
 * parameterless callback.
 */
namespace Message
{
	internal enum MapType
	{
		Normal,
		WorldBoss,
		PVP,
		RushGame,
		FirstBattle,
		None
	}

    public struct playerPotential
    {
        public int heroId;
        public int curPotent;
        public int dailyMaxPotent;
    }

}
namespace MessageDelegate
{
	public delegate void MessageCallBack();
}
