/// <summary>
/// Hit display kinds; Bonus is 0, PlayerDisappear 1, PlayerAppear 2.
/// </summary>
public enum ShowHitType
{
    Bonus = 0,
    PlayerDisappear = 1,
    PlayerAppear,
}
