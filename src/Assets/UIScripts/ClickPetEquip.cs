/*
 * Forwards a click to the storage UI's EquipPet when the component is enabled, trigger is OnClick
 * and the storage UI exists; otherwise it does nothing.
 */
using UnityEngine;
using Message;

public class ClickPetEquip : MonoBehaviour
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

	void OnClick ()
	{
		if(! enabled)
		{
			return ;
		}

		if(trigger == Trigger.OnClick)
		{
			UIStorageUpdate uiInstance = Message.Client.getStorageUIInstance () ;
			if(uiInstance == null)
			{
				return ;
			}						
			uiInstance.EquipPet () ;
		}	
	}
}
