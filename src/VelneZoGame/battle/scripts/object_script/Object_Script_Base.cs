/// <summary>
/// Attack kinds with fixed values 0 to 4, and an attribute list starting with Max_HP at 0 that
/// numbers each stat consecutively.
/// </summary>
public enum attackType 
{
	slash = 0,//斬擊
	stab = 1,//刺擊
	magic = 2,//魔法
    hero=3,
    chaos=4,
}
public enum attribute
{  
	Max_HP=0,
	Max_MP,
	HP,
	MP,
	Power,
	AttackSpeed,
	Melee_Defence,
	Remote_Defence,
	Magic_Defence,
	Hp_Resume,
	Mp_Resume,
	Crit_Rate,
	resistance,
	Knockback_rate,
	anti_Knockback,
	shield,
	probability,
	moveMent,
    Swoon,
	Distence,
    Anger,
    Gold,
	AntiInjury,
    Dot,
    DamageReduction,
    pileShield,
    attackPowerUp,
	pointOut,
    DeathAnger,
}
