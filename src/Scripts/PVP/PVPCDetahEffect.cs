/*
 * Declares Init(DeathInfo) with an empty body, so calling it has no effect.
 */
using UnityEngine;

public class PVPCDetahEffect : MonoBehaviour {

	void Init(DeathInfo Info)
	{
	}
}
