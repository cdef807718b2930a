/// <summary>
/// Names AinmeState.AINME_IDEL as the alive state.
/// </summary>
public static class PowerState
{
    public const AinmeState Alive = AinmeState.AINME_IDEL;
}
