/*
 * A battle item slot on the storage screen; whichFrame is the slot's position. A click selects
 * that position and refreshes the storage list, the item details and the hero's equip frame. This
 * happens only if the selected hero has a battle item there that the item manager also holds. A
 * double click asks the storage UI to unequip the power item.
 */
using UnityEngine;
using Config;

public class clickAPowerFrame : MonoBehaviour 
{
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
        if (enabled && trigger == Trigger.OnClick)
        {
            UIStorageUpdate storageUI = Message.Client.getStorageUIInstance();
            if (storageUI != null)
            {
                PlayerHero playerHero = PlayerHeroManager.Instance().getHero(storageUI.selectedHero);
                if (playerHero != null)
                {
                    bool canView = false;
                    int eqipId = playerHero.GetBattleItem(whichFrame);
                    // An ID of 0 means no item is set at this position.
                    if (eqipId != 0)
                    {
                        PlayerItem playerItem = PlayerItemManager.Instance().getPlayerItemByID(eqipId);
                        // A nonzero ID is not enough: the item must also exist in the player's
                        // items.
                        if (playerItem != null)
                        {
                            canView = true;
                        }
                    }

                    if (canView)
                    {
                        // A slot value of -1 clears the storage slot selection, so only the power
                        // position stays selected.
                        storageUI.setSelectedSlot(-1);
                        storageUI.setSelectedPowerPos(whichFrame);
                        storageUI.RefreshStorage();
                        storageUI.RefreshPowerDetail(whichFrame);
                        // Unlike the equipment slot, this handler also refreshes the hero equip
                        // frame after selecting.
                        storageUI.refreshHeroEquipFrame();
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
            if ( storageUI )
            {
                // The double click is not gated by trigger, only by enabled.
                storageUI.UnEquipPowerItem();
            }
        }
    }
}
