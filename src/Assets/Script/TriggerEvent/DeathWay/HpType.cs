/*
 * Declares HpType; hp_Elite aliases hp_Elite_normal, so both equal 4.
 */
using UnityEngine;
/// <summary>
/// hp倾向
/// </summary>
public enum HpType
{
	hp_normal,
	hp_lower,
	hp_tank,
	hp_Summon,
	hp_Elite_normal,
	hp_Elite_lower,
	hp_Elite_tank,
	hp_Elite_Summon,
	hp_Boss,
	hp_WB,
	hp_WE,
	hp_Elite = hp_Elite_normal
}
