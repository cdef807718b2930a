/*
 * Static wrapper over the TalkingDataGA calls. OnStart uses the platform name as channel, falling
 * back to "google" when it is null or empty, and marks the session active; OnEnd ends only a
 * session OnStart began. Pay reports a charge request and its success together, and several other
 * hooks have empty bodies.
 */
using UnityEngine;

public class Analytics {

    private const string mAppId = "YOUR_TALKINGDATA_APP_ID";
    private static string mChannelId = string.Empty;
    
    private static bool mActived = false;
    private static TDGAAccount mAccount;

    public static void OnStart()
    {
        if (PlatformAPI.mPlaformName == string.Empty || PlatformAPI.mPlaformName == null)
            mChannelId = "google";
        else
            mChannelId = PlatformAPI.mPlaformName;
        
        mActived = true;
        
        TalkingDataGA.OnStart(mAppId, mChannelId);
    }

    public static void OnEnd()
    {
        if (!mActived)
            return;

        TalkingDataGA.OnEnd();

        mActived = false;
    }

    public static void SetAccount(string account, string disName)
    {
        mAccount = TDGAAccount.SetAccount(account);

        mAccount.SetAccountName(disName);

        mAccount.SetAccountType(AccountType.REGISTERED);
    }

    public static void SetLevel(int level)
    {
    }

    public static void Pay(string id, string type, float money, float gem, string unit, string payType)
    {
        // Appending the current date and time gives repeated payments with the same id distinct
        // order ids.
        id = id + "-" + System.DateTime.Now;

        TDGAVirtualCurrency.OnChargeRequest(id, type, money, unit, gem, payType);

        TDGAVirtualCurrency.OnChargeSuccess(id);
    }

    public static void OnPurchase(string type, int count, int price)
    {

    }

    public static void OnUse(string type, int count)
    {

    }

    public static void OnBegin(string missionId)
    {
    }

    public static void OnCompleted(string missionId)
    {
    }

    public static void OnFailed(string missionId, string cause)
    {
    }
}
