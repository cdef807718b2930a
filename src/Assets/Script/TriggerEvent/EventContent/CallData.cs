/*
 * Declares CallFWay, whose values start at 4: begine, upDate and end.
 */
using UnityEngine;

public enum CallFWay
{
	begine = 4,
	upDate = 5,
	end = 6,
};
