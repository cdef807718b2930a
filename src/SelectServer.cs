/*
 * Runs the server selection screen: Page2 shows the chosen server and the Facebook block, and
 * Page1 lists every server. SetData takes the server list and prefers the server ID saved in
 * PlayerPrefs. ShowData then builds one checkbox entry per server from the ServerObj template.
 * Selection state is held in static fields shared by every instance. Go checks the choice, saves
 * it, destroys this screen and points the NetObject's Net component at that server. The Facebook
 * handlers set or remove a binding key in PlayerPrefs and pass a login access token to Client
 * before reconnecting.
 */
using UnityEngine;
using Message;
using Config;
using MessageBoxSpace;
using Facebook;
public class SelectServer : MonoBehaviour
{
    /// <summary>
    /// These values survive the screen being destroyed: oldId is the last saved server ID, and
    /// selectIndex indexes into infos.
    /// </summary>
    static int oldId = 0;
    static int selectIndex = 0;
    static ServerInfo[] infos = null;
    //只需要放三个UI
    public GameObject ServerObj; //单个服务器框体
    public GameObject Page1;//选服务器界面
    public GameObject Page2;//最新登录界面
    private int tempId = 0;
    /// <summary>
    /// SetBtnText runs before the gSelf check, so the button label is set even without a
    /// PlatformAPI. The Facebook block appears only when PlatformAPI marks Facebook use. The
    /// BindFacebook key then chooses between the bound layout, with Unlock and the plain Enter
    /// visible, and the unbound layout with the login button. The early return also skips FB.Init.
    /// </summary>
    void Start()
    {
        SetBtnText();
        if (PlatformAPI.gSelf == null)
        {
            return;
        }
        if (PlatformAPI.gSelf.UsedFaceBook)
        {
            K17Tools.SetChildActive(Page2.transform, "Facebook", true);
            string temp = null;
            if (PlayerPrefs.HasKey("BindFacebook"))
            {
                temp = PlayerPrefs.GetString("BindFacebook");
            }
            if (temp != null)
            {

                K17Tools.SetChildActive(Page2.transform, "Facebook/Login", false);
                K17Tools.SetChildActive(Page2.transform, "Facebook/Name", true);
                K17Tools.SetChildActive(Page2.transform, "Facebook/Unlock", true);
                K17Tools.SetChildActive(Page2.transform, "Facebook/Enter", false);
                K17Tools.SetChildActive(Page2.transform, "Enter", true);
                K17Tools.SetLabel(Page2.transform, "Facebook/Name", "");
            }
            else
            {
                K17Tools.SetChildActive(Page2.transform, "Facebook/Login", true);
                K17Tools.SetChildActive(Page2.transform, "Facebook/Name", false);
                K17Tools.SetChildActive(Page2.transform, "Facebook/Unlock", false);
                K17Tools.SetChildActive(Page2.transform, "Facebook/Enter", true);
                K17Tools.SetChildActive(Page2.transform, "Enter", false);
            }
        }
        else
        {
            K17Tools.SetChildActive(Page2.transform, "Facebook", false);
            K17Tools.SetChildActive(Page2.transform, "Enter", true);
        }
        //use facebook
        FB.Init(OnInitComplete, OnHideUnity);
    }

    /// <summary>
    /// Finds the screen by type and switches it to the bound layout with the given name. The Name
    /// child is activated, labelled, then deactivated again, so it ends up hidden.
    /// </summary>
    public static void HideFacebookLogin(string name)
    {
        SelectServer gInstance = FindObjectOfType<SelectServer>();
        if (gInstance == null)
        {
            return;
        }
        GameObject obj = gInstance.Page2;
        K17Tools.SetChildActive(obj.transform, "Facebook/Login", false);
        K17Tools.SetChildActive(obj.transform, "Facebook/Name", true);
        K17Tools.SetChildActive(obj.transform, "Facebook/Unlock", true);
        K17Tools.SetChildActive(obj.transform, "Facebook/Enter", false);
        K17Tools.SetChildActive(obj.transform, "Enter", true);
        K17Tools.SetLabel(obj.transform, "Facebook/Name", name);
        K17Tools.SetChildActive(obj.transform, "Facebook/Name", false);
    }

    /// <summary>
    /// index is the fallback. A saved ServerID greater than 0 that matches an entry overrides it.
    /// With server IDs 5, 7 and 9 and a saved ID of 7, selectIndex becomes 1 whatever index was
    /// passed, while an unmatched or missing ID keeps index.
    /// </summary>
    public void SetData(int index, ServerInfo[] paramInfos)
    {
        int count = paramInfos.Length;
        infos = paramInfos;
        oldId = PlayerPrefs.GetInt("ServerID");
        selectIndex = index;
        if (oldId > 0)
        {
            for (int i = 0; i < count; i++)
            {
                if (paramInfos[i].id == oldId)
                {
                    selectIndex = i;
                    break;
                }
            }
        }
        ShowData();
    }

