/// <summary>
/// Popup kinds for anger, skill tips, door opening and PVP events.
/// </summary>
public enum PopupSystem_PopupType
{
	AngerTips,
	SkillTips,
	doorOpen,
	pvpKill,
	PVPKillCrystal,
	PVPBuff,
	angerFull
}
