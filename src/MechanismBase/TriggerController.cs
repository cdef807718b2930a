/// <summary>
/// Trigger roles: message sender (0) or message taker (1).
/// </summary>
public enum TriggerType
{
    Msg_sender=0,
    Msg_taker,
}
