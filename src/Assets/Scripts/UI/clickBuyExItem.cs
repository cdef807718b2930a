/*
 * Opens the batch-buy box for the item ID set by setBuyItemID. It opens only when that item's
 * config and the player info both exist, and only for the OnClick trigger. Only the Recommend buy
 * type also passes recommendIndex.
 */
using UnityEngine;
using MessageBoxSpace;
using Config;

public class clickBuyExItem : MonoBehaviour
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

    private int buyItemID;
    public BuyType   buyType = BuyType.BuyType_Gold;
    /// <summary>
    /// Hidden from the Inspector, so it is set from code. It defaults to 1.
    /// </summary>
    [HideInInspector]
    public int      recommendIndex = 1;

    public void setBuyItemID(int itemID)
    {
        buyItemID = itemID;
    }
    public int getBuyItemID()
    {
        return buyItemID;
    }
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
        if (enabled && trigger == Trigger.OnClick)
        {
            StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(getBuyItemID());
            Message.PlayerInfo playerInfo = Message.Client.getPlayerInfo();
            if (storageItem != null && playerInfo != null)
            {
                if ( buyType == BuyType.BuyType_Recommend )
                    BatchBuySys.OpenBatchBuyBox(getBuyItemID(), buyType, recommendIndex);
                else
                    BatchBuySys.OpenBatchBuyBox(getBuyItemID(), buyType);
            }
        }
    }
}
