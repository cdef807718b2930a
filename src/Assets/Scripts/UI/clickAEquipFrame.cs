/*
 * An equipment slot on the storage screen; whichFrame is the slot's equip position. A click
 * selects that position and shows its details, but only if the selected hero has something
 * equipped there. A double click asks the storage UI to unequip. With trigger set to anything
 * other than OnClick, the single click does nothing.
 */
using UnityEngine;
using Config;

public class clickAEquipFrame : MonoBehaviour {
    public Trigger trigger;
    public int whichFrame = 1;

    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }
	void Start () 
    {
	}
	
	void Update () {
	}

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick )
        {   
            UIStorageUpdate storageUI = Message.Client.getStorageUIInstance();
            if (storageUI != null)
            {
                PlayerHero playerHero = PlayerHeroManager.Instance().getHero(storageUI.selectedHero);
                if (playerHero != null)
                {
                    bool canView = false;
                    int eqipId = playerHero.GetEquip(whichFrame);
                    // An ID of 0 means the position is empty, so there is nothing to show.
                    if( eqipId != 0)
                    {
                        canView = true;
                    }

                    if (canView)
                    {
                        // A slot value of -1 clears the storage slot selection, so only the equip
                        // position stays selected before both refreshes.
                        storageUI.setSelectedSlot(-1);
                        storageUI.setSelectedEquipPos(whichFrame);
                        storageUI.RefreshStorage();
                        storageUI.RefreshEquipDetail(whichFrame);
                    }
                }
            }

        }
    }

    void OnDoubleClick()
    {
        if (this.enabled)
        {
            UIStorageUpdate storageUI = Message.Client.getStorageUIInstance();
            if( storageUI )
            {
                storageUI.UnEquipWeapon();
            }
        }
    }
}
