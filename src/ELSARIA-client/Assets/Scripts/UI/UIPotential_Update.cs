/*
 * Runs the two-page hero potential panel: page 1 replenishes a hero's potential by spending an
 * item, and page 2 trains potential by spending a training item. Start takes a copy of the
 * potential data. refreshView then rebuilds the lists of owned and not-bought hero ids and fills
 * one cell per hero on whichever page is showing. The click handlers check eligibility with
 * getAddCellStatus or getTrainStatus, record the cell index and send the request to Server. When
 * addAck or trainAck runs, it shows a touch shield, animates the bars from their old values and,
 * two seconds later, redraws the page, which removes the shield again. A separate buy-hero popup
 * stores selectedHeroid, shows the hero's model and buys the hero with gold or gems.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using Message;
using System;

public class UIPotentialUpdate : MonoBehaviour 
{
	/// <summary>
	/// Start hides the second tab (Checkbox2) while the highest hero level is below this value; for
	/// example, a highest level of 19 hides it. RefreshPage2 and getTrainStatus each declare a
	/// local variable with the same name, which hides this constant inside those methods.
	/// </summary>
	const int openTrainLevel = 20; 
	
	/// <summary>
	/// Lowest hero level allowed to train; getTrainStatus returns Reason_Train_MinLevel below it,
	/// and the MinLevel message shows this number.
	/// </summary>
	const	int Potential_Train_StartLevel = 10;

	const   int openTrainLevel_Yes = 1;
	const   int openTrainLevel_No = 2;
	
	/// <summary>
	/// Page numbers start at 1, so ShowCurPage compares index i + 1 with curPage and transPages[0]
	/// holds page 1.
	/// </summary>
	const int PotentialPage1 = 1;
	const int PotentialPage2 = 2;
	const int pageCount = 2;
	
	public const int Potential_Replenish_NeedItemId = 3203;
	public const int Potential_Trainbook_Itemid = 3204;		
	
	/// <summary>
	/// Number of training items one train costs; both getTrainStatus and the page 2 cost label
	/// compare the item count against it.
	/// </summary>
	const int TrainCost_BookNum = 1;
	/// <summary>
	/// Reason codes are negative; the status methods return 0 when the action is allowed. Callers
	/// test status &gt;= 0 to send a request and status &lt; 0 to grey out a button, and each code
	/// maps to one message in the click handlers.
	/// </summary>
	const int Reason_Add_OutUseCount = -1;
	const int	Reason_Add_NoEnergyBook =  -2;
	const int Reason_Add_FullPotential = -3;
	const int Reason_Add_MaxHeroLevel = -4;
	
	const int Reason_Train_TrainMaxLevel = -5;
	const int Reason_Train_NoTrainBook = -6;
	const int Reason_Train_ZeroPotential = -7;
	const int Reason_Train_MinLevel = -8;	
	const int Reason_Train_TriesLimit = -9;
		
	/// <summary>
	/// Subtracted from the highest hero level to give the training level cap; a highest level of 30
	/// blocks training for heroes at level 25 or above.
	/// </summary>
	const int PotentialTrainLevelTag = 5;
	
	public const float Potential_Replenish_AddPercent = 0.25f;
	public const float Potential_Train_ExchangePercent = 0.25f;
	
	
	/// <summary>
	/// Copy of the owned heroes' potential entries. Its positions match cells Cell1..CellN and the
	/// ids stored on each cell's buttons.
	/// </summary>
	List<PotenData> potentialData;
	/// <summary>
	/// Hero ids from 1 to heroCount that have no entry in potentialData; these fill the cells after
	/// the owned ones.
	/// </summary>
	List<int> notBuyHeroid;
	List<int> tempList;
	/// <summary>
	/// refreshData treats hero ids as the range 1..heroCount.
	/// </summary>
	int heroCount;
	
	int curPage;
	/// <summary>
	/// -1 means no hero is selected; buyHeroGold and buyHeroGem act only when it is above 0.
	/// </summary>
	int selectedHeroid = -1;
	
	/// <summary>
	/// Set to the replenish cost just before an add request is sent; it is public, so other code
	/// can read the amount about to be spent.
	/// </summary>
	public int Replenish_PreToDeleteNum ; 

	/// <summary>
	/// Position in potentialData of the cell whose add request is waiting for a reply; addAck does
	/// nothing while it is below 0.
	/// </summary>
	int AddCellIndex = -1;
	/// <summary>
	/// Position in potentialData of the cell being trained; set by ClickBtnTrainPotential before
	/// the request, read by trainAck.
	/// </summary>
	int TrainCellIndex = -1;
	
	/// <summary>
	/// Hidden template cell for each page; clones named Cell1, Cell2, ... are added under the same
	/// parent.
	/// </summary>
	Transform page1_Cell;
	Transform page2_Cell;

	Transform[] transPages = new Transform[pageCount];
	Transform transBuyHero;
	
	/// <summary>
	/// The hero's exp and level just before a train request; trainAck animates the exp bar from
	/// these values.
	/// </summary>
	int trainStartExpValue;
	int trainstartLevel;	
	GameObject heroModuleFrame ;
	UIModuleInit heroModule;
	/// <summary>
	/// Main-scene directional light; it is switched off while the buy-hero popup shows a model and
	/// switched on again when the popup closes.
	/// </summary>
	Transform scenceLight;
	
	// Use this for initialization
	void Start () 
	{
		// Takes a new list built from the manager's data, so later Clear calls here leave the
		// manager's list untouched.
		potentialData = new List<PotenData>(PlayerHeroManager.Instance().GetPotentialData().ToArray());
		notBuyHeroid = new List<int>();
		tempList = new List<int>();

		heroCount = HeroCfg.Instance().getHeroCount();

		PlayerInfo playerInfo = Client.getPlayerInfo();
		
		curPage = PotentialPage1;

		//是否能点击
		canBeTouch();
		
		GameObject scence = GameObject.Find("UIMainScence");
		if(scence != null)
		{
			scenceLight = scence.transform.FindChild("Lights/Directional light Main");
		}

		// The train tab opens only once some hero has reached openTrainLevel.
		int maxLevel = PlayerHeroManager.Instance().GetMaxHeroLevel();
		if(maxLevel < openTrainLevel)
		{
			Transform checkBox2 = transform.FindChild("LeftItem/Checkbox2");
			checkBox2.gameObject.SetActive(false);
		}
		
		// Pages and cell templates are looked up only when the player owns at least one hero.
		// Otherwise they stay null: ShowCurPage skips null pages, and RefreshPage1/RefreshPage2 do
		// nothing without a template.
		if(potentialData.Count > 0)
		{
			
			for(int pageIndex = 0;pageIndex < transPages.Length;++pageIndex)
			{
				// Child names are page1 and page2, matching the 1-based page numbers.
				transPages[pageIndex] = transform.FindChild("RightItem/page" + (pageIndex+1));
			}

			// The template itself stays inactive; only its clones are shown.
			page1_Cell = transform.FindChild("RightItem/page1/dragPos/DragPanel/Pos/Cell");
			page1_Cell.gameObject.SetActive(false);

			page2_Cell = transform.FindChild("RightItem/page2/dragPos/DragPanel/Pos/Cell");
			page2_Cell.gameObject.SetActive(false);

			refreshView();
		}
		
		// The buy-hero popup starts hidden and is shown only by ClickBtnBuyHero.
		transBuyHero = transform.FindChild ("BuyHero") ;

		
		if( transBuyHero != null )
		{
			transBuyHero.gameObject.SetActive( false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	//////// view part start ///////////
	
	public void refreshView()
	{
		
		// Hiding the shield here is what ends the input block started by addAck and trainAck,
		// because their delayed calls come back through refreshView.
		canBeTouch();
		
		refreshData();
		
		ShowCurPage();
		
		// Only the visible page gets its cells filled.
		switch(curPage)
		{
			case PotentialPage1:
				RefreshPage1();
				break;
			case PotentialPage2:
				RefreshPage2();
				break;		
		}
		
	}
	
	void refreshData()
	{
		potentialData.Clear();
		notBuyHeroid.Clear();
		tempList.Clear();
		
		// Rebuilt from the manager on every refresh, so each display shows the latest potential
		// values.
		potentialData = new List<PotenData>( PlayerHeroManager.Instance().GetPotentialData().ToArray() );
		
		//Fetch the potential hero Id first
		for(int i = 0;i<potentialData.Count;++i)
		{
			tempList.Add( potentialData[i].heroId );
		}
		
		//Add not buy hero into the queue
		for(int i = 0;i<heroCount;++i)
		{
			// Example: with heroCount 5 and owned ids {2, 4}, notBuyHeroid becomes {1, 3, 5}.
			if(!tempList.Contains(i+1))
			{
				notBuyHeroid.Add(i+1);
			}
		}
		
	}

	void ShowCurPage()
	{
		for (int i = 0; i < pageCount; ++i)
		{
			if ( null == transPages[i] )
			{
				continue;
			}
			// Exactly one page is active: the one whose 1-based number equals curPage.
			transPages[i].gameObject.SetActive( i + 1 == curPage );
		}

	}
	
	//Init the replenish potential system
	void RefreshPage1()
	{
		if ( page1_Cell != null )
		{
			GameObject go ;
			PlayerInfo playerInfo = Client.getPlayerInfo();
			
			string desStr1;
			
			// Text colours use [rrggbb]...[-] markup: green while tries remain, red at zero or
			// below.
			if(playerInfo.potentialReplenish_TriesLimit > 0)
			{
				desStr1 = string.Format(Config.StringImport.GetText(3177), "[00ff00]" + playerInfo.potentialReplenish_TriesLimit + "[-]");
			}
			else
			{
				desStr1 = string.Format(Config.StringImport.GetText(3177), "[e00000]" + playerInfo.potentialReplenish_TriesLimit + "[-]");
			}
			
			PlayerItem needItem = PlayerItemManager.Instance().getPlayerItemByID( Potential_Replenish_NeedItemId );
			
			int haveNeedItemNum = 0;
			if(needItem!=null)
			{
				haveNeedItemNum = needItem.count;
			}else
			{
				haveNeedItemNum = 0;
			}
			
			string desStr2;
			// Green when the item count covers the replenish cost, red otherwise.
			if( playerInfo.potentialReplenishNeedNum <= haveNeedItemNum )
			{
				desStr2 = string.Format(Config.StringImport.GetText(3178), "[00ff00]" + playerInfo.potentialReplenishNeedNum + "[-]");
			}else
			{
				desStr2 = string.Format(Config.StringImport.GetText(3178), "[e00000]" + playerInfo.potentialReplenishNeedNum + "[-]");
			}
			
			K17Tools.SetLabel(transform,"RightItem/page1/Label_des_1",desStr1);
			
			K17Tools.SetLabel(transform,"RightItem/page1/Label_des_2",desStr2);

			StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(Potential_Replenish_NeedItemId);
			K17Tools.SetSprite(transform,"RightItem/page1/ItemIcon",storageItem.icon,1);
			
			StorageItem info = StorageItemCfg.Instance().getStorageItem(Potential_Replenish_NeedItemId);
			if(info == null)
			{
				string str = string.Format("can't find {0} in client item.txt ",Potential_Replenish_NeedItemId);
				Debug.Log(str);
			}
			Transform iconTrans = transform.FindChild("RightItem/page1/ItemIcon");
			ClickAPetMatFrame iconFrame =  iconTrans.GetComponent<ClickAPetMatFrame>();
			if(iconFrame != null)
			{
				iconFrame.matID = info.id;
			}
				

			K17Tools.SetLabel(transform,"RightItem/page1/ItemNum",Convert.ToString(haveNeedItemNum));
		
		
			//refresh the page1 cell data
			for(int i = 0;i<potentialData.Count;++i)
			{
				string cellName = "Cell" + (i+1);
				Transform cell = page1_Cell.parent.FindChild(cellName);
				
				if(cell == null)
				{
					go = ((GameObject)Instantiate(page1_Cell.gameObject));
					
					K17Tools.AddChild (page1_Cell.parent.gameObject, go, Vector3.zero, Vector3.one, cellName);

					go.SetActive(true);
					
					cell = go.transform;
				}
				
				AddPage1Cell(cell, true, i);
			}
			
			for(int i = 0;i<notBuyHeroid.Count;++i)
			{
				// Not-bought heroes continue the numbering. With 2 owned and 3 not bought, they
				// use Cell3..Cell5 and pass indexes 0..2 into notBuyHeroid.
				string cellName = "Cell" + (i+1+potentialData.Count);
				Transform cell = page1_Cell.parent.FindChild(cellName);
				
				if(cell == null)
				{
					go = ((GameObject)Instantiate(page1_Cell.gameObject));
					
					K17Tools.AddChild (page1_Cell.parent.gameObject, go, Vector3.zero, Vector3.one, cellName);
		
					go.SetActive(true);
					
					cell = go.transform;
				}
				
				AddPage1Cell(cell, false, i);
			}
			
			
		}
	}
	
	//index means the index of potentialData;
	void AddPage1Cell(Transform transT,bool ownerHero, int index)
	{
		//find the children
		Transform transIcon = transT.FindChild("HeroIcon");
		Transform transBuyHero = transT.FindChild ("BtnBuyHero");
		Transform transExpBar = transT.FindChild ("ExpBar");
		UISlider expBarSlider = transExpBar.GetComponent<UISlider> ();
		Transform transPotentialBar = transT.FindChild ("PotentialBar");
		UISlider potentialBarSlider = transPotentialBar.GetComponent<UISlider> ();
		
		
		Transform transAddPotential = transT.FindChild ("AddPotentialBtn");
		Transform transLight = transAddPotential.FindChild ("Background");

		//如果资源加载失败,输出到日志
		if ( transIcon == null || transBuyHero == null || transExpBar == null
			|| expBarSlider == null || potentialBarSlider == null 
			|| transAddPotential == null || transLight == null )
			
		{
			Debug.Log ("UIPotentialUpdate: can't find page2Cell's Res");
			return;
		}
		
		// index points into potentialData when ownerHero is true and into notBuyHeroid when it is
		// false.
		if ( ownerHero )
		{
			K17Tools.SetSprite(transT,"HeroIcon",potentialData[index].icon,1);
			K17Tools.SetSpriteGray(transIcon,1,false);
			K17Tools.SetLabel(transT,"Level",Convert.ToString(potentialData[index].level));
			K17Tools.SetLabel(transT,"Name",potentialData[index].jobName);
			
			transBuyHero.gameObject.SetActive(false);

			PlayerHero hero = PlayerHeroManager.Instance().getHero(

				potentialData[index].heroId);
			
			string expText = Config.StringImport.GetText(3170) + ":" + hero.exp;
			K17Tools.SetLabel(transT,"ExpBar/PotenNum",expText);
			
			// Exp bar fill is exp divided by maxExp, done in float.
			float expBarValue = (float)((float)hero.exp / (float)hero.maxExp);
			expBarSlider.sliderValue = expBarValue;	
			
			string potentialText = Config.StringImport.GetText(3169) + ":" + potentialData[index].potenCur;
			K17Tools.SetLabel(transT,"PotentialBar/PotenNum",potentialText);
			
			// The percentage is rounded up; potenCur 37 of potenMax 120 gives 30.83, shown as "31
			// %".
			float percent = (float)Math.Ceiling(potentialData[index].potenCur * 100d / potentialData[index].potenMax);
			K17Tools.SetLabel(transT,"PotentialBar/Percent",Convert.ToString(percent) + " %");
			
			// The slider uses the same rounded-up percentage divided by 100 (0.31 in the example
			// above), so the bar and the label agree.
			float potentialBarValue = (float)Math.Ceiling(potentialData[index].potenCur*100d/potentialData[index].potenMax)/100f;
			potentialBarSlider.sliderValue = potentialBarValue;
			
			//Set Add Potentail Button
			int status = getAddCellStatus(potentialData[index].level,(potentialData[index].potenCur >= potentialData[index].potenMax));
			K17Tools.SetSpriteGray(transLight,0,(status<0));
			OnMessage onMsg = transAddPotential.GetComponent<OnMessage>();
			if(onMsg!=null)
			{
				transAddPotential.gameObject.SetActive(true);
				// The id stored is the potentialData index, the same index ClickBtnAddPotential
				// reads from.
				onMsg.id = index;
			}

		}else
		{
			// For a hero not yet bought: its skin icon (White unless the manager has the hero), a
			// greyed icon, level 0, zeroed bars, the add button hidden and the buy button carrying
			// the notBuyHeroid index that ClickBtnBuyHero expects.
			Hero heroInfo = HeroCfg.Instance().getHero(notBuyHeroid[index]);
			PlayerHero ownerHero2 = PlayerHeroManager.Instance().getHero (heroInfo.id);
			int curSkin = (int)PlayerHero.SkinQuality.White;
			if (ownerHero2 != null)
			{
				curSkin = ownerHero2.curSkin;
			}
			K17Tools.SetSprite (transT, "HeroIcon", PlayerHero.GetSkinIcon(heroInfo.id, curSkin), 1);
			K17Tools.SetSpriteGray(transIcon,1,true);
			
			K17Tools.SetLabel(transT,"Level",Convert.ToString(0));
			K17Tools.SetLabel(transT,"Name",PlayerHeroManager.Instance().GetJobName( heroInfo.id ));

			
			transBuyHero.gameObject.SetActive(true);

			OnMessage onBuyMsg = transBuyHero.gameObject.GetComponent<OnMessage>();
			if(onBuyMsg != null)
			{
				onBuyMsg.id = index;
			}
	
			K17Tools.SetLabel(transT,"PotentialBar/PotenNum",Config.StringImport.GetText(3169) + ":" + 0);
			
			K17Tools.SetLabel(transT,"PotentialBar/Percent","0 %");

			potentialBarSlider.sliderValue = 0f;
			
			K17Tools.SetLabel(transT,"ExpBar/PotenNum",Config.StringImport.GetText(3170) + ":" + 0);
			
			expBarSlider.sliderValue = 0f;

			transAddPotential.gameObject.SetActive(false);
		}
		
	}
	
	int getAddCellStatus(int level,bool fullPontential)
	{
		PlayerInfo playerInfo = Client.getPlayerInfo();
		PlayerItem needItem = PlayerItemManager.Instance().getPlayerItemByID( Potential_Replenish_NeedItemId );
		
		// The checks run in order and the first failure wins; a level-45 hero with full potential
		// reports MaxHeroLevel, not FullPotential.
		if(level >= 45)
		{
			return  Reason_Add_MaxHeroLevel;
		}

		if(fullPontential)
		{
			return Reason_Add_FullPotential;
		}
		
		if(playerInfo.potentialReplenish_TriesLimit <= 0)
		{
			return Reason_Add_OutUseCount;
		}
		
		// Fails when the player has none of the item, a count of zero, or fewer than the current
		// replenish cost.
		if(needItem == null || needItem.count <= 0 || needItem.count < playerInfo.potentialReplenishNeedNum )
		{
			return Reason_Add_NoEnergyBook;
		}
		
		return 0;
	}
	
	//page2.train potential system
	void RefreshPage2()
	{
	
		if ( page2_Cell != null )
		{
			GameObject go ;
			PlayerInfo playerInfo = Client.getPlayerInfo();
			// The local cap is the highest hero level minus 5, raised to at least 1 for the label.
			// A highest level of 30 shows 25; a highest level of 4 gives -1, which is shown as 1.
			int openTrainLevel = PlayerHeroManager.Instance().GetMaxHeroLevel() - PotentialTrainLevelTag;
			
			if(openTrainLevel <= 1)
			{
				openTrainLevel = 1;
			}
			//Label_des_3
			string desStr3 = string.Format(Config.StringImport.GetText(3179),"[00ff00]" + openTrainLevel + "[-]");
			
			K17Tools.SetLabel(transform,"RightItem/page2/Label_des_3",desStr3);
			
			StorageItem storageItem = StorageItemCfg.Instance().getStorageItem(Potential_Trainbook_Itemid);
			K17Tools.SetSprite(transform,"RightItem/page2/ItemIcon",storageItem.icon,1);
			
			StorageItem info = StorageItemCfg.Instance().getStorageItem(Potential_Trainbook_Itemid);
			if(info == null)
			{
				string str = string.Format("can't find {0} in client item.txt ",Potential_Trainbook_Itemid);
				Debug.Log(str);
			}
			Transform iconTrans = transform.FindChild("RightItem/page2/ItemIcon");
			ClickAPetMatFrame iconFrame =  iconTrans.GetComponent<ClickAPetMatFrame>();
			if(iconFrame != null)
			{	
				iconFrame.matID = info.id;
			}
				
			PlayerItem trainingBookItem = PlayerItemManager.Instance().getPlayerItemByID(Potential_Trainbook_Itemid);
			int trainBookNum = 0;
			
			if(trainingBookItem!=null)
			{
				trainBookNum = trainingBookItem.count;
			}else
			{
				trainBookNum = 0;
			}
			K17Tools.SetLabel(transform,"RightItem/page2/ItemNum",Convert.ToString(trainBookNum));
			
			string desStr2;
			// Green when at least TrainCost_BookNum training items are owned.
			if(trainBookNum >= TrainCost_BookNum)
			{
				desStr2 = string.Format(Config.StringImport.GetText(3181),"[00ff00]" + TrainCost_BookNum + "[-]");
			}else
			{
				desStr2 = string.Format(Config.StringImport.GetText(3181),"[e00000]" + TrainCost_BookNum + "[-]");
			}	
			
			K17Tools.SetLabel(transform,"RightItem/page2/Label_des_2",desStr2);
			
			//refresh the page2 cell data
			for(int i = 0;i<potentialData.Count;++i)
			{
				// Same cell scheme as page 1. Page 2 clones live under the page 2 template's
				// parent, so their Cell names do not clash with page 1.
				string cellName = "Cell" + (i+1);
				Transform cell = page2_Cell.parent.FindChild(cellName);
				
				if(cell == null)
				{
					go = ((GameObject)Instantiate(page2_Cell.gameObject));
					
					K17Tools.AddChild (page2_Cell.parent.gameObject, go, Vector3.zero, Vector3.one, cellName);

					go.SetActive(true);
					
					cell = go.transform;
				}
				
				AddPage2Cell(cell, true, i);
			}
			
			for(int i = 0;i<notBuyHeroid.Count;++i)
			{
				string cellName = "Cell" + (i+1+potentialData.Count);
				Transform cell = page2_Cell.parent.FindChild(cellName);
				
				if(cell == null)
				{
					go = ((GameObject)Instantiate(page2_Cell.gameObject));
					
					K17Tools.AddChild (page2_Cell.parent.gameObject, go, Vector3.zero, Vector3.one, cellName);
					
					go.SetActive(true);
					
					cell = go.transform;
				}
				
				AddPage2Cell(cell, false, i);
			}
		}
		
		
	
	}

	//index means the index of potentialData;
	void AddPage2Cell(Transform transT,bool ownerHero, int index)
	{
		//find the children
		Transform transIcon = transT.FindChild("HeroIcon");
		Transform transBuyHero = transT.FindChild ("BtnBuyHero");
		Transform transPotentialBar = transT.FindChild ("PotentialBar");
		UISlider potentialBarSlider = transPotentialBar.GetComponent<UISlider> ();
		Transform transExpBar = transT.FindChild ("ExpBar");
		UISlider expBarSlider = transExpBar.GetComponent<UISlider> ();
		Transform transTrainBtn = transT.FindChild ("TrainBtn");
		Transform transLight = transTrainBtn.FindChild ("Background");
		
		//如果资源加载失败,输出到日志
		if ( transIcon == null || transBuyHero == null || transPotentialBar == null 
			|| potentialBarSlider == null || transExpBar == null  || transTrainBtn == null
			|| transLight == null )
			
		{
			Debug.Log ("UIPotentialUpdate: can't find page3Cell's Res");
			return;
		}
		
		if ( ownerHero )
		{
			K17Tools.SetSprite(transT,"HeroIcon",potentialData[index].icon,1);
			K17Tools.SetSpriteGray(transIcon,1,false);
			K17Tools.SetLabel(transT,"Level",Convert.ToString(potentialData[index].level));
			K17Tools.SetLabel(transT,"Name",potentialData[index].jobName);
			
			transBuyHero.gameObject.SetActive(false);

			string potentialText = Config.StringImport.GetText(3169) + ":" + potentialData[index].potenCur;
			K17Tools.SetLabel(transT,"PotentialBar/PotenNum",potentialText);
			
			float percent = (float)Math.Ceiling(potentialData[index].potenCur * 100d / potentialData[index].potenMax);
			K17Tools.SetLabel(transT,"PotentialBar/Percent",Convert.ToString(percent) + " %");
			
			// Unlike page 1, the slider uses the unrounded ratio: 37 of 120 fills 0.308 while the
			// label reads 31 %.
			float potentialBarValue = (float)potentialData[index].potenCur/(float)potentialData[index].potenMax;
			potentialBarSlider.sliderValue = potentialBarValue;

			PlayerHero hero = PlayerHeroManager.Instance().getHero(

				potentialData[index].heroId);
			
			string expText = Config.StringImport.GetText(3170) + ":" + hero.exp;
			K17Tools.SetLabel(transT,"ExpBar/PotenNum",expText);
			
			float expBarValue = (float)((float)hero.exp / (float)hero.maxExp);
			expBarSlider.sliderValue = expBarValue;	
			
			//Set trainButton
			int status = getTrainStatus(potentialData[index].level,(potentialData[index].potenCur));
			K17Tools.SetSpriteGray(transLight,0,(status<0));
			OnMessage onMsg = transTrainBtn.GetComponent<OnMessage>();
			if(onMsg!=null)
			{
				transTrainBtn.gameObject.SetActive(true);
				onMsg.id = index;
			}
		}else
		{
			// Same layout for heroes not yet bought as on page 1, with the train button hidden
			// instead of the add button.
			Hero heroInfo = HeroCfg.Instance().getHero(notBuyHeroid[index]);
			PlayerHero ownerHero2 = PlayerHeroManager.Instance().getHero (heroInfo.id);
			int curSkin = (int)PlayerHero.SkinQuality.White;
			if (ownerHero2 != null)
			{
				curSkin = ownerHero2.curSkin;
			}
			K17Tools.SetSprite (transT, "HeroIcon", PlayerHero.GetSkinIcon(heroInfo.id, curSkin), 1);
			K17Tools.SetSpriteGray(transIcon,1,true);
			
			K17Tools.SetLabel(transT,"Level",Convert.ToString(0));
			K17Tools.SetLabel(transT,"Name",PlayerHeroManager.Instance().GetJobName( heroInfo.id ));

			transBuyHero.gameObject.SetActive(true);

			OnMessage onBuyMsg = transBuyHero.gameObject.GetComponent<OnMessage>();
			if(onBuyMsg != null)
			{
				onBuyMsg.id = index;
			}
	
			K17Tools.SetLabel(transT,"PotentialBar/PotenNum",Config.StringImport.GetText(3169) + ":" + 0);
			K17Tools.SetLabel(transT,"PotentialBar/Percent","0 %");
			potentialBarSlider.sliderValue = 0f;
			
			K17Tools.SetLabel(transT,"ExpBar/PotenNum",Config.StringImport.GetText(3170) + ":" + 0);
			expBarSlider.sliderValue = 0f;
		
			transTrainBtn.gameObject.SetActive(false);
		}
	
	}
	
	int getTrainStatus(int level,int curPotential)
	{
		// The cap here is not raised to 1. With a highest level of 30, heroes at 25 and above fail
		// on the cap, those below 10 fail on the minimum, and only levels 10 to 24 can train. With
		// a highest level of 15 the cap is 10, so every hero fails one of the two level checks.
		int openTrainLevel = PlayerHeroManager.Instance().GetMaxHeroLevel() - PotentialTrainLevelTag;
		PlayerItem needItem = PlayerItemManager.Instance().getPlayerItemByID( Potential_Trainbook_Itemid );
		PlayerInfo playerInfo = Client.getPlayerInfo();
		
		if(level >= openTrainLevel)
		{
			return Reason_Train_TrainMaxLevel;
		}
		
		if(level < Potential_Train_StartLevel)
		{
			return Reason_Train_MinLevel;
		}
		
		if(curPotential <= 0)
		{
			return Reason_Train_ZeroPotential;
		}
		
		// A missing training item counts as zero.
		if(needItem == null || needItem.count < TrainCost_BookNum )
		{
			return Reason_Train_NoTrainBook;
		}
		
		return 0;
	}
	    
	//////// view part end  ///////////
	void ClickBtnClose()
	{
		// The main menu closes the panel. A scene object named UIHeroModule, whose camera
		// refreshHeroModule adjusts, is destroyed at once if it exists.
		UIMainMenuUpdate mainMenu = Client.getMainMenuUIInstance();
		if( mainMenu != null )
		{
			mainMenu.ClosePotential();
		}
		
		GameObject moduleUIframe = GameObject.Find("UIHeroModule");
		if( null !=  moduleUIframe)
		{
			DestroyImmediate(moduleUIframe);
		}
	}
	
	void ClickCheckbox1()
	{
		// Switching tabs redraws the whole view, including fresh data.
		curPage = PotentialPage1;
		refreshView();
	}
	
	void ClickCheckbox2()
	{
		curPage = PotentialPage2;
		refreshView();
	}
	
	void ClickBtnBuyPoten()
	{
		// Opens the batch purchase box for the replenish item, paid in gems.
		BatchBuySys.OpenBatchBuyBox(Potential_Replenish_NeedItemId, BuyType.BuyType_Gem);
	}
	
	void ClickBtnBuyTrainBook()
	{
		BatchBuySys.OpenBatchBuyBox(Potential_Trainbook_Itemid, BuyType.BuyType_Gem);
	}
	
	void ClickBtnAddPotential(int index)
	{
		// Eligibility is checked again here, because greyed buttons still send clicks.
		int status = getAddCellStatus(potentialData[index].level,(potentialData[index].potenCur >= potentialData[index].potenMax));

		if(status >= 0)
		{
			// The cell index and the current cost are stored before the request so that addAck can
			// find the cell once the server answers.
			AddCellIndex = index;
			PlayerInfo playerInfo = Client.getPlayerInfo();
			Replenish_PreToDeleteNum = playerInfo.potentialReplenishNeedNum;
			Server.addPotential(potentialData[index].heroId);	
		}else
		{
			switch(status)
			{
				case Reason_Add_MaxHeroLevel:
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(3189));
					break;
				case Reason_Add_FullPotential:
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(3188));
					break;
				case Reason_Add_OutUseCount:
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(3184));
					break;					
				case Reason_Add_NoEnergyBook:
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(3182));
					break;
			}
		}
	}
	void ClickBtnTrainPotential(int index)
	{
		int status = getTrainStatus(potentialData[index].level,potentialData[index].potenCur);
		if(status >= 0)
		{
			TrainCellIndex = index;
			// The exp and level are captured before the request, because trainAck reads the
			// updated values after refreshData.
			PlayerHero hero = PlayerHeroManager.Instance().getHero(potentialData[TrainCellIndex].heroId);
			trainStartExpValue = hero.exp;
			trainstartLevel = hero.level;
			
			Server.trainPotential(potentialData[index].heroId);
		}else
		{
			
			switch(status)
			{
				case Reason_Train_TrainMaxLevel:
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(3186));
					break;
				case Reason_Train_MinLevel:
					string text = string.Format(Config.StringImport.GetText(3187),"[00ff00]" + Potential_Train_StartLevel + "[-]");
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(text);
					break;
				case Reason_Train_ZeroPotential:
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(3191));
					break;
				case Reason_Train_NoTrainBook:
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(3183));
					break;				
				case Reason_Train_TriesLimit:
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(3185));
					break;				
			}
		}
	}

	/// <summary>
	/// Shows the shield and calls refreshView after 2 s, the same length as the bar animation, so
	/// input comes back when the animation ends.
	/// </summary>
	public void addAck()
	{
		if(AddCellIndex >= 0)
		{
			shieldTouch();
			Invoke ("refreshView",2f);
			
			Transform oldForeground = page1_Cell.FindChild ("PotentialBar/Foreground");
			// The old fill is read before refreshData replaces potentialData.
			float oldFillAmount = oldForeground.localScale.x;
			int oldPotential = potentialData[AddCellIndex].potenCur;
			
			refreshData();
			
			//Set Animation
			float newFillAmount = (oldFillAmount * ((float)Math.Ceiling(potentialData[AddCellIndex].potenCur*100d/potentialData[AddCellIndex].potenMax)/100f));
			int newPotential = potentialData[AddCellIndex].potenCur;
			
			// Finds the cell as "Cell" + (index + 1); this works because owned heroes fill the
			// first cells in potentialData order.
			Transform trans = page1_Cell.parent.FindChild("Cell" + (AddCellIndex + 1));
			Transform transPotentialBarForeground = trans.FindChild ("PotentialBar/Foreground");
			PotenChangeAnim anim = transPotentialBarForeground.GetComponent<PotenChangeAnim>();
			anim.Init(oldFillAmount,newFillAmount,oldPotential,newPotential,2f);
		}	
	}
	
	/// <summary>
	/// There is no pending-index check here, so TrainCellIndex must already be set by
	/// ClickBtnTrainPotential. After 2 s, playTrainEffect redraws the view and lifts the shield.
	/// </summary>
	public void trainAck()
	{
		shieldTouch();
		Invoke ("playTrainEffect",2f);
		
		Transform potentialForeground = page2_Cell.FindChild ("PotentialBar/Foreground");
		float oldFillAmount = potentialForeground.localScale.x;
		int oldPotential = potentialData[TrainCellIndex].potenCur;

		Transform expForeground = page2_Cell.FindChild ("ExpBar/Foreground");	
		float oldExpAmount = expForeground.localScale.x;
		
		refreshData();
		
		//Modified Potential Animation
		float newFillAmount = (oldFillAmount * ((float)Math.Ceiling(potentialData[TrainCellIndex].potenCur*100d/potentialData[TrainCellIndex].potenMax)/100f));
		int newPotential = potentialData[TrainCellIndex].potenCur;
		
		Transform trans = page2_Cell.parent.FindChild("Cell" + (TrainCellIndex + 1));
		Transform transPotentialBarForeground = trans.FindChild ("PotentialBar/Foreground");
		PotenChangeAnim anim = transPotentialBarForeground.GetComponent<PotenChangeAnim>();
		


		//Modified Exp Animation
		PlayerHero hero = PlayerHeroManager.Instance().getHero (potentialData[TrainCellIndex].heroId);
		// The new exp fill is scaled from the old bar scale in the same way as the potential fill,
		// using the rounded-up exp percentage.
		float newExpValue = oldExpAmount * ((float)Math.Ceiling(hero.exp * 100d / hero.maxExp) / 100f);
		int newLevelValue = hero.level;
		int newExpDisplayValue = hero.exp;

		Transform transExpBarForeground = trans.FindChild("ExpBar/Foreground");
		ExpIncreaseAnim expIncreaseAnim = transExpBarForeground.GetComponent<ExpIncreaseAnim>();

		//Init the animation
		anim.Init (oldFillAmount, newFillAmount, oldPotential, newPotential, 2f);
		
		// Passes the number of levels gained; going from level 12 to 14 passes 2, along with the
		// starting exp and the new exp.
		expIncreaseAnim.Init (oldExpAmount, newExpValue, trainstartLevel, newLevelValue - trainstartLevel, trainStartExpValue , newExpDisplayValue ,2f);
	}

	void canBeTouch()
	{
		// Hides the full-panel shield child so the panel takes input again; shieldTouch shows it
		// to block input during the animations.
		K17Tools.SetChildActive(transform,"shield",false);
	}
	
	void shieldTouch()
	{
		K17Tools.SetChildActive(transform,"shield",true);
	}
	
	void playTrainEffect()
	{	
		// Redrawing first also removes the shield.
		refreshView();
		GameObject objCenterOffset = MessageBoxSpace.MessageBox.objCenterOffset;
		// Any earlier effect with the same name is destroyed first, so only one instance exists
		// under the message box centre.
		Transform transOldEffect = objCenterOffset.transform.FindChild("TrainSucceedEffect");
		if(transOldEffect != null)
		{
			DestroyImmediate (transOldEffect.gameObject);
		}
		
		GameObject efc = Instantiate(K17Tools.Load ("UIRes/UIEffect/efc_Training")) as GameObject;
		// The effect is placed at z = -20 under the message box centre object.
		K17Tools.AddChild (objCenterOffset, efc, new Vector3(0,0,-20), Vector3.one, "TrainSucceedEffect");

	}
	
	void ClickBtnBuyHero(int index)
	{
		//Close scence light
		if ( scenceLight != null )
		{
			// The scene light is turned off while the popup shows a model.
			scenceLight.gameObject.SetActive( false);
		}
		
		// index points into notBuyHeroid, as set on each cell's buy button.
		Hero heroInfo = HeroCfg.Instance().getHero(notBuyHeroid[index]);
		selectedHeroid = heroInfo.id;

		// Text id derived from the hero id: hero 3 gives base 12 and name text 957.
		int skillBaseId = (selectedHeroid - 1) * 6;
		K17Tools.SetLabel(transBuyHero,"name",Config.StringImport.GetText( 945 + skillBaseId ) );
		K17Tools.SetLabel(transBuyHero,"BuyHeroItem/BuyBtn1/Label",("" + heroInfo.goldcost));
		K17Tools.SetLabel(transBuyHero,"BuyHeroItem/BuyBtn2/Label",("" + heroInfo.gemcost));		
	
		transBuyHero.gameObject.SetActive(true);

		GameObject heroPanel = GameObject.Find("PanelPotential/BuyHero/ModuleZone");
		if( heroPanel != null)
		{	
			// heroModule is assigned only when the ModuleZone object is found.
			heroModule = heroPanel.GetComponent<UIModuleInit>( );
		}

		// The model is built 0.1 s later through Invoke, after the popup has been activated.
		Invoke ("refreshHeroModule",0.1f);
	}
	
	public void refreshHeroModule()
	{
		int iHeroID = selectedHeroid;
		
		// Reads selectedHeroid and returns without a model if the hero config has no entry for it.
		Hero heroInfo = HeroCfg.Instance().getHero(iHeroID);
		if(heroInfo == null)
		{
			return;	
		}
		
		int curHeroSkinId = 0;
		// The skin id stays 0 for heroes not owned and takes the owned hero's current skin
		// otherwise.
		PlayerHero playerHero = Config.PlayerHeroManager.Instance().getHero( iHeroID );
		if( playerHero != null && curHeroSkinId == 0)
		{
			curHeroSkinId = playerHero.curSkin;
		}
		
		// The resource path is the prefab name, an underscore and the skin suffix, loaded from the
		// Player folder.
		string resName = heroInfo.prefabName  + "_" + heroInfo.getSkinSuffix (curHeroSkinId);
		
		UnityEngine.Object res = K17Tools.Load( "Player/" + resName);
		if(res != null)
		{
			GameObject go = Instantiate(res) as GameObject ; 
			if( go != null )
			{
				heroModule.ChangeModule( go );
				if( playerHero !=null )
				{
					// The weapon effect is added only for heroes the player owns.
					K17Tools.ShowMainWeaponEffect(go,heroInfo.GetMainEquipQuality());
				}
					
				GameObject moduleUIframe = GameObject.Find("UIHeroModule");
				if( moduleUIframe !=null )
				{
					Transform trans = moduleUIframe.transform.FindChild("ModuleCamera");
					if(trans != null)
					{
						var cam = trans.GetComponent<Camera>();
						if(cam !=null)
						{
							// Sets the module camera's depth to 5 and asks UICamera to re-sort its
							// cameras.
							cam.depth = 5 ;
							UICamera.AgainSortCamera();
						}else
						{ Debug.Log("potential refreshHeroModule :didn't find camera");}
					}
				}	
			}
		}
	}
	
	void ClickBtnBuyHeroClose()
	{
		//Show scence light
		selectedHeroid = -1;
		if ( scenceLight != null )
		{
			scenceLight.gameObject.SetActive( true );
		}
		
		// Removes the model from heroModule and hides the popup.
		heroModule.RemoveModule();
		transBuyHero.gameObject.SetActive(false);
	}
	
	void buyHeroGold()
	{
		// Checks that a hero is selected, has a config entry and player info exists, then compares
		// gold against the hero's gold price.
		if(selectedHeroid >0)
		{
			Hero heroInfo = HeroCfg.Instance().getHero(selectedHeroid);
			if (heroInfo != null)
			{
				PlayerInfo playerInfo = Client.getPlayerInfo();
				if(playerInfo != null)
				{
					if(playerInfo.money >= heroInfo.goldcost)
					{
						// The first argument 1 selects the gold purchase; the popup closes right
						// after the request, without waiting for a reply.
						Server.buyHero (1, selectedHeroid);
						ClickBtnBuyHeroClose();
					}
					else
					{
						MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(219));
					}
				}
			}	
		}
		
	}
	
	void buyHeroGem()
	{
		// Same guards as buyHeroGold, but compares gems against the gem price.
		if(selectedHeroid >0)
		{
			Hero heroInfo = HeroCfg.Instance().getHero(selectedHeroid);
			if (heroInfo != null)
			{
				PlayerInfo playerInfo = Client.getPlayerInfo();
				if(playerInfo != null)
				{
					if(playerInfo.gem >= heroInfo.gemcost)
					{
						// The first argument 2 selects the gem purchase; the popup closes right
						// after the request.
						Server.buyHero (2, selectedHeroid);
						ClickBtnBuyHeroClose ();
					}
					else
					{
						MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(Config.StringImport.GetText(218));
					}
				}
			}	
		}
	}
	
	
}
