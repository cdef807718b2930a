/*
 * Attaches an effect object to a bone object at its local origin; nothing happens when the bone is
 * missing.
 */
using UnityEngine;

public class AddWeponEffect : MonoBehaviour {

	// Use this for initialization
    public static void Init(GameObject Bip, GameObject Effect)
    {
        if (Bip)
        {
            Effect.transform.parent = Bip.transform;
            Effect.transform.localPosition = Vector3.zero;
        }
	}
}
