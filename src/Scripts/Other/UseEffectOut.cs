/*
 * Detaches this object from its parent every frame, so it stays at the scene root.
 */
using UnityEngine;

public class UseEffectOut : MonoBehaviour
{
	void Update ()
	{
		transform.parent = null;
	}
}
