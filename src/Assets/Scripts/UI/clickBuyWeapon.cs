/*
 * Holds a shop weapon ID that is set by setShopWeaponID and read back by getShopWeaponID. Its
 * trigger field matches the other click handlers.
 */
using UnityEngine;

public class clickBuyWeapon : MonoBehaviour 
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
    /// Stays 0 until setShopWeaponID is called.
    /// </summary>
    private int shopWeaponID;

    public void setShopWeaponID(int id)
    {
        shopWeaponID = id;
    }
    public int getShopWeaponID()
    {
        return shopWeaponID;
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
    }

}
