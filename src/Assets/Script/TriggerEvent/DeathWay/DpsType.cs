/*
 * Declares DpsType; values are implicit, so dps_normal is 0 and dps_WE is 10.
 */
using UnityEngine;

/// <summary>
/// dps倾向
/// </summary>
public enum DpsType
{
	dps_normal,
	dps_higher,
	dps_tank,
	dps_Summon,
	dps_Elite_normal,
	dps_Elite_higher,
	dps_Elite_tank,
	dps_Elite_Summon,
	dps_Boss,
	dps_WB,
	dps_WE
}
