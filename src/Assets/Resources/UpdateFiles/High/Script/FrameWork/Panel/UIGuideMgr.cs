/*
 * Runs a linear guide whose steps are children named Step1, Step2 and so on, counting all but one
 * child as steps. MoveNextStep shows the next step and saves its number in PlayerPrefs. Past the
 * last step, or on SkipGuide, the guide reports guideCfg.id to the server, records it on the local
 * player info, deletes the saved key and destroys itself.
 */
using UnityEngine;

public class UIGuideMgr : MonoBehaviour {
    public static UIGuideMgr s_guideUI;

    private int curStep = 0;
    private int stepCount;

    [HideInInspector]
    public Config.GuideCfg guideCfg;

    private string guideLocalSave = "GuideLocalSaveStep";

    // Use this for initialization
    void Start() {
        s_guideUI = transform.GetComponent<UIGuideMgr>();
        if (PlayerPrefs.HasKey(guideLocalSave))
        {
            curStep = PlayerPrefs.GetInt(guideLocalSave);
        }
        else
        {
            curStep = 1; 
        }
        curStep = 1;

        // With four children, stepCount is 3, so Step1 to Step3 are used.
        stepCount = transform.childCount - 1;

        Transform skipBtn = transform.FindChild("BtnSkip");
        if(skipBtn != null)
        {
            skipBtn.gameObject.SetActive(true);
            K17Tools.SetLabel(skipBtn, "Label", Config.StringImport.GetText(186));
        }

        DisplayStep(); 
    }

    // Update is called once per frame
    void Update() {

    }

    void Destroy()
    {
        s_guideUI = null;
    }

    public void DisplayStep() {
        for (int i = 1; i <= stepCount; i++)
        {
            K17Tools.SetChildActive(transform, "Step" + i, i == curStep);
        }
    }

    public void MoveNextStep()
    {
        if (curStep >= stepCount)
        {
            if (guideCfg != null)
            {
                Message.Server.finishGuide(guideCfg.id);
                Message.Client.getPlayerInfo().FinishGuide = guideCfg.id;
            }

            PlayerPrefs.DeleteKey(guideLocalSave);

            Destroy(gameObject);
            return;
        }
        curStep++;

        DisplayStep();
        // The step number is saved after each advance and flushed with Save, so the key holds the
        // latest step shown.
        PlayerPrefs.SetInt(guideLocalSave, curStep);
        PlayerPrefs.Save();
    }

    public void Show(bool b)
    {
        s_guideUI.gameObject.SetActive(b);
    }

    private void SkipGuide() 
    { 
        if (guideCfg != null)
        {
            Message.Server.finishGuide(guideCfg.id);
            Message.Client.getPlayerInfo().FinishGuide = guideCfg.id;
        }

        PlayerPrefs.DeleteKey(guideLocalSave);

        Destroy(gameObject); 
    }
}
