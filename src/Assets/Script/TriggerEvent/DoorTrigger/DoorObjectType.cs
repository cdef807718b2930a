/*
 * Declares DoorObjectType with two values, Door as 0 and Mechanism as 1.
 */
using UnityEngine;

public enum DoorObjectType{
	Door = 0,
	Mechanism,
};
