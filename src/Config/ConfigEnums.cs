namespace Config
{
	// EntrustSysMgr.playerEntrust.state: 0 not accepted yet
	public enum EEntrustState
	{
		GOING = 1,
		FINISH = 2,
	}
}
