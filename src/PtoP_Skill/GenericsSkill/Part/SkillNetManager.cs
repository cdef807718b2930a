/// <summary>
/// Skill network order codes 0 to 3, plus single-value enums for synced animation and state.
/// </summary>
public enum SkillNetOder
{
	PlayFlyEffect = 0,
	PlayExpEffect = 1,
	PlayHitEffect = 2,
	DeletSkill = 3,
}

public enum SynchroAnimeType
{
	SynchroAnime_Save = 0,
}

namespace Message
{
public enum StatAnime
{
	State_SavePeople = 0,
	State_Idel = 1,
}
}

public enum SkillState
{
	normal,sheep,swoon,nothing
}
