using UnityEngine;

/// <summary>
/// Holds two object references and a type value; Start and Update do nothing.
/// </summary>
public class PVPbuttonRes : MonoBehaviour {

	public GameObject MainObj;
	public GameObject SecObj;
	public int ResType = 1;

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
