/*
 * Closes a buy-slot point box when clicked with the OnClick trigger. type chooses which box:
 * "PanelBuyStorageSlot" for storage or "PanelBuyPetSlot" for pets.
 */
using UnityEngine;
using MessageBoxSpace;
using Config;

public class clickCancelBuySlot : MonoBehaviour 
{
    public Trigger trigger;
    public SlotType type = SlotType.Type_Storage;

    public enum SlotType
    {
        /// <summary>
        /// Explicit values: Type_Storage is 1 and is the default, and Type_Pet is 2.
        /// </summary>
        Type_Storage = 1,
        Type_Pet,
    }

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
            if (type == SlotType.Type_Storage)
            {
                InfoBox.RemovePointBox("PanelBuyStorageSlot");
            }
            else if (type == SlotType.Type_Pet)
            {
                InfoBox.RemovePointBox("PanelBuyPetSlot");
            }
        }
    }
}
