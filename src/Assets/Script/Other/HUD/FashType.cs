/*
 * Declares FashType with two explicit values, Carter as 0 and Skill as 1.
 */
using UnityEngine;

public enum FashType
{
	Carter = 0,
	Skill = 1,
};
