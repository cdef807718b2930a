/// <summary>
/// PVP map modes, normal and ranked, valued 0 and 1.
/// </summary>
public enum PVPmapType
{
    RankType_Normal,
    RankType_Rank,
}
