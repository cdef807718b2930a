/*
 * Declares CraterPattern with three values: timing 0, trigger 1 and call 2.
 */
using UnityEngine;

public enum CraterPattern{
	timing = 0,
	trigger,
	call,
};
