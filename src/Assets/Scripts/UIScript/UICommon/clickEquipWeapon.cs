/*
 * On click with the OnClick trigger, asks the storage UI to equip the selected weapon; nothing
 * happens without a storage UI.
 */
using UnityEngine;

public class clickEquipWeapon : MonoBehaviour {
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

			storageUI.EquipWeapon();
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
