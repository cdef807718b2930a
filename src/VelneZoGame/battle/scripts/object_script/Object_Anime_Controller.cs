/// <summary>
/// Comparison terms greater or smaller, and object belonging categories.
/// </summary>
public enum term
{
	GreaterThan,
	SmallerThan
}
public enum belong
{
	loot,
	powerUP,
	Pet,
	Stuff,
}
