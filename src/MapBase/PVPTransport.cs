/// <summary>
/// Transport kinds starting at 1: Normal is 1, Trigger 2.
/// </summary>
public enum PVPTransportType
{
    Normal = 1,
    Trigger,
}
