/*
 * Holds an item ID that is set by setBuyBoxID and read back by getBuyBoxID. Its trigger field
 * matches the other click handlers.
 */
using UnityEngine;
using MessageBoxSpace;
using Config;

public class clickBuyBox : MonoBehaviour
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

    /// <summary>
    /// Stays 0 until setBuyBoxID is called.
    /// </summary>
    private int buyItemID;

    public void setBuyBoxID(int itemID)
    {
        buyItemID = itemID;
    }
    public int getBuyBoxID()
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

        }
    }
}
