/// <summary>
/// Text popup state with a single value, Absorb, equal to 0.
/// </summary>
public enum TextState
{
	Absorb = 0,
}
