using UnityEngine;
using Config;
using Message;

public class ClickPetFrame : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public Trigger trigger ;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Both handlers are empty, so clicks on this frame do nothing here.
	/// </summary>
	void OnClick ()
	{
		
	}	

	void OnDoubleClick ()
	{

	}
}
