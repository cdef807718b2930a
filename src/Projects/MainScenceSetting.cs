/*
 * Holds an inspector-editable distance of 30 and an angle of 45.
 */
using UnityEngine;

public class MainScenceSetting : MonoBehaviour {
	public float Distance = 30f ;
	public float vAngle= 45;

}
