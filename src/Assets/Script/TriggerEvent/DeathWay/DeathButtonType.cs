using UnityEngine;

/// <summary>
/// 死亡时的按钮类型
/// </summary>
public enum DeathButtonType
{
	/// <summary>
	/// UseItem_S is 0, so an unset DeathButtonType field means UseItem_S.
	/// </summary>
	UseItem_S = 0,
	UseItem_L,
	Watch
};
