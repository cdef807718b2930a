/// <summary>
/// Weapon kinds, equipment slots numbered 1 to 5, and effect hand choice where leftelHand aliases
/// LeftHand.
/// </summary>
public enum WeaponType
{
	sword,//劍
	axe,//斧頭
	magic_wand,//魔法長杖
	bow,//弓
	dagger,//匕首
	shield,
}
public enum WeaponPlace
{
    main_Wepon = 1,
	Secondary_one = 2,
    Secondary_two = 3,
    boot = 4,
	anger = 5,
}
public enum WeponEffectBipChoose
{
    LeftHand = 0,
    RightHand,
    Both,
    leftelHand = LeftHand,
}
