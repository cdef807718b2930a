using UnityEngine;

/// <summary>
/// 采集物的类型
/// </summary>
public enum CollType
{
	money = 0,
	hp,
	mp,
	exp,
	anger,
	box,
	key,
	eatPet,
	/// <summary>
	/// Alias of money, both 0; turning 0 into a name may give either.
	/// </summary>
	gold = money,
}
