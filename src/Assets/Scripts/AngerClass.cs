/*
 * Drives the anger bar on the HUD. Start finds the description and value labels under AngerLabel,
 * caches the slider from ProGressBar and resets the bar to empty with the skill button hidden.
 * AddAnger takes the current anger total and moves the slider. At or above full it hides the
 * labels, tells the local player's inputAnswer the skill is ready, shows the button and plays a
 * one-time effect; below full it does the reverse. isShowFullEffect is shared between AddAnger and
 * ShowAngerFullEffect so the effect plays only once per fill.
 */
using UnityEngine;

public class AngerClass : MonoBehaviour {

    public int MaxAnger = 100;
    public int WhenTimeAnger;
    //一个物体，这个物体是按钮，愤怒技能可用的时候出现在游戏中
    public GameObject AngerButton;
    //愤怒进度条
    public GameObject ProGressBar;
    public UISlider m_SliderCom;
    public GameObject preAngerFull;

    Transform transAngerDesc;
    Transform transAngerValue;
    UILabel labelAngerValue;

    /// <summary>
    /// Set when the full effect plays and cleared whenever anger drops below full, so repeated full
    /// updates do not spawn it again.
    /// </summary>
    bool isShowFullEffect = false;

	// Use this for initialization
	void Start () 
    {
        transAngerDesc = this.transform.FindChild("AngerLabel/AngerDesc");
        K17Tools.SetLabel(this.transform, "AngerLabel/AngerDesc", Config.StringImport.GetText(290));

        transAngerValue = this.transform.FindChild("AngerLabel/AngerValue");
        if (transAngerValue != null)
        {
            labelAngerValue = transAngerValue.GetComponent<UILabel>();
            if (labelAngerValue != null)
            {
                labelAngerValue.text = 0 + "%";
            }

        }

        //获取愤怒进度条
        m_SliderCom = ProGressBar.GetComponent<UISlider>();
        // Runs only after m_SliderCom is assigned, since ClearAnger writes its sliderValue.
        ClearAnger();
	}
    
    //----------------------清空愤怒-----------------------
    private void ClearAnger()
    {
        m_SliderCom.sliderValue = 0;
        K17Tools.SetIsVisible(AngerButton, false);
    }
	
    //---------------添加愤怒--------------
    public void AddAnger(int Vaule)
    {
        // The argument replaces the stored anger rather than adding to it; for example
        // AddAnger(50) then AddAnger(30) leaves 30.
        WhenTimeAnger = Vaule;

        // Multiplying by 1f forces float division: 50 with MaxAnger 100 gives 0.5, where integer
        // division would give 0.
        float InsliderValue = 1f * WhenTimeAnger / MaxAnger;

        m_SliderCom.sliderValue = InsliderValue;
        
        //一百之后这个进度条全白了而且这个按钮会出现
        {
            // Any value at or above MaxAnger counts as full, e.g. 120 with MaxAnger 100 gives 1.2
            // and takes this branch.
            if (1f * WhenTimeAnger / MaxAnger >= 1f)
            {
                //百分比和文字消失
                {
                    transAngerDesc.gameObject.SetActive(false);
                    transAngerValue.gameObject.SetActive(false);
                }

                //愤怒技能条转好
                {
                    inputAnswer inAnswer = Message.Client.GeSelf().GetComponent<inputAnswer>();
                    inAnswer.setAngerSkill(true);
                }
                //愤怒按钮出现
                CanUseAngerSkill();

                //技能可使用特效
                if (!isShowFullEffect)
                {
                    ShowAngerFullEffect();
                }
                


            }
            else    //怒气值没满
            {
                isShowFullEffect = false;
                transAngerDesc.gameObject.SetActive(true);
                transAngerValue.gameObject.SetActive(true);
                
                //愤怒技能不可用
                inputAnswer inAnswer = Message.Client.GeSelf().GetComponent<inputAnswer>();
                inAnswer.setAngerSkill(false);

                //愤怒按钮消失
                CanNotUseAngerSkill();
                
                //百分比显示
                if (labelAngerValue != null)
                {
                    // Shows the raw value with a percent sign, which equals the bar's percentage
                    // only while MaxAnger is 100.
                    labelAngerValue.text = Vaule + "%";
                }
            }
        }

    }

    //------------不可以使用愤怒技能------------
    public void CanNotUseAngerSkill()
    {
        K17Tools.SetIsVisible(AngerButton, false);
    }

    //-------------可以使用愤怒技能------------
    public void CanUseAngerSkill()
    {

        K17Tools.SetIsVisible(AngerButton, true);
    }

    //------------ShowAngerFullEffect愤怒条满了，显示一个特效------------
    void ShowAngerFullEffect()
    {
        isShowFullEffect = true;
        GameObject angerFull = Instantiate(preAngerFull) as GameObject;
        if (angerFull != null)
        {
            K17Tools.AddChild(gameObject, angerFull, new Vector3(35, -20, -10), new Vector3(500,500,500), "AngerFullEffect");
            // The child is named AngerFullEffect so that DestroyAngerFullEffect, invoked two
            // seconds later, can find it by name and remove it.
            Invoke("DestroyAngerFullEffect", 2);
        }
        
        PopupSysteam.AddNewPopUPtips(PopupSystem_PopupType.AngerTips, string.Empty, null);

    }

    //------------DestroyAngerFullEffect消除愤怒条特效------------
    void DestroyAngerFullEffect()
    {
        Transform transAngerFull = transform.FindChild("AngerFullEffect");
        if (transAngerFull != null)
        {
            DestroyObject(transAngerFull.gameObject);
        }
    }
}
