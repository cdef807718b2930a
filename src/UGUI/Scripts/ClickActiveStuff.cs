/*
 * On click, opens a confirm/cancel box with button texts 118 and 119. The confirm callback is the
 * storage UI's msgCBFActiveStuff. No box appears without a storage UI.
 */
using UnityEngine;
using Message;
using MessageBoxSpace;
using Config;

public class ClickActiveStuff : MonoBehaviour 
{
	/// <summary>
	/// Written through setItemID and read through getItemID.
	/// </summary>
	private int itemID = 0;
	
	public void setItemID(int id)
	{
		itemID = id;
	}
	
	public int getItemID()
	{
		return itemID;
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
			UIStorageUpdate tmpSUpdate = Client.getStorageUIInstance();
			if(tmpSUpdate == null)
			{
				return;
			}
			
			MessageBox.createConfirmCancelBox(StringImport.GetText(678), StringImport.GetText(286), new MessageBox.MessageCallBack(tmpSUpdate.msgCBFActiveStuff), null, StringImport.GetText(118), StringImport.GetText(119));
		}
	}
}
