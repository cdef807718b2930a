/*
 * Shows the activity list and an activity's detail popup. Start loads the row and detail prefabs,
 * finds the grid and builds the top bar before RefreshActivity fills rows. The rows are named by
 * list position and reused across refreshes. OpenActivityDetail fills a single reused detail panel
 * under the message box's center offset, with three bonus tiers, their targets and a score bar.
 */
using UnityEngine;
using System.Collections;
using Config;
using Message;
using System;

public class UIActivityUpdate : MonoBehaviour {
	
	private Transform transActivityGrid;
	private UnityEngine.Object objActivityUnit;
	private UnityEngine.Object objActivityDetail;
	// Use this for initialization
	void Start () {
	
		// The prefabs must be loaded and the grid found before RefreshActivity, which instantiates
		// from objActivityUnit and adds rows under the grid.
		objActivityUnit = K17Tools.Load ("Prefab/ActivityPre/ActivityUnit");
		objActivityDetail = K17Tools.Load ("Prefab/ActivityPre/ActivityDetail");
		transActivityGrid = transform.FindChild("PanelFrame/Anchor-Center/offset/AllActivitys/DragPanel/ActivityGrid");
		
		Client.CreateGameTopBar ("PanelActivity/PanelFrame/Anchor-Top/offset", "Activity"); 

		
		RefreshActivity ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void RefreshActivity()
    {
			System.Collections.ArrayList displayActivity = new System.Collections.ArrayList ();
			ActivityMgr.Instance().GetDisplayActivity(ref displayActivity);
				for (int i=0;i<displayActivity.Count;i++) {

					Activity activity = displayActivity[i] as Activity;

					// Rows are keyed by position ("Activity1", "Activity2"…), not by activity, so
					// a row can show a different activity after the display list changes.
					Transform activityUnit = transActivityGrid.FindChild("Activity"+(i+1));
					//搜尋Unit,當找到null時要由prefab重新產生
					if(activityUnit==null){
						GameObject aActivityUnit = (UnityEngine.Object.Instantiate(objActivityUnit) as GameObject);

						K17Tools.AddChild(transActivityGrid.gameObject,aActivityUnit,Vector3.zero,Vector3.one,"Activity"+(i+1));

						activityUnit = aActivityUnit.transform;
					}
					// A reused row may have been hidden, so each row that gets filled is made
					// active again.
					activityUnit.gameObject.SetActive(true);
					Transform transFrame = activityUnit.FindChild("Frame");
					//index點選後的回傳值
					ClickAActivity clickAActivity = transFrame.GetComponent<ClickAActivity>();
					if(clickAActivity!=null){
						// The click handler stores the activity's own index, which
						// OpenActivityDetail later looks up through ActivityMgr.
						clickAActivity.activityIndex = activity.index;

					}
					K17Tools.SetSprite(activityUnit,"Icon",string.Empty, 1);
					K17Tools.SetLabel(activityUnit,"Name",activity.name);
					K17Tools.SetLabel(activityUnit,"RemainTimeDesc","Remain Time");
					K17Tools.SetLabel(activityUnit,"RemainTime",string.Empty);
				}
		UIGrid uiGrid = transActivityGrid.GetComponent<UIGrid> ();
		uiGrid.Reposition ();
    }
	/// <summary>
	/// Deactivates every row under the grid; only rows that a later RefreshActivity fills become
	/// visible again.
	/// </summary>
	private void HideAllPreActivity(){
		for (int i=0; i<transActivityGrid.childCount; i++) {
			Transform transtActivityChid = transActivityGrid.GetChild(i);
			transtActivityChid.gameObject.SetActive(false);
		}
	}
	public void OpenActivityDetail(int activityIndex){
		Activity activity = ActivityMgr.Instance().GetActivity(activityIndex);
		
		if(activity==null){
			return;
		}
		GameObject localOffset = MessageBoxSpace.MessageBox.objCenterOffset;
		
		// The detail panel is found by the name "ActivityDetail", so repeated opens refill one
		// instance instead of stacking new ones.
		Transform transItems = localOffset.transform.FindChild ("ActivityDetail");
		//搜尋Unit,當找到null時要由prefab重新產生
		if(transItems==null){
			GameObject aActivityDetail = (UnityEngine.Object.Instantiate(objActivityDetail) as GameObject);
			
			K17Tools.AddChild(localOffset,aActivityDetail,Vector3.zero,Vector3.one,"ActivityDetail");
			
			transItems = aActivityDetail.transform;
		}
		
		Transform transDetail = transItems.FindChild ("Items");
		K17Tools.SetLabel(transDetail,"Name",activity.name);
		K17Tools.SetLabel(transDetail,"Detail",activity.detail);
		// Score thresholds for bonus tiers 1 to 3, used only in the label text; tier 2 reads
		// "700score bonus: " plus the item name, "x" and the count.
		int [] scoreInterval = new int[]{300,700,1000};
		for (int index = 1; index <=3; index++) {
			int itemID = activity.GetBonusItemID(index);
			int itemCount = activity.GetBonusItemCount(index);
			StorageItem bonusItem = StorageItemCfg.Instance().getStorageItem(itemID);
			if(bonusItem!=null){
				string bonusItemDesc = scoreInterval[index-1]+"score bonus: "+bonusItem.GetName()+"x"+itemCount;
				K17Tools.SetLabel(transDetail,"BonusGrid/Bonus"+index+"/Label",bonusItemDesc);
			}

			string targetDesc = activity.GetTargetDesc(index);
			// A target row is shown only when its description is not empty; otherwise it is
			// hidden.
			if(targetDesc!=string.Empty){
				K17Tools.SetChildActive(transDetail,"TargetGrid/Bonus"+index,true);
				K17Tools.SetLabel(transDetail,"TargetGrid/Bonus"+index+"/Label",targetDesc);
			}
			else{
				K17Tools.SetChildActive(transDetail,"TargetGrid/Bonus"+index,false);
			}
		}
		Transform transProgressBar = transDetail.FindChild ("Progress/Progress Bar");
		UISlider slider = transProgressBar.GetComponent<UISlider>();
		// Fill is the current score over 1000 as a float, so a score of 450 gives 0.45.
		slider.sliderValue = activity.curScore/1000f;
		
	}
	private void RefreshActivityTarget(Activity activity,Transform transItems){

	}
	private void ClickBtnBack()
	{
		// Going back sets panel index 0 and then loads it through UIPanelMgr, in that order.
		UIPanelMgr.Instance().setCurPanelIndex(0);
		UIPanelMgr.Instance().UIPanelLoad();
	}
}
