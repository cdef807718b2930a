/*
 * On click with the OnClick trigger, asks the storage UI to unequip the selected power item;
 * nothing happens without a storage UI.
 */
using UnityEngine;

using Message;
using Config;
using MessageBoxSpace;

public class clickUnEquipPowerItem : MonoBehaviour {
	public Trigger trigger;
	
	void Start () {
	    
	}
	
	void Update () {
	
	}
	
	void OnClick () {
	    if (enabled && trigger == Trigger.OnClick) {
			UIStorageUpdate storageUI = Message.Client.getStorageUIInstance();

			if( null == storageUI )
				return;

			storageUI.UnEquipPowerItem();
		}
	}
	
	public enum Trigger {
	    OnClick,
	    OnMouseOver,
	    OnMouseOut,
	    OnPress,
	    OnRelease,
	}
	
}
