/*
 * Destroys delObj when this component is destroyed, tying both lifetimes together.
 */
using UnityEngine;

public class AutoDelete : MonoBehaviour
{
	public GameObject delObj;

	void OnDestroy()
	{
		if (delObj != null)
		{
			Destroy(delObj);
			delObj = null;
		}
	}
}
