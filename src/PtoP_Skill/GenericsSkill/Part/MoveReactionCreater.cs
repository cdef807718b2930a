/// <summary>
/// Values follow declaration order: action 0, anti 1, Condition 2.
/// </summary>
public enum Reaction
{
    action,//撞到人物時的角色反應
	anti,//撞到人物角色的反應
	Condition,
}
