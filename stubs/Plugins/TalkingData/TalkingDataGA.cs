// Stand-in for TalkingData analytics: TalkingDataGA (plain stand-in, not TalkingData's code; it sends nothing).
public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
    }

    public static void OnEnd()
    {
    }
}