    public static void ShowSelf()
    {
        NetSingletonInit.gSelf.InitMainServer();
    }

    /// <summary>
    /// Entry 0 reuses the ServerObj template itself, and later entries are clones under the same
    /// parent. They are named "s0", "s1" and so on, and CloseSelect finds them by those names.
    /// </summary>
    private void ShowData()
    {
        NetSingletonInit.gSelf.InitAppLoad(true);
        int count = infos.Length;
        UICheckbox[] uisBoxes = new UICheckbox[count];
        for (int i = 0; i < count; i++)
        {
            GameObject obj = null;
            if (i == 0)
            {
                obj = ServerObj;
                obj.name = "s" + i;
            }
            else
            {
                obj = (GameObject)Instantiate(ServerObj);
                obj.name = "s" + i;
                obj.transform.parent = ServerObj.transform.parent;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = ServerObj.transform.localPosition;
            }
            Transform serverNameTransform = obj.transform.FindChild("Label");
            UILabel serverNameLabel = serverNameTransform.GetComponent<UILabel>();
            serverNameLabel.text = infos[i].name;
            K17Tools.SetLabel(obj.transform, "ID", string.Format(StringImport.GetText(3141), infos[i].id));
            // An empty IP or a playerPer of 4 takes precedence and gives the same state text that
            // Go rejects. playerPer 0 to 3 picks one of four other texts, and any other value
            // leaves the entry's label as the template had it.
            if (infos[i].ip.Length <= 0 || infos[i].playerPer == 4)
            {
                K17Tools.SetLabel(obj.transform, "State", StringImport.GetText(3140));
            }
            else
            {
                if (infos[i].playerPer == 0)
                {
                    K17Tools.SetLabel(obj.transform, "State", StringImport.GetText(3136));
                }
                else if (infos[i].playerPer == 1)
                {
                    K17Tools.SetLabel(obj.transform, "State", StringImport.GetText(3137));
                }
                else if (infos[i].playerPer == 2)
                {
                    K17Tools.SetLabel(obj.transform, "State", StringImport.GetText(3138));
                }
                else if (infos[i].playerPer == 3)
                {
                    K17Tools.SetLabel(obj.transform, "State", StringImport.GetText(3139));
                }
            }
            uisBoxes[i] = obj.GetComponent<UICheckbox>();
        }
        for (int i = 0; i < count; i++)
        {
            // Only the entry at selectIndex starts checked.
            uisBoxes[i].startsChecked = i == selectIndex;
        }
        // All entries were placed at the template's position, so the grid spreads them out; the
        // list page then stays hidden until ShowServers opens it.
        UIGrid grid = (UIGrid)ServerObj.transform.parent.GetComponent<UIGrid>();
        grid.Reposition();
        Page1.SetActive(false);
        SetCurServerDisplay();
    }

    void Update()
    {
    }

    /// <summary>
    /// Applies the same state rules as ShowData to the selected server on Page2. With no server
    /// list, only the state label is set.
    /// </summary>
    private void SetCurServerDisplay()
    {
        if (infos != null && infos.Length > 0)
        {
            K17Tools.SetLabel(Page2.transform, "Name", infos[selectIndex].name);
            K17Tools.SetLabel(Page2.transform, "SN", string.Format(StringImport.GetText(3141), infos[selectIndex].id));
            if (infos[selectIndex].ip.Length <= 0 || infos[selectIndex].playerPer == 4)
            {
                K17Tools.SetLabel(Page2.transform, "State", StringImport.GetText(3140));
            }
            else
            {
                if (infos[selectIndex].playerPer == 0)
                {
                    K17Tools.SetLabel(Page2.transform, "State", StringImport.GetText(3136));
                }
                else if (infos[selectIndex].playerPer == 1)
                {
                    K17Tools.SetLabel(Page2.transform, "State", StringImport.GetText(3137));
                }
                else if (infos[selectIndex].playerPer == 2)
                {
                    K17Tools.SetLabel(Page2.transform, "State", StringImport.GetText(3138));
                }
                else if (infos[selectIndex].playerPer == 3)
                {
                    K17Tools.SetLabel(Page2.transform, "State", StringImport.GetText(3139));
                }
            }
        }
        else
        {
            K17Tools.SetLabel(Page2.transform, "State", StringImport.GetText(3140));
        }
    }

    /// <summary>
    /// Refuses to connect when there is no list, or when the selected server has no IP or has
    /// playerPer 4. ServerID is written only when the choice differs from the stored one. Destroy
    /// takes effect at the end of the frame, so the connection code below still runs. If no
    /// NetObject exists, the screen closes without connecting.
    /// </summary>
    private void Go()
    {
        if (infos == null || infos[selectIndex].ip.Length <= 0 || infos[selectIndex].playerPer == 4)
        {
            Client.ErrorNote("LabelText_ServerCfg");
            return;
        }
        if (oldId != infos[selectIndex].id)
        {
            PlayerPrefs.SetInt("ServerID", (int)infos[selectIndex].id);
            PlayerPrefs.Save();
        }
        Destroy(gameObject);
        GameObject gm = GameObject.Find("NetObject");
        if (gm != null)
        {
            Net gInstance = gm.GetComponent<Net>();
            gInstance.ServerIP = PlatformAPI.getIPString(infos[selectIndex].ip);
            gInstance.Port = infos[selectIndex].port;
            gInstance.TryConnect();
        }
    }

