/// <summary>
/// Mechanism run modes: once, continuous, or by frequency.
/// </summary>
public enum Mechanism_Type
{
    Once,
    Continue,
    frequency
}
