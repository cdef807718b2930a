/// <summary>
/// Team flags 1 and 2, with AllTeam set apart at 1000.
/// </summary>
public enum PVPTeamFlag
{
    Team_1 = 1,
    Team_2 = 2,
    AllTeam = 1000,
}
