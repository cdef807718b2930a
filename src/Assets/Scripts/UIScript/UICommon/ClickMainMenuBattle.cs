/*
 * Forwards a UI click on its object to Message.Net.LoadMain when the component is enabled and
 * trigger is OnClick; hover and press events are received and checked against the other trigger
 * values but act on nothing.
 */
using UnityEngine;

public class ClickMainMenuBattle : MonoBehaviour {
	public Trigger trigger;

	
	void Start () {
	    
	}
	
	void Update () {
	    
	}
	
	void BattleClick()
	{
		Message.Net.LoadMain();
	}




	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if (isOver && (trigger == Trigger.OnMouseOver))
			{
			}
			
			if (!isOver && (trigger == Trigger.OnMouseOut))
			{
			}
		}
	}
	
	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if (isPressed && trigger == Trigger.OnPress)
			{
			}
			
			if (!isPressed && trigger == Trigger.OnRelease)
			{
			}
		}
	}
	
	void OnClick ()
	{
	    if (enabled && trigger == Trigger.OnClick) {
			BattleClick();
		}
	}
	
	public enum Trigger
	{
	    OnClick,
	    OnMouseOver,
	    OnMouseOut,
	    OnPress,
	    OnRelease,
	}
	
}
