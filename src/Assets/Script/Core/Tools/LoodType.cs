/*
 * Declares LootType with two values, NORMAL as 0 and BOSS as 1.
 */
using UnityEngine;

public enum LootType{
	NORMAL = 0,
	BOSS,
}
