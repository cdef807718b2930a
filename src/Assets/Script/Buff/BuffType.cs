/*
 * Three enums; BuffOverlyType alone starts at 1, the others at 0.
 */
using UnityEngine;

public enum BuffType
{
	Buff = 0,
	DeBuff,
	shield,
	summon,
	trigger,
};
public enum BuffUseFor{
	Self = 0,
	Target,
};

public enum BuffOverlyType{
	BuffoverlyType_OneTimeThing = 1,
	BuffoverlyType_RefreshTime = 2,
	BuffoverlyType_Overly = 3,
};
