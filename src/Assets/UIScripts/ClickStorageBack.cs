/*
 * Leaves the storage screen. It returns to panel 0 or to the earlier panel, destroys the
 * ScrollView object, clears new-item marks locally and on the server, and rebuilds the city model
 * if the hero changed.
 */
using UnityEngine;
using UnityEngine ;
using Config ;
using Message;

public class ClickStorageBack : MonoBehaviour {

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
			UIStorageUpdate uiInstance = Message.Client.getStorageUIInstance () ;
			if(uiInstance != null)
			{
				int panelIndex = 0 ;
				// When prePanelIndex is 0, panel 0 is loaded; otherwise the earlier panel is shown
				// again and prePanelIndex is reset to 0 for the next visit.
				if(UIStorageUpdate.prePanelIndex == 0)
				{
                    panelIndex = 0;
                    UIPanelMgr.Instance().setCurPanelIndex(panelIndex);
                    UIPanelMgr.Instance().UIPanelLoad();
                }
                else
                {
                    UIPanelMgr.Instance().ShowOrigionPanel();
                    UIStorageUpdate.prePanelIndex = 0;
                }

				// Find returns the first active object named ScrollView in the scene, which is
				// destroyed at once.
				GameObject obj = GameObject.Find ("ScrollView") ;
				if(obj != null)
				{
					GameObject.DestroyImmediate (obj) ;
				}

				Message.Server.clearStorageNew () ;
				Config.PlayerEquipManager.Instance ().ClearNew () ;
				Config.PlayerItemManager.Instance ().ClearNew(0) ;

				// The flag is cleared as the request is sent, so each change triggers one rebuild.
				if(Message.Client.isHeroChange)
				{
					UIMainMenuUpdate.gChangePlayer = true ;					
					Message.Client.isHeroChange = false ;
					Message.Server.changeCityModule() ;
				} 
			}
		}

	}

}
