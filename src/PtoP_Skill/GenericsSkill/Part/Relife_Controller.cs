/// <summary>
/// Ways to pay a Relife cast: item or money.
/// </summary>
public enum Relife_CastWay
{
	CastItem,
	CastMoney,
}
