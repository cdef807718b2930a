/*
 * On click with the OnClick trigger, asks the storage UI to unequip the selected weapon; nothing
 * happens without a storage UI.
 */
using UnityEngine;

using Message;
using Config;
using MessageBoxSpace;

public class clickUnEquipWeapon : MonoBehaviour {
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

			storageUI.UnEquipWeapon();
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
