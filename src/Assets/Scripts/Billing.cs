/*
 * Keeps one pending purchase record in PlayerPrefs: OldBilling resends the stored data and
 * signature with the platform name, and Ack deletes both keys so nothing is sent again.
 */
using UnityEngine;

public class Billing : MonoBehaviour{

	public static void Ack()
    {
        PlayerPrefs.DeleteKey("BillingData");
        PlayerPrefs.DeleteKey("BillingSign");
        PlayerPrefs.Save();

    }




    public static void OldBilling()
    {
        
        if (PlayerPrefs.HasKey("BillingData") == false)
            return;

        string Data = PlayerPrefs.GetString("BillingData");
        string Sign = PlayerPrefs.GetString("BillingSign");

        Message.Server.billing(PlatformAPI.mPlaformName, new string[] { Data, Sign });
    }

}
