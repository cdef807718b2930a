/*
 * Switches to panel 5 from the world map. The WorldMapScroll object is destroyed, the panel loads,
 * the tavern's previous panel is recorded as 1, and the GoBattle point box closes.
 */
using UnityEngine;
using Config;

public class ClickChangeHeroGoBattle : MonoBehaviour 
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public Trigger trigger = Trigger.OnClick;
	
	private void Start()
	{	
	}
	
	private void Update()
	{
	}
	
	private void OnClick() 
	{
		if (enabled && trigger == Trigger.OnClick) 
		{
			GameObject worldMapObj = GameObject.Find("WorldMapScroll");
			if(worldMapObj != null)
			{
				// DestroyImmediate removes the object now rather than at the end of the frame, so
				// it is gone before UIPanelLoad runs.
				GameObject.DestroyImmediate(worldMapObj);
			}
			
			UIPanelMgr.Instance().setCurPanelIndex(5);
			UIPanelMgr.Instance().UIPanelLoad();
			UITavernUpdate.prePanelIndex = 1;
			
			MessageBoxSpace.InfoBox.RemovePointBox("GoBattle");
		}
	}
}
