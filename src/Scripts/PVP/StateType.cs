/// <summary>
/// Names AinmeState.AINME_ATTACK as the skill state.
/// </summary>
public static class StateType
{
	public const AinmeState SKILL = AinmeState.AINME_ATTACK;
}