    /// <summary>
    /// Toggles the server list and updates the button text to match.
    /// </summary>
    void ShowServers()
    {
        tempId = -1;
        Page1.SetActive(!Page1.gameObject.activeSelf);
        SetBtnText();
    }

    /// <summary>
    /// Takes the index of the chosen entry, closes the list, and refreshes the summary and button
    /// text at once.
    /// </summary>
    void OnActivate(int index)
    {
        Page1.SetActive(false);
        selectIndex = index;
        SetCurServerDisplay();
        SetBtnText();
    }

    private void SetBtnText()
    {
        if (Page1.activeSelf)
        {
            K17Tools.SetLabel(Page2.transform, "BtnChange/Label", StringImport.GetText("ClickClose"));
        }
        else
        {
            K17Tools.SetLabel(Page2.transform, "BtnChange/Label", StringImport.GetText("ClickSelect"));
        }
    }

    void SelectOk()
    {
        Page1.SetActive(false);
        selectIndex = tempId;
        SetCurServerDisplay();
    }

    /// <summary>
    /// Sets every entry's checkbox back to match selectIndex, discarding toggles made while the
    /// list was open, then hides the list.
    /// </summary>
    void CloseSelect()
    {
        int serverCount = infos.Length;
        for (int i = 0; i < serverCount; i++)
        {
            Transform tf = ServerObj.transform.parent.FindChild("s" + i);
            if (tf != null)
            {
                UICheckbox oldCheckbox = tf.GetComponent<UICheckbox>();
                oldCheckbox.isChecked = i == selectIndex;
            }
        }
        Page1.SetActive(false);
    }

    /// <summary>
    /// Turns network checking off before the SDK login. OnApplicationPause restores only checking
    /// it disabled itself, so checking stays off across any pause the login view causes.
    /// </summary>
    void Facebook()
    {
        Net.EnableCheck = false;
        FB.Login("public_profile,email,user_friends", LoginCallback);
        PlatformAPI.Debug("step2: fb begin login");
    }

    private void UFacebook()
    {
        MessageBox.createConfirmCancelBox(StringImport.GetText(678), StringImport.GetText("UnlockFace"), DoUnBind);
    }

    /// <summary>
    /// Removes the saved binding and returns Page2 to the unbound layout that Start uses.
    /// </summary>
    private void DoUnBind()
    {
        PlayerPrefs.DeleteKey("BindFacebook");
        PlayerPrefs.Save();
        K17Tools.SetChildActive(Page2.transform, "Facebook/Login", true);
        K17Tools.SetChildActive(Page2.transform, "Facebook/Name", false);
        K17Tools.SetChildActive(Page2.transform, "Facebook/Unlock", false);
        K17Tools.SetChildActive(Page2.transform, "Facebook/Enter", true);
        K17Tools.SetChildActive(Page2.transform, "Enter", false);
    }

    #region facebook
    private void OnInitComplete()
    {
        FbDebug.Log("SetInit");
        enabled = true;
        if (FB.IsLoggedIn)
        {
            FbDebug.Log("Already logged in");
            OnLoggedIn();
        }
    }

    /// <summary>
    /// Freezes game time while the SDK view hides the game and restores normal speed when it
    /// returns.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        FbDebug.Log("OnHideUnity");
        if (!isGameShown)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }

    void OnLoggedIn()
    {
        FbDebug.Log("Logged in. ID: " + FB.UserId);
    }

    /// <summary>
    /// lastResponse records which branch was taken, but the connection step depends only on the
    /// access token. Any non-empty token is stored in Client.facebookToken and triggers
    /// Net.self.DelayTryConnect, even after the error branch.
    /// </summary>
    void LoginCallback(FBResult result)
    {
        if (result.Error != null)
        {
            PlatformAPI.Debug("step3: fb login error 1");
            lastResponse = "Error Response:\n" + result.Error;
        }
        else if (!FB.IsLoggedIn)
        {
            PlatformAPI.Debug("step4: fb login error 2");
            lastResponse = "Login cancelled by Player";
        }
        else
        {
            PlatformAPI.Debug("step5: fb login success");
            lastResponse = "Login was successful!";
        }
        if (FB.AccessToken != "")
        {
            PlatformAPI.Debug("step6: fb login success, game begin login");
            Client.facebookToken = FB.AccessToken;
            if (Client.facebookToken != null)
            {
                Net.self.DelayTryConnect();
            }
        }
        else
        {
            PlatformAPI.Debug("step7: fb login some other error");
        }
    }
    protected string lastResponse = string.Empty;
    #endregion
}
