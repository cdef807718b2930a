/// <summary>
/// Row indices 0 to 9 of fields in a PVP map info table.
/// </summary>
public enum PVPMapInfoTableLine 
{
	MapTypeLine = 0,
	MapNameLine = 1,
	MapIConLine = 2,
	MapLimit_MinLine = 3,
	MapLimit_MaxLine = 4,
	MapDescribeLine = 5,
	MapPrize_Exp_MinLine = 6,
	MapPrize_Exp_MaxLine = 7,
	MapPrize_Gold_MinLine = 8,
	MapPrize_Gold_MaxLine = 9,
}
