/*
 * Buys more storage slots with gems. OnClick acts on OpenPageSlot and OpenAllSlot, and only with
 * the OnClick trigger. A page costs 66 gems. Buying all slots costs 66 gems for every 16 slots
 * still missing below 96. The confirm box shows the cost in green, and confirming calls the
 * storage UI's buy callback. If the player has too few gems, a confirm box with text 218 is shown
 * instead.
 */
using UnityEngine;
using MessageBoxSpace;
using Config;

public class clickBuyMoreSlot : MonoBehaviour
{
    public Trigger trigger;

    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }

    public enum BuySlotType
    {
        /// <summary>
        /// OpenOneSlot is 0, OpenPageSlot is 1 and OpenAllSlot is 2.
        /// </summary>
        OpenOneSlot = 0,
        OpenPageSlot,
        OpenAllSlot,
    }
    public BuySlotType buySlotType;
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
        if (this.enabled && trigger == Trigger.OnClick)
        {
            Message.PlayerInfo playerInfo = Message.Client.getPlayerInfo();
            UIStorageUpdate storageUI = Message.Client.getStorageUIInstance();
            if (playerInfo != null && storageUI != null)
            {
                if (buySlotType == BuySlotType.OpenPageSlot)
                {
                   if( playerInfo.gem >= 66 )
                   {
                       // The cost is wrapped in NGUI color tags: green until "[-]" ends the color.
                       string tipsStr = string.Format(StringImport.GetText(267), "[00ff00]" + 66 + "[-]");
                       MessageBoxSpace.MessageBox.createConfirmCancelBox(
                           StringImport.GetText(678),
                           tipsStr,
                           new MessageBoxSpace.MessageBox.MessageCallBack(storageUI.msgCBFBuyPageSlot),
                           null,
                           StringImport.GetText(118),
                           StringImport.GetText(119)
                           );
                   }
                   else
                   {
                       MessageBoxSpace.MessageBox.CreateConfirmBox(StringImport.GetText(678), StringImport.GetText(218));
                   }

                }
                else if (buySlotType == BuySlotType.OpenAllSlot)
                {
                    int remainCount = 96 - playerInfo.getLootSlotCount();
                    // The multiplication comes before the integer division. With 64 slots, 32
                    // remain and the cost is 66*32/16 = 132. With 8 remaining it is 33.
                    int gemCost = 66 * remainCount / 16;
                    if (playerInfo.gem >= gemCost)
                    {
                        string tipsStr = string.Format(StringImport.GetText(267), "[00ff00]" + gemCost + "[-]");
                        MessageBoxSpace.MessageBox.createConfirmCancelBox(
                            StringImport.GetText(678),
                            tipsStr,
                            new MessageBoxSpace.MessageBox.MessageCallBack(storageUI.msgCBFBuyAllSlot),
                            null,
                            StringImport.GetText(118),
                            StringImport.GetText(119)
                            );
                    }
                    else
                    {
                        MessageBoxSpace.MessageBox.CreateConfirmBox(StringImport.GetText(678), StringImport.GetText(218));
                    }

                }
            }
        }
    }
}
