/*
 * Turns horizontal swipes on a world-map page into moves between pages 1 and 9. A drag fixes the
 * direction once per touch, release steps the shared map index and slides this page 960 units with
 * iTween, and past 600 units AutoDestroy has the map build the next page on the opposite side and
 * hides this one.
 */
using UnityEngine;

public class WorldMapMove : MonoBehaviour {
	
	private bool isTouch;
	private bool isDirRight;
	private bool isDirLeft;
	private bool isDragging;
	private bool isNeedMove=false;
	bool isDestroy=false;
	
	private int sumMapCount=9;
	
	private UINewWroldMapUpdata worldMap;
	
	private int dirFlag = -1;
	
	// Use this for initialization
	void Start () {
		worldMap = Message.Client.getNewWorldMapUIInstance ();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!isDragging && !isNeedMove)
		{
			// Eases at 8 times frame time and snaps to zero within 1 unit; isNeedMove then halts
			// easing until a release leaves the index at page 1 or 9.
			transform.parent.localPosition = Vector3.Lerp(transform.parent.localPosition, new Vector3(0, 0, 0), Time.deltaTime * 8f);
			if(Mathf.Abs(transform.parent.localPosition.x) < 1)
			{
				isNeedMove = true;
				transform.parent.localPosition = Vector3.zero;
				transform.localPosition = Vector3.zero;
			}
		}
	
		if(Mathf.Abs(transform.parent.localPosition.x + transform.localPosition.x) > 600 &&  isDestroy)
		{
			AutoDestroy();
		}
	}
	
	void OnDrag (Vector2 delta)
	{
		// Every drag resets the shared idle countdown to 15, even when moving is disabled.
		UINewWroldMapUpdata.notOperateTime=15;
		if (!UINewWroldMapUpdata.canBeMoveAndClick) { 
			return;		
		}
		// Only the first drag event of a touch counts; a delta within ±0.5 sets isTouch without a
		// direction, so that release moves nothing.
		if (!isTouch&&!isDestroy)
		{
			if (delta.x > 0.5)
			{
				isDirRight = true;
				isDragging = true;
				dirFlag = 1;
			}else if (delta.x <-0.5)
			{
				isDirLeft = true;
				isDragging = true;
				dirFlag = -1;
			}
			isTouch = true;
		}
	}
	
	void OnPress (bool isPressed)
	{
		UINewWroldMapUpdata.notOperateTime=15;
		if (!UINewWroldMapUpdata.canBeMoveAndClick) { 
			return;		
		}
		int index;
		if (enabled && !isPressed)
		{
			
			
			index=UINewWroldMapUpdata.getCurMapIndex ();
			// Left swipes advance only below page 9 and right swipes go back only above page 1;
			// the selected hero's new-map tip preference is saved as the next index.
			if(index<sumMapCount && isDirLeft)
			{
				
				if (worldMap.IsPopNewMapTips()) {
									
					PlayerPrefs.SetInt ("NewMapTipsForHero"+Message.Client.getSelectedHeroID(),index+1);
				
					PlayerPrefs.Save();
				}
				
				UINewWroldMapUpdata.setCurMapIndex(++index);
	
				isNeedMove=true;
				isDestroy=true;
	
				iTween.MoveTo(gameObject,transform.TransformPoint(new Vector3(dirFlag*960, transform.localPosition.y, transform.localPosition.z)),0.8f);
			}
			
			if(index > 1 && isDirRight)
			{
				UINewWroldMapUpdata.setCurMapIndex(--index);
	
				isNeedMove=true;
				isDestroy=true;
	
				iTween.MoveTo(gameObject,transform.TransformPoint(new Vector3(dirFlag*960, transform.localPosition.y, transform.localPosition.z)),0.8f);
			}
			
	
		
			if(UINewWroldMapUpdata.getCurMapIndex()==1 || UINewWroldMapUpdata.getCurMapIndex()==sumMapCount)
			{
				isNeedMove=false;
			}
			isTouch = false;
			isDirLeft = false;
			isDirRight = false;
			isDragging = false;	
		}
	}
	//自动销毁
	void AutoDestroy()
	{
		isDestroy=false;
		UINewWroldMapUpdata worldMap= Message.Client.getNewWorldMapUIInstance();
		worldMap.CreateMapDetail(-dirFlag);
		gameObject.SetActive(false);
	}
	
	//自动前往下张地图页
	public void AutoMoveNext()
	{
		// Advances without the page-9 bound that OnPress applies.
		isDirLeft = true;
		dirFlag = -1;
		int index=UINewWroldMapUpdata.getCurMapIndex ();
		UINewWroldMapUpdata.setCurMapIndex(++index);
		
		isNeedMove=true;
		isDestroy=true;
		
		iTween.MoveTo(gameObject,transform.TransformPoint(new Vector3(dirFlag*960, transform.localPosition.y, transform.localPosition.z)),0.8f);
	}

}
