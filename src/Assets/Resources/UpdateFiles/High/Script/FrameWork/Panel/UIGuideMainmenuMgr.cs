/*
 * Shows a main-menu guide one step at a time. Start stores itself in s_guideUI, shows step 1 and
 * hides the main menu's right menu. MoveNextStep blocks the screen, hides the guide and schedules
 * DisplayStep after the delay; DisplayStep then removes the block and shows the next step.
 */
using UnityEngine;

public class UIGuideMainmenuMgr : MonoBehaviour {
    public static UIGuideMainmenuMgr s_guideUI;

    private int curStep = 0;

    [HideInInspector]
    public Config.GuideCfg guideCfg;

    // Use this for initialization
    void Start()
    {
        s_guideUI = transform.GetComponent<UIGuideMainmenuMgr>();
        curStep = 1;
        DisplayStep();

        UIMainMenuUpdate mainmenu = Message.Client.getMainMenuUIInstance();
        if (mainmenu != null)
            mainmenu.ShowRightMenu(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Destroy()
    { 
        s_guideUI = null;
    }

    void DisplayStep()
    {
        Show(true);
        MessageBoxSpace.InfoBox.RemoveScreenBlock();
        // Toggles Step1 to Step(STEP_SUM-2) so that only the current step is active.
        for (int i = 1; i <= (int)Global.GuideStep.STEP_SUM - 2; i++)
        {
            K17Tools.SetChildActive(transform, "Step" + i, i == curStep);
        }
        if (curStep == (int)Global.GuideStep.STEP_MENU_FUNUI)
        {
           

            Transform transMenuFunui = this.transform.FindChild("Step2");
            for (int i = 1; i <= transMenuFunui.childCount; i++)
            {
                string sName = "FunUI" + i;
                if (i < 10)
                {
                    sName = "FunUI0" + i;
                }
                // In the FunUI step, only the child of Step2 whose number equals guideCfg.id is
                // shown; id 3 shows FunUI03.
                K17Tools.SetChildActive(transMenuFunui, sName, i == guideCfg.id);
            }
        }
    }

    public void MoveNextStep(float delay = 0.5f)
    {
        if(curStep >= (int)Global.GuideStep.STEP_SUM - 2)
        {
            Destroy(gameObject);
            return;
        }
        curStep++;


        MessageBoxSpace.InfoBox.CreateScreenBlock();
        Show(false); 

        Invoke("DisplayStep", delay);



    }

    public void Show(bool b)
    {
        s_guideUI.gameObject.SetActive(b);
    }
}
