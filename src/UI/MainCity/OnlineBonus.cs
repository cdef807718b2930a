/*
 * Start, Update and the public RefreshOnlineBonus all have empty bodies.
 */
using UnityEngine;

public class OnlineBonus : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	}
	
	public void RefreshOnlineBonus()
	{
	}
}
