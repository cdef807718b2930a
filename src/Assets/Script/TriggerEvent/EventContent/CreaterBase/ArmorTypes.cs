/*
 * Declares ArmorTypes with five consecutive values, heavy as 0 through elite as 4.
 */
using UnityEngine;

public enum ArmorTypes
{
	heavy = 0,
	light,
	cloth,
	hero,
	elite
};
