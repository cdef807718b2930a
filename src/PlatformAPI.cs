/*
 * Bridges the game to a native Android layer and handles app-level lifecycle: login, purchases,
 * the waiting overlay, Escape-to-quit and pause/resume. Outbound calls all go through CallFunc,
 * which invokes static methods by name on one fixed Java class and reports whether the call got
 * through. Inbound data arrives through the private one-string methods, which nothing in this
 * class calls. They store the platform name, server address, credentials, prices and billing data
 * into static fields or other singletons. Login runs from PlatformLogin to the native side or to
 * Login, and LoginServer then picks credentials either from PlayerPrefs or from values stored
 * earlier by SetUserId and Login.
 */
using UnityEngine;
using Config;
using MessageBoxSpace;
using System.Net;
using Message;
using System;

public class PlatformAPI : MonoBehaviour
{
    /// <summary>
    /// Countdown for the Escape double-press window; Update puts it back to EST_TIME each time the
    /// window expires.
    /// </summary>
    private float escTime = 1.0f;
    private const float EST_TIME = 1.0f;

    public static int loadedLevel = 0;
    public static int WebSiteType = -1;
    public static PlatformAPI gSelf;
    public static string mPlaformName;
    /// <summary>
    /// Set during a pause only when this class turned network checking off, so resuming restores
    /// checking only in that case.
    /// </summary>
    private bool mPauseCheck = false;
    private float timeLast;
    /// <summary>
    /// The one shared waiting overlay; null means none is shown, and ShowWaitting depends on that
    /// to avoid creating a second one.
    /// </summary>
    private static GameObject obj = null;
    private bool pressEscOnce = false;
    public static bool mShowNotice = false;
    public static bool needReload = false;
    public bool UsedFaceBook = false;
    public bool usedGuest = false;
    /// <summary>
    /// Signature from BillingSign, which has to arrive before BillingData because BillingData saves
    /// and sends whatever value is held here.
    /// </summary>
    private string mSign = "";
    private static int mId = 0;
    private static string mIdStr = "";
    private static string mKeyStr = "";
    /// <summary>
    /// Registers this instance as gSelf, which the static methods use; a static call that reaches
    /// gSelf before Awake finds it null.
    /// </summary>
    private void Awake()
    {
        gSelf = this;
        Analytics.OnStart();
    }

    public static void Init()
    {
        Debug("PlatformInit");
        CallFunc("PlaformInit", new object[] { "" });
    }

    void OnApplicationQuit()
    {
        Analytics.OnEnd();
        PlayerPrefs.Save();
    }

