/// <summary>
/// Holds enum values for the friend pages and the guide steps; FRIEND_BUTT_SUM equals FRIEND_BLOCK,
/// both 4.
/// </summary>
public class Global
{
    public enum FriendPageIndex
    {
        FRIEND_FRIENDS = 1,
        FRIEND_GIFT = 2,
        FRIEND_INVITE = 3,
        FRIEND_BLOCK = 4,
        FRIEND_BUTT_SUM = 4,
    }

    public enum GuideStep
    {
        STEP_MENU_FUNUI = 2,
        STEP_SUM = 4,
    }
}
