/*
 * Handles a click on an equipment item's sell or destroy button. It looks up the player's
 * equipment by the stored ID, then its config item, and returns quietly if either lookup fails. It
 * then shows a confirm box: for selling, the box shows the item's name and sell price; for
 * destroying, it shows the name. On confirmation it sends the matching server request and closes
 * the "UnlockEquipBox" point box. setPlayerEquipID must be called before a click, and type chooses
 * which operation runs.
 */
using UnityEngine;
using Config;
public class ClickUnlockItemSell : MonoBehaviour
{
    public enum EOpType
    {
        /// <summary>
        /// Explicit values: Type_Sell is 1 and Type_Destroy is 2.
        /// </summary>
        Type_Sell = 1,
        Type_Destroy,
    }
    private int playerEquipID;
    public EOpType type = EOpType.Type_Sell;
    public void setPlayerEquipID(int id)
    {
        playerEquipID = id;
    }
    public int getPlayerEquipID()
    {
        return playerEquipID;
    }
	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

    void OnClick()
    {
        // A disabled component ignores the click, so the button can be switched off without
        // removing it.
        if (enabled)
        {
            PlayerEquip playerEquip = PlayerEquipManager.Instance().getPlayerEquip(getPlayerEquipID());
            if (playerEquip == null)
            {
                return;
            }

            StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(playerEquip.equipID);
            if (storageItem == null)
            {
                return;
            }

            if( type == EOpType.Type_Sell)
            {
                // Text 911 is filled with the item name as {0} and its sell price as {1}.
                string costInfoStr = string.Format(StringImport.GetText(911), storageItem.GetName(), storageItem.sell);
                MessageBoxSpace.MessageBox.createConfirmCancelBox(
                    StringImport.GetText(678),
                    costInfoStr,
                    new MessageBoxSpace.MessageBox.MessageCallBack(msgCBFEquipSell),
                    null,
                    StringImport.GetText(118),
                    StringImport.GetText(119)
                    );
            }
            else if (type == EOpType.Type_Destroy)
            {
                string costInfoStr = string.Format(StringImport.GetText(432), storageItem.GetName());
                MessageBoxSpace.MessageBox.createConfirmCancelBox(
                    StringImport.GetText(678),
                    costInfoStr,
                    new MessageBoxSpace.MessageBox.MessageCallBack(ConfirmDestroyEquip)
                    );
            }

        }

    }

    void msgCBFEquipSell()
    {
        int playerHeroID = Message.Client.getSelectedHeroID();
        Message.Server.sellItem(playerHeroID, getPlayerEquipID(), 1, 0);
        // The box is closed right after the request is sent, without waiting for the server's
        // answer.
        MessageBoxSpace.InfoBox.RemovePointBox("UnlockEquipBox");
    }
    void ConfirmDestroyEquip()
    {
        Message.Server.equipDe(playerEquipID);
        MessageBoxSpace.InfoBox.RemovePointBox("UnlockEquipBox");
    }

}
