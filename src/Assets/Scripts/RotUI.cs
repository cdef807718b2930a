/*
 * Spins its object around the Z axis at 190 degrees per second.
 */
using UnityEngine;
public class RotUI : MonoBehaviour {
	void Update () {
		transform.Rotate(new Vector3(0f, 0f, Time.deltaTime * 190f));
	}
}
