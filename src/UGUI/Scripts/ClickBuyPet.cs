/*
 * Stores a pet ID through setPetID and getPetID. A click while enabled fetches the shop UI
 * instance from Message.Client.
 */
using UnityEngine;
using MessageBoxSpace;
using Config;

public class ClickBuyPet : MonoBehaviour 
{
	private int petID = 0;
	
	public void setPetID(int id)
	{
		petID = id;
	}
	
	public int getPetID()
	{
		return petID;
	}
	
	private void Start()
	{	
	}
	
	private void Update()
	{
	}
	
	private void OnClick() 
	{
		if (enabled) 
		{
			UIShopUpdate tmpPurchaseUpdate = Message.Client.getShopUIInstance();
		}
	}
}
