/// <summary>
/// PVP kill announcements from first blood to pentakill, plus stop.
/// </summary>
public enum PVPKillEffect
{
    FirstBlood,
    kill,
    doublekill,
    triplekill,
    quadrakill,
    pentakill,
    stop,
}
