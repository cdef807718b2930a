/// <summary>
/// Logical combination modes for trigger checks: or, and, not.
/// </summary>
public enum TriggerEventType
{
    logic_or,
    logic_and,
    logic_not,
}
