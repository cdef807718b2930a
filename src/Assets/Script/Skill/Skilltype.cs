/*
 * Declares AddComFun, a string-to-Component delegate, plus the ActionWay, AIType and CallSkillMod
 * enums.
 */
using UnityEngine;

public delegate UnityEngine.Component AddComFun(string str);

public enum ActionWay{
	start = 1,
	end,
	action
};

public enum AIType{
    None = 0,
	Attack = 1,
};

public enum CallSkillMod{
	onDamage = 0,
	onEnd,
	onStart,
	onTime,
	onCustom,
};
