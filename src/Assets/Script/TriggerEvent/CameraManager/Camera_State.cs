/*
 * Declares Camera_State with two values, FllowState_A as 0 and FllowState_B as 1.
 */
using UnityEngine;

public enum Camera_State{
	FllowState_A = 0,
	FllowState_B
};
