/*
 * Leaves the tavern screen. It marks both building tips in PlayerPrefs, resets pending temporary
 * values, loads panel 0 or 1, and asks the server to rebuild the city model when the hero or skin
 * changed.
 */
using UnityEngine;
using Config ;
using Message ;

public class ClickTavernBack : MonoBehaviour {
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public Trigger trigger ;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnClick()
	{
		if(enabled)	
		{
			if(trigger == Trigger.OnClick)
			{

				UITavernUpdate uiInstance = Message.Client.getTavernUIInstance () ;
                if (uiInstance != null)
                {
                    // Both tip keys are set to 1 and saved every time the screen is left.
                    PlayerPrefs.SetInt("BuildingTipHero", 1);
                    PlayerPrefs.SetInt("BuildingTipSkin", 1);
                    PlayerPrefs.Save();
					PlayerHero hero = Config.PlayerHeroManager.Instance().getHero(uiInstance.selectedHero);
					
			        int panelIndex = 0 ;
			        // A prePanelIndex of 0 returns to panel 0. Any other value returns to panel 1
			        // and resets prePanelIndex, so the next exit goes to panel 0 unless it is set
			        // again.
			        if(UITavernUpdate.prePanelIndex == 0)
			        {
			            panelIndex = 0 ;
			        }
			        else
			        {
			            panelIndex = 1 ;
			            UITavernUpdate.prePanelIndex = 0;
			        }
                    
                    // Temporary values are reset only when their sum is positive.
                    if(UITavernUpdate.getTemValueSum() > 0)
                    {
                        UITavernUpdate.temValueInit();
                    }
			        Config.UIPanelMgr.Instance().setCurPanelIndex(panelIndex);
			        Config.UIPanelMgr.Instance().UIPanelLoad();

                    // Both flags are cleared before the single request, so a hero change and a
                    // skin change together cause one rebuild.
                    if (Message.Client.isSkinChange || Message.Client.isHeroChange)
                    {
                        UIMainMenuUpdate.gChangePlayer = true;
                        Message.Client.isSkinChange = false;
                        Message.Client.isHeroChange = false;
                        Message.Server.changeCityModule();
                    }
                    
				}
			}
		}

	}

}
