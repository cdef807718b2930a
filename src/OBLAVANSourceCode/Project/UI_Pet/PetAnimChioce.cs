/// <summary>
/// Two numbered values, feed 1 and level-up 2, naming a pet animation.
/// </summary>
public enum PetAnimChioce
{
	PetFeedAnim = 1,
	PetLvlUpAnim = 2,
}