    /// <summary>
    /// On pause it sends event 1. If network checking is on and the loaded level is not 0, it turns
    /// checking and updates off and records the real time. On resume it sends event 2. Only if this
    /// pause disabled checking does it turn checking back on and pass the recorded time to
    /// NeedUpdate. It then calls backTo, which hides the waiting overlay and notifies the native
    /// side.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {
            Net.UPDSendEvent(1);
            if (Net.EnableCheck && loadedLevel != 0)
            {
                mPauseCheck = true;
                Net.EnableCheck = false;
                Net.self.SetNeedUpdate(false);
                timeLast = Time.realtimeSinceStartup;
            }
            else
            {
                mPauseCheck = false;
            }
        }
        else
        {
            Net.UPDSendEvent(2);
            if (mPauseCheck)
            {
                Net.EnableCheck = true;
                mPauseCheck = false;
                Net.self.NeedUpdate(timeLast);
            }
            backTo();
        }
    }

    public void OnClickEnter()
    {
        GameObject go = GameObject.Find("Plaform");
        if (go != null)
        {
            Destroy(go);
        }
        PlatformLogin();
    }

    /// <summary>
    /// At level 2 or above with a zero Client.getResult, it reports a failure for the current map
    /// before quitting. If the native exit call returns false, as it does whenever the Java call
    /// throws, the app quits directly through DoExit.
    /// </summary>
    public static void msgCBFQuitGame()
    {
        if (loadedLevel >= 2 && Client.getResult() == 0)
        {
            Analytics.OnFailed("" + Client.getEnterMapID(), "Exit Game");
        }
        if (CallFunc("DoExit", new object[] { "" }))
        {

        }
        else
        {
            gSelf.DoExit("");
        }
    }

    public static void ShowLoginFailed()
    {
        // Skips the dialog when a MessageBox child already exists under the center anchor, so
        // repeated failures do not stack boxes; confirm retries PlatformLogin and cancel quits.
        if (MessageBox.objCenterOffset.transform.FindChild("MessageBox") == null)
        {
            MessageBox.createConfirmCancelBox(StringImport.GetText(678), StringImport.GetText(3158), PlatformLogin, msgCBFQuitGame, StringImport.GetText(113), StringImport.GetText(128), new Vector3(0, 0, -300));
        }
    }

    public static void OpenUrl(string str)
    {
        CallFunc("OpenUrl", new object[] { str });
    }

    public static void ShowWaitting(bool value)
    {
        ShowWaitting(value, "", false);
    }

    public static void ShowWaitting(bool value, string strValue)
    {
        ShowWaitting(value, strValue, false);
    }

    /// <summary>
    /// The overlay is created only when none exists, so canClick takes effect only on the call that
    /// creates it; disabling the BoxCollider lets touches reach the UI beneath. The label text is
    /// updated on every show call, even when the overlay already exists.
    /// </summary>
    public static void ShowWaitting(bool value, string strValue, bool canClick)
    {
        if (value)
        {
            if (obj == null)
            {
                string strName = "waitting";
                obj = (GameObject)Instantiate(Resources.Load("UIRes/Loading/" + strName));
                K17Tools.AddChild(MessageBox.objCenterOffset, obj, new Vector3(0, 0, -20), Vector3.one, strName);
                if (canClick)
                {
                    BoxCollider temp = obj.GetComponent<BoxCollider>();
                    temp.enabled = false;
                }
            }
            K17Tools.SetLabel(obj.transform, "Label", strValue);
        }
        else
        {
            if (obj != null)
            {
                Destroy(obj);
                obj = null;
            }
        }
    }

    /// <summary>
    /// At level 0 or 1, a single Escape opens the quit dialog. In later levels, the first press
    /// only shows a hint and arms pressEscOnce, and a second press before escTime runs out opens
    /// the dialog. For example, presses at 0.0 s and 0.6 s open it, while a press at 1.2 s finds
    /// the flag cleared and arms it again. No dialog opens while any MessageBox object exists.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (loadedLevel <= 1 || pressEscOnce)
            {
                GameObject msgBoxObj = GameObject.Find("MessageBox");
                if (msgBoxObj == null)
                {
                    if (mPlaformName == "360")
                    {
                        CallFunc("Exit", new object[] { "" });
                    }
                    else
                    {
                        MessageBox.createConfirmCancelBox(StringImport.GetText(678), StringImport.GetText(307), msgCBFQuitGame, null, StringImport.GetText(128), StringImport.GetText(119), new Vector3(0, 0, -300));
                    }
                }
            }
            else
            {
                pressEscOnce = true;
                InfoBox.CreateTemporaryInfoBox(StringImport.GetText(354));
            }
        }
        if (escTime > 0 && pressEscOnce)
        {
            escTime -= Time.deltaTime;
            if (escTime <= 0)
            {
                pressEscOnce = false;
                escTime = EST_TIME;
            }
        }
    }

    public void OnLoginFacebook()
    {
    }

    public static void backTo()
    {
        ShowWaitting(false);
        CallFunc("backToGame", new object[] { "" });
    }

    /// <summary>
    /// Stores the shop index for PayOk and shows the waiting overlay. It then hands the user ID,
    /// Net.disName, the index, the item name and its float price to the native purchase call. The
    /// overlay stays up until backTo, EnableWaitting or another caller hides it.
    /// </summary>
    public static void Buy(int id, string name)
    {
        mId = id;
        ShowWaitting(true);
        CallFunc("Buy", new object[] { Client.getPlayerInfo().getUserID(), Net.disName, id, name, UIShopUpdate.gPriceFloat[id] });
    }

    public static void LoginServer()
    {
        // Guest, Facebook and one specific platform name reuse the name and password saved in
        // PlayerPrefs. Every other platform logs in with mIdStr from SetUserId and mKeyStr from
        // Login, so those values must have arrived first.
        if (gSelf.UsedFaceBook || gSelf.usedGuest || mPlaformName == "google")
        {
            ShowWaitting(true);
            Net.userName = PlayerPrefs.GetString("name");
            Net.password = PlayerPrefs.GetString("password");
            Server.Login(mPlaformName, Net.userName, Net.password);
        }
        else
        {
            ShowWaitting(true);
            Server.Login(mPlaformName, mIdStr, mKeyStr);
        }
    }

    public static void PlatformLogin()
    {
        Debug("login");
        if (mPlaformName == "google")
        {
            gSelf.Login("guest");
            Debug("Login Ok!");
        }
        else
        { 
            CallFunc("Login", new object[] { "" });
        }
    }

    public static void LoginSuccess(long userID)
    {
        CallFunc("LoginSuccess", new object[] { userID });
    }

    public static void OnChangeServer()
    {
        CallFunc("changeServer", new object[] { "" });
    }

    public static void BaseLogin()
    {
        GameObject go = GameObject.Find("Plaform");
        if (go != null)
        {
            DestroyImmediate(go);
        }
        Net.self.TryConnect();
    }

    /// <summary>
    /// Every native call passes through here. Any exception is swallowed and reported as false, for
    /// example when there is no Java runtime outside Android or the static method is missing.
    /// </summary>
    public static bool CallFunc(string func, params object[] parm)
    {
        try
        {
            string ClassName = "com.elsaria.clashofchampion.Platform";
            var jc = new AndroidJavaClass(ClassName);
            jc.CallStatic(func, parm);
            return true;
        }
        catch (Exception)
        {
        }
        return false;
    }

    /// <summary>
    /// The text "false" marks a failed platform init and goes to NetSingletonInit.OnInitError. Any
    /// other value becomes the platform name that the login and exit code compare against.
    /// </summary>
    private void SetPlaformName(string idStr)
    {
        ShowWaitting(false);
        if (idStr == "false")
        {
            NetSingletonInit temp = gameObject.GetComponent<NetSingletonInit>();
            temp.OnInitError();
        }
        else
        {
            mPlaformName = idStr;
        }
        Debug("SetPlaformName " + idStr);
    }

    public static string getIPString(byte[] ips)
    {
        string ipStr = "";
        for (int i = 0; i < ips.Length; i++)
        {
            if (i == 0)
            {
                ipStr += ips[i];
            }
            else
            {
                ipStr = ipStr + "." + ips[i];
            }
        }
        return ipStr;
    }

    /// <summary>
    /// Checks only that each character is a digit or a dot. So "999.1" passes and an empty string
    /// returns true, while "host1" fails.
    /// </summary>
    public static bool IsIP(string idStr)
    {
        for (int i = 0; i < idStr.Length; i++)
        {
            if (idStr[i] == '.')
            {
                continue;
            }
            else if (idStr[i] >= '0' && idStr[i] <= '9')
            {
                continue;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Any other text is treated as a host name and resolved through DNS. Only the first returned
    /// address is used, written as dotted bytes, and a failed lookup throws out of this method.
    /// </summary>
    private void SetPlaformIP(string idStr)
    {
        if (IsIP(idStr))
        {
            NetSingletonInit temp = gameObject.GetComponent<NetSingletonInit>();
            temp.ServerIP = idStr;
        }
        else
        {
            IPAddress[] ips = System.Net.Dns.GetHostAddresses(idStr);
            NetSingletonInit temp = gameObject.GetComponent<NetSingletonInit>();
            temp.ServerIP = getIPString(ips[0].GetAddressBytes());
        }
    }

    /// <summary>
    /// Convert.ToInt32 throws on non-numeric text and gives 0 for a null string.
    /// </summary>
    private void SetPlaformPort(string portStr)
    {
        NetSingletonInit temp = gameObject.GetComponent<NetSingletonInit>();
        temp.Port = System.Convert.ToInt32(portStr);
    }

    private void DoExit(string value)
    {
        Net.UPDSendEvent(3);
        Application.Quit();
    }

    private void SetUserId(string idStr)
    {
        mIdStr = idStr;
    }

    private void EnableNetCheck(string value)
    {
        if (value == "0")
        {
            Net.EnableCheck = false;
        }
        else
        {
            Net.EnableCheck = true;
        }
    }

    private void EnableWaitting(string value)
    {
        if (value == "0")
        {
            ShowWaitting(false);
        }
        else
        {
            ShowWaitting(true);
        }
    }

    /// <summary>
    /// Reports the purchase to analytics using the index saved by the most recent Buy.
    /// </summary>
    private void PayOk()
    {
        int index = mId;
        float price = UIShopUpdate.gPriceFloat[index];
        float gemValue = UIShopUpdate.gemValue[index];
        Analytics.Pay("" + Client.getPlayerInfo().getUserID(), "gem", price, gemValue, "rmb", "");
    }

    private void ShowNotice(string key)
    {
        if (key == "1")
        {
            mShowNotice = true;
        }
        else
        {
            mShowNotice = false;
        }
    }

    /// <summary>
    /// First returns to a fresh level 0, clearing all network data, if a reload was requested or
    /// another level is loaded. Then the key chooses the path. "guest" marks guest use and starts
    /// the main server. An empty key reopens the app loader and shows the login-failed dialog. Any
    /// other key is kept in mKeyStr for LoginServer.
    /// </summary>
    private void Login(string key)
    {
        if (needReload || loadedLevel != 0)
        {
            Net.ClearAllData();
            Application.LoadLevel(0);
            loadedLevel = 0;
            needReload = false;
        }
        if (key == "guest")
        {
            usedGuest = true;
            NetSingletonInit.gSelf.InitMainServer();
        }
        else if (key == "")
        {
            NetSingletonInit.gSelf.InitAppLoad(true);
            ShowWaitting(false);
            ShowLoginFailed();
        }
        else
        {
            usedGuest = false;
            if (key == "id")
            {
                mKeyStr = "id";
            }
            else
            {
                mKeyStr = key;
            }
            NetSingletonInit.gSelf.InitMainServer();
            Debug("Login Ok!");
        }
    }

    /// <summary>
    /// An empty value drops Client.gChengMi and tells the server to clear it. "not" sets
    /// notRegister on the existing object, and any other value clears it.
    /// </summary>
    private void ChengMi(string value)
    {
        if (value == "")
        {
            if (Client.gChengMi != null)
            {
                Client.gChengMi = null;
                Server.ClearChengMi();
            }
        }
        else
        {
            if (value == "not")
            {
                Client.gChengMi.notRegister = true;
            }
            else
            {
                Client.gChengMi.notRegister = false;
            }
        }
    }

    /// <summary>
    /// Data and signature are saved to PlayerPrefs and flushed before the analytics report and the
    /// server billing call, so the receipt is on disk whether or not the send completes.
    /// </summary>
    private void BillingData(string data)
    {
        if (data == "")
        {
            return;
        }
        PlayerPrefs.SetString("BillingData", data);
        PlayerPrefs.SetString("BillingSign", mSign);
        PlayerPrefs.Save();
        PayOk();
        string[] strs = new string[2];
        strs[0] = data;
        strs[1] = mSign;
        Server.billing(mPlaformName, strs);
    }

    private void BillingSign(string sign)
    {
        mSign = sign;
    }

    /// <summary>
    /// Splits the underscore-separated prices and aligns them to the end of a fresh gPrice array
    /// sized like gPriceFloat. With 6 slots and 4 prices, index is 2, the prices fill slots 2 to 5,
    /// and slots 0 and 1 stay null. With equal counts they fill from slot 0. An open shop UI then
    /// redraws its gem prices.
    /// </summary>
    private void price(string data)
    {
        string[] prices = data.Split(new char[] { '_' });
        int count = UIShopUpdate.gPriceFloat.Length;
        UIShopUpdate.gPrice = new string[count];
        if (count > prices.Length)
        {
            int index = count - prices.Length;
            for (int i = 0; i < prices.Length; i++)
            {
                UIShopUpdate.gPrice[i + index] = prices[i];
            }
        }
        else
        {
            for (int i = 0; i < prices.Length; i++)
            {
                UIShopUpdate.gPrice[i] = prices[i];
            }
        }
        UIShopUpdate uiShop = Client.getShopUIInstance();
        if (uiShop)
        {
            uiShop.RefreshDetailGem();
        }
    }

    private void SetVer(string data)
    {
        NetSingletonInit.gSelf.Version = data;
    }

    /// <summary>
    /// Only "0" and "1" are kept; any other text resets WebSiteType to -1, its initial value.
    /// </summary>
    private void EnableWebSite(string data)
    {
        if (data == "0")
        {
            WebSiteType = 0;
        }
        else if (data == "1")
        {
            WebSiteType = 1;
        }
        else
        {
            WebSiteType = -1;
        }
    }

    private void BindId(string id)
    {
        Server.BindingID(id);
    }

    public static string DownloadAddr = null;
    private void SetDownloadAddr(string str)
    {
        DownloadAddr = str;
    }

    /// <summary>
    /// The body is empty, so every Debug call here and in SelectServer does nothing.
    /// </summary>
    public static void Debug(string str)
    {
    }
}
