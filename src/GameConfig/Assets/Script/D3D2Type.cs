/*
 * Declares D3D2Type with five consecutive values, Head as 0 through DamageText as 4.
 */
using UnityEngine;

public enum D3D2Type
{
	Head = 0,
	OutScreen,
	MainScreen,
	BaseHead,
	DamageText,
};
