/*
 * Close handler for the equipment box window: destroys the window, then refreshes the storage UI
 * if one exists.
 */
using UnityEngine;

/// <summary>
/// 打开装备宝箱的界面
/// </summary>
public class OperateInOpenEquipBox : MonoBehaviour {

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
	}
}
