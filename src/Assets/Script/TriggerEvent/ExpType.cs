using UnityEngine;
/// <summary>
/// exp倾向
/// </summary>
public enum ExpType
{
	/// <summary>
	/// No explicit numbers: exp_normal is 0 and exp_Boss is 4.
	/// </summary>
	exp_normal,
	exp_Summon,
	exp_Elite,
	exp_Elite_Summon,
	exp_Boss
}
