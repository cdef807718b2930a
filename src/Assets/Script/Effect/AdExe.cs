/*
 * Handles a tap on an advertisement banner: the banner's root under the "offset" node is
 * destroyed, then, by the configured AdType, a shop, armor or charge panel is opened, the luck
 * pool is messaged, or an ad slot is cleared on the server. ClickJump marks that the banner went
 * away through a click, so OnDestroy reopens the entrust info only when it was destroyed some
 * other way; Start hides that info while the banner exists. Refresh builds the current ad under
 * the main menu's ad node, and UpdateAD removes that node's second child before calling
 * Message.Server.UpdateAD.
 */
using UnityEngine;

public class AdExe : MonoBehaviour {
    public enum AdType
    {
        Gem = 0,
        LuckPool = 1,
        Skin = 2,
        FristCharge = 3,
        GetDragon = 4,
        TotalCharge = 5,
        Five = 6,
        NoFive = 7
    }

    public AdType type;
    public int subID = 0;
    bool ClickJump = false;

	/// <summary>
	/// ClickJump is set before anything is destroyed, so the OnDestroy that follows sees it; every
	/// AdType value has its own case below.
	/// </summary>
	void OnClick()
	{
		ClickJump = true;
        GameObject Roll = null;
		Transform pt = this.transform;
		// The loop body is empty; the walk up the hierarchy happens in the increment, stopping at
		// the ancestor whose parent is named "offset", which is treated as the whole banner.
		for(;pt.parent.name != "offset";pt = pt.parent);
		Roll = pt.gameObject;
		// Destroying that ancestor also destroys this component, which is why ClickJump had to be
		// set first.
		UnityEngine.Object.Destroy(Roll);
        switch (this.type)
        {
            case AdType.Gem:
                UIShopUpdate.extraShopDetailIndex = 2;
                Config.UIPanelMgr.Instance().setCurPanelIndex(6);
                Config.UIPanelMgr.Instance().UIPanelLoad();
                break;
            case AdType.Skin:
                UIArmorUpdate.gFashionIndex = subID;
                UIArmorUpdate.otherPage = 2;
                Config.UIPanelMgr.Instance().setCurPanelIndex(21);
                Config.UIPanelMgr.Instance().UIPanelLoad();
                break;
            case AdType.LuckPool:
                GameObject Pool = GameObject.Find("Pool");
                // SendMessage calls OnFunName by name on every component of the Pool object.
                Pool.SendMessage("OnFunName");
                break;
            case AdType.FristCharge:
                ChargeGiftUpdate.extraPage = 7;
                ChargeGiftUpdate.OpenChargePanel();
                break;
            case AdType.GetDragon:
                ChargeGiftUpdate.extraPage = 8;
                ChargeGiftUpdate.OpenChargePanel();
                break;
            case AdType.TotalCharge:
                ChargeGiftUpdate.extraPage = 10;
                ChargeGiftUpdate.OpenChargePanel();
                break;
            case AdType.Five:
                // Stores the real time since startup under the key "fiveS" before ad slot 1 is
                // cleared and the ad node refreshed.
                PlayerPrefs.SetFloat("fiveS", Time.realtimeSinceStartup);
                Message.Server.ClearAD(1);
                UpdateAD();
                PlatformAPI.OpenUrl("five");
                break;
            case AdType.NoFive:
                NoFive();
                break;
        }
	}
    /// <summary>
    /// Shared by the Five and NoFive cases: drops the ad node's second child when at least two
    /// exist, then asks the server side to update the ad.
    /// </summary>
    public static void UpdateAD()
    {
        GameObject adObj = GameObject.Find("ad");
        if(adObj.transform.childCount >= 2)
        {
            GameObject.Destroy(adObj.transform.GetChild(1).gameObject);
        }
        Message.Server.UpdateAD();
    }
    private void NoFive()
    {
        Message.Server.ClearAD(0);
        UpdateAD();
    }
    /// <summary>
    /// Null or empty names, a missing UI root or a missing ad node make this return without doing
    /// anything; otherwise the asset path is "ad/" plus the name, placed at the ad node's origin.
    /// </summary>
    public static void Refresh(string curAd)
    {
        if (curAd == null)
            return;

        if (curAd == string.Empty)
            return;

        if (Message.Client.s_uiRoot == null)
            return;

        Transform ad = Message.Client.s_uiRoot.transform.FindChild("PanelMainMenu/PanelFrame/Anchor-Top/offset/ad");
        if (ad)
        {
            K17Tools.ShowAD("ad/" + curAd, ad.gameObject, new Vector3(0.0f, 0.0f, 0.0f));
        }
    }

	void OnDestroy()
	{
		// A click already handled the follow-up, so the entrust info is reopened only for
		// destruction that did not come from OnClick.
		if(ClickJump)
			return;
		UIEntrustUpdate.OpenEntrustInfo(true);
	}

	void Start()
	{
		UIEntrustUpdate.CloseEntrustInfo();
	}
}
