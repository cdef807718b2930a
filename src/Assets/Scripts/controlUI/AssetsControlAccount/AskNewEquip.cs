using UnityEngine;
using Message;
using Config;
using MessageBoxSpace;

/// <summary>
/// 请求最新的装备，新装备或者mark装备屏幕后
/// </summary>
public class AskNewEquip : MonoBehaviour
{
	public int itemID = 0;                     //add new item
	public int hole1 = 0;                      //hole 1~4
	public int hole2 = 0;
	public int hole3 = 0;
	public int hole4 = 0;
	
	public int giftPackID = 0;                 //add new package

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

	void OnClick()
	{
		if(enabled == false)
		{
			return;
		}
		
		// A nonzero itemID takes precedence; otherwise the storage UI's selected item is requested
		// with the four hole values.
		if(itemID != 0)  //add new item
		{
			Server.askNewItem( itemID);
		}
		else
		{
			UIStorageUpdate s = Message.Client.getStorageUIInstance();
			if(s != null)
			{
				int _playerItemID = s.getSelectedPlayerItemID();
				Server.askNewEquip(_playerItemID, hole1, hole2, hole3, hole4);
			}
		}
		
		// Independent of the branch above, so a gift package request can go out with either
		// request.
		if(giftPackID != 0)
		{
			Server.askNewGiftPackage(giftPackID);
		}
	}
}
