/*
 * Starts the game once per process. The first instance becomes gSelf, survives scene loads with
 * its UI root, takes the server address from environment variables, and takes the language from
 * saved prefs; later copies pass PlatformAPI on to the first instance and destroy themselves.
 * Start either applies the saved quality and calls SetInit, which loads the base version, or shows
 * the quality screen. UpdateEx loads the config tables one step per frame, only on its first run,
 * and then shows the platform screen. InitMainServer creates or reuses the persistent NetObject
 * carrying Net and starts a connection with this address.
 */
using UnityEngine;
using System.Collections;
using Config;
using Message;

public class NetSingletonInit : MonoBehaviour
{
    public enum ELanguageType
    {
        /// <summary>
        /// The values equal the Language indexes, so the int saved in prefs casts straight back to
        /// this enum.
        /// </summary>
        Type_SimplifiedChinese = Language.LanguageIndex_SimplifiedChinese,
        Type_TraditionalChinese = Language.LanguageIndex_TraditionalChinese,
        Type_English = Language.LanguageIndex_English,
    }

    public static NetSingletonInit gSelf = null;
    /// <summary>
    /// Maps names to asset bundles. FindAssetBundle gives null if the table is unset, the name is
    /// missing, or the value isn't an AssetBundle.
    /// </summary>
    public static Hashtable mDatas = null;
    public static Hashtable gMonserPath = null;
    public static bool ResoureNotInPack = false;
    /// <summary>
    /// Static, so the preload runs once per process even if UpdateEx is started again.
    /// </summary>
    private static bool mLoaded = false;

    public string ServerIP = "127.0.0.1";
    public int Port = 9000;
    public ELanguageType language = ELanguageType.Type_English;
    public string Version = "1.0";
    public int VerDate = 20141201;
    public int preLoadStep = 0;
    public float[] Distance = { 20f, 25f, 30f };
    public float[] vAngle = { 45f, 45f, 45f };
    public float[] FieldOfView = { 60f, 60f, 60f };
    public GameObject uiRoot;

    void Awake()
    {
        if (gSelf != null && gSelf != this)
        {
            // PlatformAPI is pointed at the surviving object's component before this copy and its
            // UI root are destroyed.
            PlatformAPI.gSelf = gSelf.GetComponent<PlatformAPI>();
            Destroy(uiRoot);
            Destroy(gameObject);
            return;
        }
        gSelf = this;
        DontDestroyOnLoad(gameObject);
        Client.s_uiRoot = uiRoot;
        DontDestroyOnLoad(uiRoot);

        string ip = System.Environment.GetEnvironmentVariable("GAME_SERVER_IP");
        if (!string.IsNullOrEmpty(ip))
        {
            ServerIP = ip;
        }
        string port = System.Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
        if (!string.IsNullOrEmpty(port))
        {
            // A non-numeric value throws here, and the rest of Awake, including the language
            // setup, does not run.
            Port = System.Convert.ToInt32(port);
        }
        // The saved LanguageIndex overrides the inspector value, which serves only as the default.
        Client.languageFlag = PlayerPrefs.GetInt("LanguageIndex", (int)language);
        language = (ELanguageType)Client.languageFlag;
    }

    void Start()
    {
        // A copy that Awake is destroying skips all setup.
        if (gSelf != this)
        {
            return;
        }
        PlatformAPI.Init();
        if (PlayerPrefs.HasKey("Quality"))
        {
            QualitySettings.masterTextureLimit = PlayerPrefs.GetInt("Quality");
            SetInit();
        }
        else
        {
            // SetInit is not called on this path.
            K17Tools.ShowUI("Prefab/StartSettingQuality");
        }
    }

    public void SetInit()
    {
        QualityClick.SaveQuality();
        InitAppLoad(true);
        StartCoroutine(Download.loadBaseVersion(this));
    }

    public IEnumerator UpdateEx()
    {
        if (!mLoaded)
        {
            // Runs steps 0 to 18, one per frame, and preLoadStep exposes the current step.
            for (preLoadStep = 0; preLoadStep < 19; preLoadStep++)
            {
                PreLoad(preLoadStep);
                yield return null;
            }
            // Set only after every step has run, so an interrupted preload starts over on the next
            // call.
            mLoaded = true;
        }
        K17Tools.ShowUI("Prefab/Server/Plaform");
    }

    private void PreLoad(int step)
    {
        switch (step)
        {
            case 0: StringImport.Instance().ImportAllString(); break;
            case 1: HeroCfg.Instance().OpenHeroCfgCSVFile(); break;
            case 2: HeroSkinMgr.Instance().OpenSkinCostCSVFile(); break;
            case 3: SkinAttrMgr.Instance().OpenSkinAttrCSVFile(); break;
            case 4: HeroArmorMgr.Instance().OpenHeroArmorFile(); break;
            case 5: SkillCfgMgr.Instance().OpenSkillCfgCSVFile(); break;
            case 6: EquipDPSCfg.Instance().OpenEquipDpsCSVFile(); break;
            case 7: RuneSysMgr.Instance().OpenRuneCfgCSVFile(); break;
            case 8: RuneDrawingCfg.Instance().OpenRuneDrawingCfgCSVFile(); break;
            case 9: PetExpMgr.Instance().OpenPetExpCSVFile(); break;
            case 10: PlayerFsMgr.Instance().OpenPlayerFsCSVFile(); break;
            case 11: AchieveCfg.Instance().OpenAchieveCfgCSVFile(); break;
            case 12: GuideSysMgr.Instance().OpenGuideCSVFile(); break;
            case 13: IllegalWordMgr.Instance().OpenIllegalWordCsvFile(); break;
            case 14: RandomNameMgr.Instance().OpenRandomNameCsvFile(); break;
            case 15: DailySysMgr.Instance().OpenAccumulatedBonusCSVFile(); break;
            case 16: EntrustSysMgr.Instance().OpenEntrustCSVFile(); break;
            case 17: CfgFileLoader.OpenAll(); break;
            case 18: K17Tools.InitSkill(); K17Tools.InitBuff(); break;
        }
    }

    public static AssetBundle FindAssetBundle(string name)
    {
        if (mDatas == null)
        {
            return null;
        }
        return mDatas[name] as AssetBundle;
    }

    public void InitAppLoad(bool value)
    {
        GameObject appLoad = GameObject.Find("AppLoad");
        // Shows the loading screen only if it isn't already present, and hides it only if it is,
        // so repeated calls are harmless.
        if (value && appLoad == null)
        {
            K17Tools.ShowUI("Prefab/Server/AppLoad");
        }
        else if (!value && appLoad != null)
        {
            Destroy(appLoad);
        }
    }

    public void InitMainServer()
    {
        // Reusing the object keeps a single Net, and a newly created one persists across scene
        // loads.
        GameObject go = GameObject.Find("NetObject");
        if (go == null)
        {
            go = new GameObject("NetObject");
            go.AddComponent<Net>();
            DontDestroyOnLoad(go);
        }
        Net net = go.GetComponent<Net>();
        // The address is written on every call. Net.Connect reads from gSelf only when its Port is
        // 0 or less.
        net.ServerIP = ServerIP;
        net.Port = Port;
        net.TryConnect();
    }

    public void OnInitError()
    {
        InitAppLoad(true);
        PlatformAPI.ShowLoginFailed();
    }

    public void msgDownload()
    {
        if (PlatformAPI.DownloadAddr != null)
        {
            PlatformAPI.OpenUrl(PlatformAPI.DownloadAddr);
        }
        // The application quits whether or not a download address was set.
        Application.Quit();
    }
}
