/*
 * Runs the first-hero selection screen. RefreshChooseHero clones the chosen hero model from
 * HeroRoot, hides the scene, the tips and Camera1, and shows that hero's portrait. ChangeBrief
 * updates the text, cost and stars for curSelectHero, which ranges from 1 to 4. Confirming sends
 * the player name and hero to the server. The confirmation callback opens the new-hero popup, and
 * HideSelf undoes the scene changes. HideSelf needs RefreshChooseHero to have run first, because
 * it reuses the cached scene object and the cloned model.
 */
using UnityEngine;
using Message;
using Config;

public class UIChooseHeroUpdate : MonoBehaviour
{
    [HideInInspector]
    public int curSelectHero = 1;
    [HideInInspector]
    public GameObject objUIHeroModule = null;
    private Transform transModuleHeros = null;
    [HideInInspector]
    public bool notSelectHero = false;
    [HideInInspector]
    public static string playerName = string.Empty;

    private GameObject gameScene;

    void Awake()
    {
    }

    void Start()
    {
        // Shrinks the panel to almost nothing, so it starts effectively invisible while staying
        // active.
        transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
    }

    void Update()
    {
    }

    private void StartGiveMoney()
    {
    }

    public void RefreshChooseHero()
    {
        GameObject heroRoot = GameObject.Find("HeroRoot");
        GameObject srcModule = heroRoot.transform.FindChild("Hero_" + curSelectHero).gameObject;
        // Works on a copy, so the source model under HeroRoot is left untouched.
        objUIHeroModule = (GameObject)Instantiate(srcModule);
        objUIHeroModule.SetActive(true);

        Transform heroChooseTips = Client.s_uiRoot.transform.FindChild("HeroChooseTips");
        heroChooseTips.gameObject.SetActive(false);

        GameObject srcCamera = GameObject.Find("HeroRoot/Camera1");
        if (srcCamera)
        {
            srcCamera.gameObject.SetActive(false);
        }
        // The scene lookup is cached, so later calls and HideSelf reuse the same object.
        if (gameScene == null)
            gameScene = GameObject.Find("scene");
        gameScene.SetActive(false);

        for (int i = 1; i <= 4; i++)
        {
            Transform t = transform.FindChild("PanelFrame/Anchor-Right/offset/UI_hero" + i);
            if (i == curSelectHero)
                t.gameObject.SetActive(true);
            else
                t.gameObject.SetActive(false);
        }
    }

    private void ChangeBrief()
    {
        if (transModuleHeros)
        {
            for (int i = 1; i <= 4; i++)
            {
                if (i == curSelectHero)
                    K17Tools.SetChildActive(transModuleHeros, "Module" + i, true);
                else
                    K17Tools.SetChildActive(transModuleHeros, "Module" + i, false);
            }
        }

		Hero hero =  HeroCfg.Instance().getHero(curSelectHero);
        // Brief text IDs run from 932 for hero 1 to 935 for hero 4.
        K17Tools.SetLabel(transform, "PanelFrame/Anchor-Center/offset/Brief",StringImport.GetText(932 + curSelectHero-1));
        if (hero != null)
        {
            K17Tools.SetLabel(transform, "PanelFrame/Anchor-Bottom/offset/BtnConfirm/Label",hero.goldcost+"");
        }

        int[] star = { 2,3,2,3 };
        // Star i is shown when i is within the hero's star count. For example, hero 1 has 2 stars,
        // so Star1 and Star2 are both active.
        for (int i = 1; i <= 2; i++)
        {
            Transform t = transform.FindChild("PanelFrame/Anchor-Center/offset/Star" + i);
            if (t != null)
            {
                if (i > star[curSelectHero - 1])
                {
                    t.gameObject.SetActive(false);
                }
                else
                {
                    t.gameObject.SetActive(true);
                }
            }
        }
    }

    private void ClickBtnChooseConfirm()
    {
        Server.InitName( playerName, curSelectHero);
    }

    void msgCBFConfirmSelect()
    {

        // 弹出获得对话
        UITavernUpdate.OpenObtainNewHeroTips(curSelectHero, true);
    }

    private void HideSelf()
    {
        notSelectHero = false;
        
        gameObject.SetActive(false);
        objUIHeroModule.SetActive(false);
        // The clone is hidden before it is destroyed, because Destroy takes effect only at the end
        // of the frame.
        Destroy(objUIHeroModule);


        Transform heroChooseTips = Client.s_uiRoot.transform.FindChild("HeroChooseTips");

        heroChooseTips.gameObject.SetActive(true);
        GameObject heroRoot = GameObject.Find("HeroRoot");
        // Restores Camera2, not the Camera1 that RefreshChooseHero turned off.
        Transform transForm = heroRoot.transform.FindChild("Camera2");
        transForm.gameObject.SetActive(true);

        // clear effect
        K17Movie movie = transForm.GetComponent<K17Movie>();
        // Resets the K17Movie on Camera2 so its effects start from a clean state.
        movie.Reset();

        gameScene.SetActive(true);
    }
}
