/*
 * Carries one death event: killer, killed object, a skill power value and a PVP flag.
 */
using UnityEngine;
public class DeathInfo {
	public GameObject m_Killer;
	public GameObject m_BeKill;
	public int m_SkillPower;
	public bool m_ISPVP;

	public DeathInfo(GameObject Killer, GameObject Bekill, int SkillPower, bool PVPFlag)
	{
		m_Killer = Killer;
		m_BeKill = Bekill;
		m_SkillPower = SkillPower;
		m_ISPVP = PVPFlag;
	}
}
