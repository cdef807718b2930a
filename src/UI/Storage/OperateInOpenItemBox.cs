/*
 * Close and keep handlers for the ordinary box window; each destroys the window, then updates
 * whichever storage and account UIs exist.
 */
using UnityEngine;

/// <summary>
/// 打开普通宝箱的界面
/// </summary>
public class OperateInOpenItemBox : MonoBehaviour {
	
	void Start () {

	}

	void Update () {
	}
		
	private void ClickBtnClose()
	{
		Destroy(gameObject);

		UIStorageUpdate storage = Message.Client.getStorageUIInstance();
		if(storage != null)
		{
			storage.RefreshStorage();
		}

		UIAccountUpdate account = Message.Client.getAccountUIInstance();
		if(account != null)
		{
			//如果打开的是背包里的物品
			if(account.openedID != 0)
			{
				account.RefreshAccountBaseSelf();
			}
			//如果打开的是拍卖行里的物品
			else
			{
				// With openedID 0, the account view is rebuilt through DealAccountBox with its
				// stored dealBoxID.
				account.DealAccountBox(account.dealBoxID);
			}
		}
	}

	/// <summary>
	/// 玩家选择保留已经开出的物品
	/// </summary>
	private void ClickBtnKeep()
	{
		Destroy(gameObject);

		UIStorageUpdate storage = Message.Client.getStorageUIInstance();
		if(storage != null)
		{
			// Type 3 shows the gained item, type 2 only a temporary message, and any other type
			// shows nothing.
			if(UIStorageUpdate.openedID != 0)
			{
				//如果打开的是配置物品宝箱，升星石块
				if(UIStorageUpdate.openedItemType == 3)
				{
					//物品宝箱在配置表中已经指向具体物品ID了
					Message.Client.DisPlayGotItem(UIStorageUpdate.openedID);
				}
				//如果打开的是符文宝箱，符文礼包
				else if(UIStorageUpdate.openedItemType == 2)
				{
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox("opened a rune");
				}
			}
			// Storage is refreshed whatever the opened ID or type.
			storage.RefreshStorage();
		}

		UIAccountUpdate account = Message.Client.getAccountUIInstance();
		if(account != null)
		{
			//如果打开的是背包里的物品
			if(account.openedID != 0)
			{
				Message.Client.DisPlayGotItem(account.openedID);
			}
			// Unlike the close handler, the base view is refreshed even when openedID is 0.
			account.RefreshAccountBaseSelf();
		}
	}
}
