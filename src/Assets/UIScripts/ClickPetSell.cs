/*
 * When enabled, with an OnClick trigger and an open storage UI, closes the storage UI's opened-pet
 * view, then fetches the player pet matching the selected item ID and returns if there is none.
 */
using UnityEngine;
using Message;
using UnityEngine;
using MessageBoxSpace;
using Config;

public class ClickPetSell : MonoBehaviour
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
	void OnClick()
	{
		if(enabled)
		{
			if(trigger == Trigger.OnClick)
			{
				UIStorageUpdate uiInstance = Message.Client.getStorageUIInstance () ;
				if(uiInstance == null)
				{
					return ;
				}

				uiInstance.OpenedPetClose () ;

				int playerItemID = uiInstance.getSelectedPlayerItemID () ;
                Config.PlayerPet playerPet = Config.PlayerPetManager.Instance().GetPlayerPet(playerItemID);

                if(playerPet == null)
				{
					return ;
				}
			}		
		}
	}
}	
