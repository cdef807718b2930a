/*
 * Builds and refreshes the achievement list: for each entry in the achievement table it reuses or
 * creates a prefab row named "Achieve"+id under a grid, fills it from the config and the player's
 * progress, then lays out the grid. While filling rows, RefreshAchieve picks a row to focus and,
 * if found, scrolls the drag panel by an offset computed from focusAchieveID, then resets that ID.
 * RefreshSingleAchieve chooses one of three row states (completed, reward to claim, in progress)
 * and uses ChangeStars for the star icons. AwardStarAnim plays a scale pop on one star of an
 * existing row and needs the grid transform found first.
 */
using UnityEngine;
using System.Collections;
using Config;
using Message;

using System;
public class UIAchieveUpdate : MonoBehaviour {
	
	/// <summary>
	/// Cached grid that holds one child row per achievement, found by its path under this object.
	/// </summary>
	private Transform transAchieveGrid;
	
	/// <summary>
	/// Static, so a value set before a refresh is shared by every instance and stays until
	/// RefreshAchieve consumes it and sets it back to 0.
	/// </summary>
	[HideInInspector]
	public static int focusAchieveID = 0;
	
	// Use this for initialization
	void Start () {
		transAchieveGrid = transform.FindChild("AchieveUI/AchieveDragPanel/AchieveGrid");
		RefreshAchieve ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Looks the grid up again when it is still null, so a call that comes before Start has run
	/// still works.
	/// </summary>
	public void RefreshAchieve(){
		if (transAchieveGrid == null)
			transAchieveGrid = transform.FindChild("AchieveUI/AchieveDragPanel/AchieveGrid");
		UnityEngine.Object preObjAchitve = K17Tools.Load ("Prefab/SingleAchieve");
		K17Tools.SetLabel(transform, "AchieveUI/Label",StringImport.GetText(392));
		System.Collections.ArrayList achieveTable = new System.Collections.ArrayList ();
		
		achieveTable = AchieveCfg.Instance().GetAchieveTable ();
		System.Collections.IEnumerator enumeAchieve = achieveTable.GetEnumerator ();
		Transform transFocusAchieve = null;
		while (enumeAchieve.MoveNext ()) {
			Achieve achieve = enumeAchieve.Current as Achieve;
			
			// Rows are matched by the name "Achieve"+id, so repeat refreshes update the existing
			// rows instead of adding duplicates.
			Transform singleAchieve = transAchieveGrid.FindChild("Achieve"+achieve.id);
			//搜尋Unit,當找到null時要由prefab重新產生
			if(singleAchieve==null){
				GameObject singleAch = (UnityEngine.Object.Instantiate(preObjAchitve) as GameObject);
				
				K17Tools.AddChild(transAchieveGrid.gameObject,singleAch,Vector3.zero,Vector3.one,"Achieve"+achieve.id);
				RefreshSingleAchieve(singleAch.transform,achieve);
				// A row whose id equals focusAchieveID always becomes the focus, even over a row
				// already picked for a pending reward earlier in the loop.
				if(achieve.id == focusAchieveID){
					transFocusAchieve = singleAch.transform;
				}
				PlayerAchieve pAchieve = PlayerAchieveMgr.Instance().GetPlayerAchieve(achieve.id);
				// Otherwise the first row in table order whose reached step is above its claimed
				// step, meaning a reward is waiting, becomes the focus.
				if(pAchieve != null && pAchieve.step>pAchieve.getStep && transFocusAchieve == null){
					transFocusAchieve = singleAch.transform;
				}
				
			}else{//已經有Unit直接更新它
				RefreshSingleAchieve(singleAchieve,achieve);
				if(achieve.id == focusAchieveID){
					transFocusAchieve = singleAchieve;
				}
				PlayerAchieve pAchieve = PlayerAchieveMgr.Instance().GetPlayerAchieve(achieve.id);
				if(pAchieve != null && pAchieve.step>pAchieve.getStep && transFocusAchieve == null){
					transFocusAchieve = singleAchieve;
				}
			}
		}
		// Reposition runs after all rows exist so that newly added rows take their places in the
		// grid layout.
		UIGrid uiGrid = transAchieveGrid.GetComponent<UIGrid> ();
		uiGrid.Reposition ();
		
		Transform transDragPanel = transform.FindChild("AchieveUI/AchieveDragPanel");
		
		UIDraggablePanel dragPanel = transDragPanel.GetComponent<UIDraggablePanel> ();
		// The scroll is skipped when no row was chosen, and then focusAchieveID is kept for a
		// later refresh.
		if (dragPanel != null && transFocusAchieve!=null) {
			bool isEnd = achieveTable.Count == focusAchieveID;
			// The offset comes from focusAchieveID, with 300 per row; focusAchieveID 5 gives
			// -(4*300-220) = -980, and when 5 is also the table count the last-row formula gives
			// -(3*300-180) = -720.
			float pos = -( (focusAchieveID-1)*300f -220f);
			if(isEnd)
				pos = -((focusAchieveID-2)*300f -180f);
			// Offsets above -20 are clamped; focusAchieveID 1 gives 220, and a focus chosen only
			// for a pending reward leaves the ID at 0, giving 520, so both become -20.
			if(pos>-20){
				pos = -20f;
			}
			dragPanel.MoveRelative(new Vector3(pos,0,0));
			focusAchieveID = 0;
		}
	}
	//singleAchieve : prefab
	private void RefreshSingleAchieve(Transform transSingleAchieve,Achieve achieve){
		if (transSingleAchieve == null || achieve == null)
						return;
		Transform transStars = transSingleAchieve.FindChild ("Stars");
		PlayerAchieve pAchieve = PlayerAchieveMgr.Instance().GetPlayerAchieve (achieve.id);
		if (pAchieve != null) {
				
				int displayStep = pAchieve.GetDisplayStep();
				ChangeStars(transStars,pAchieve.step);
				Transform transProgressBar = transSingleAchieve.FindChild ("AchieveProgress/Progress Bar");
				Transform transBtnAward = transSingleAchieve.FindChild ("AchieveProgress/BtnAward");
				Transform transCompleteLabel = transSingleAchieve.FindChild ("AchieveProgress/CompleteLabel");
				
				
				//3顆星以上為completed
				if(pAchieve.getStep>=3){
					transProgressBar.gameObject.SetActive(false);
					transBtnAward.gameObject.SetActive(false);
					transCompleteLabel.gameObject.SetActive(true);
					K17Tools.SetLabel(transCompleteLabel.parent,"CompleteLabel",StringImport.GetText(396));
				}else if(displayStep<pAchieve.step) {		
					//可換獎勵狀態
					transProgressBar.gameObject.SetActive(false);
					transBtnAward.gameObject.SetActive(true);
					transCompleteLabel.gameObject.SetActive(false);
					ClickAwardReward btnAward = transBtnAward.GetComponent<ClickAwardReward>();
					btnAward.SetWhichAchieve(pAchieve.id);
				}else{
					//更新進度中狀態
					transProgressBar.gameObject.SetActive(true);
					transBtnAward.gameObject.SetActive(false);
					transCompleteLabel.gameObject.SetActive(false);
					UISlider slider = transProgressBar.GetComponent<UISlider>();
					if(slider!=null){
						float sliderValue = 0;

						if(achieve.IsDisplayStep()){
							// Fill is value over the target of the displayed step, e.g. 30 of 50
							// gives 0.6, and stays 0 when the achievement does not display steps.
							sliderValue = (float)pAchieve.value/(float)achieve.GetStep(displayStep);
						}
						slider.sliderValue = sliderValue;

					}
				}
				
				StorageItem item = StorageItemCfg.Instance().getStorageItem(achieve.GetItemID(displayStep));
				
				if(achieve.IsDisplayStep())
				{
					K17Tools.SetLabel(transSingleAchieve,"AchieveProgress/Progress Bar/Label",pAchieve.value+"/"+achieve.GetStep(displayStep));
				}
				else
				{
					int value = 0;
					// Achievements that do not display steps show a single pass or fail count: 1/1
					// once the value reaches the target, else 0/1.
					if(pAchieve.value >= achieve.GetStep(displayStep))
					{
						value = 1;
					}
					K17Tools.SetLabel(transSingleAchieve,"AchieveProgress/Progress Bar/Label",value+"/"+1);
				}
				K17Tools.SetLabel(transSingleAchieve,"Reward/Count","x"+achieve.GetItemCount(displayStep));
				K17Tools.SetSprite(transSingleAchieve, "Reward/Icon", item.icon, 1);
				// The reward and target follow the displayed step, while the description uses the
				// claimed step.
				K17Tools.SetLabel(transSingleAchieve,"AchieveDesc/Label",achieve.GetDesc(pAchieve.getStep));
		}else{
			//尚未開始該成就
			ChangeStars(transStars,0);
			
			StorageItem item = StorageItemCfg.Instance().getStorageItem(achieve.item[0]);

			if(achieve.IsDisplayStep())
			{
				K17Tools.SetLabel(transSingleAchieve,"AchieveProgress/Progress Bar/Label",0+"/"+achieve.step[0]);
			}
			else
			{
				K17Tools.SetLabel(transSingleAchieve,"AchieveProgress/Progress Bar/Label",0+"/"+1);
			}
			K17Tools.SetLabel(transSingleAchieve,"Reward/Count","x"+achieve.itemCount[0]);
			K17Tools.SetSprite(transSingleAchieve, "Reward/Icon", item.icon, 1);
			Transform transProgressBar = transSingleAchieve.FindChild ("AchieveProgress/Progress Bar");
			UISlider slider = transProgressBar.GetComponent<UISlider>();
			if(slider!=null){
				slider.sliderValue = 0;
			}
			K17Tools.SetLabel(transSingleAchieve,"AchieveDesc/Label",achieve.GetDesc(0));
		}
		K17Tools.SetLabel(transSingleAchieve,"Name",achieve.GetName());
		K17Tools.SetLabel(transSingleAchieve,"AchieveProgress/BtnAward/Label",StringImport.GetText(149));
		K17Tools.SetLabel(transSingleAchieve,"AchieveProgress/Label",StringImport.GetText(394));
		K17Tools.SetLabel(transSingleAchieve,"Reward/RewardDesc",StringImport.GetText(393));
		K17Tools.SetLabel(transSingleAchieve,"AchieveProgress/Progress Bar/ProgressDesc",StringImport.GetText(207));
	}
	/// <summary>
	/// Star "Star"+index turns on its Complete child when step is at least index, so step 2 lights
	/// stars 1 and 2 and leaves star 3 off.
	/// </summary>
	private void ChangeStars(Transform stars,int step){
		for (int index = 1; index <=3; index++) {
			Transform transStar = stars.FindChild("Star"+index+"/Complete");
			if(step<index)
			{
				transStar.gameObject.SetActive(false);
			}else {
				transStar.gameObject.SetActive(true);
			}
		}
	}
	private void CloseAchieve()
	{
		UIMainMenuUpdate mainUIManager = Client.getMainMenuUIInstance ();
		if (mainUIManager != null) {
			mainUIManager.CloseAchieve();
		}
	}
	/// <summary>
	/// Sets the star to its base scale, then iTween ScaleFrom animates it from twice that size,
	/// 116x126, back down to 58x63 over half a second.
	/// </summary>
	public void AwardStarAnim(int achieveID,int step){
		Transform achieve = transAchieveGrid.FindChild("Achieve"+achieveID);
		if(achieve!=null){
			Transform star = achieve.FindChild("Stars/Star"+step+"/Complete");
			star.localScale = new Vector3(58,63,1);
			Vector3 toScale = star.localScale * 2.0f;
			
			iTween.ScaleFrom(star.gameObject, toScale, 0.5f);
		}
	}
}
