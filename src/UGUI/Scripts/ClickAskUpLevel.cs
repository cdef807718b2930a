/*
 * Only the OnClick trigger value acts. A click sends askHeroAddLevel for the selected hero with
 * the value 5.
 */
using UnityEngine;
using Message;

public class ClickAskUpLevel : MonoBehaviour 
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public Trigger trigger = Trigger.OnClick;
	
	private void Start()
	{	
	}
	
	private void Update()
	{
	}
	
	private void OnClick() 
	{
		if (enabled && trigger == Trigger.OnClick) 
		{
			Server.askHeroAddLevel(Client.getSelectedHeroID(), 5);
		}
	}
}
