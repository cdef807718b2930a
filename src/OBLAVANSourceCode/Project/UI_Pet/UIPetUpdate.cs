/*
 * Runs a three-page pet screen (manage, feed, evolution). The left panel shows the selected pet's
 * stats, skills and a 3D model, which a separately instantiated camera prefab renders. The right
 * panel shows a slot grid of pets, food items or evolution materials. Click handlers send requests
 * through Server, and public callbacks such as PetEvoSuccess, PlayPetAnim and the effect methods
 * update the visuals afterwards. The public fields curPage, selectMgrFrame, selectFoodFrame,
 * selectPetID and selectFoodID are shared state that every refresh reads. RefreshPet refreshes the
 * right side before the left, because the manage grid writes selectPetID, which the left panel
 * then reads.
 */
using UnityEngine;
using System.Collections;
using Config;
using Message;

public class UIPetUpdate : MonoBehaviour
{
	/// <summary>
	/// Active page, compared against PageChoiceEnum values; it picks which right-side grid and
	/// which left-side button page are shown.
	/// </summary>
	[HideInInspector]
	public int curPage = 1;
	[HideInInspector]
	public int curPetSubPage = 1;
	[HideInInspector]
	public int curFoodSubPage = 1;
	/// <summary>
	/// Material sub-page; only the value 1 makes RefreshPetSlotEvo place the selected pet's
	/// required materials ahead of the general material list.
	/// </summary>
	[HideInInspector]
	public int curMatSubPate = 1;
	/// <summary>
	/// Instance id of the selected PlayerPet (playerPet.id), not its config id. RefreshPetSlotMgr
	/// writes it from selectMgrFrame, and PetEvoSuccess writes it directly.
	/// </summary>
	[HideInInspector]
	public int selectPetID;
	/// <summary>
	/// One-based slot index on the manage grid; the pet in this slot becomes selectPetID on each
	/// manage refresh.
	/// </summary>
	[HideInInspector]
	public int selectMgrFrame = 1;
	[HideInInspector]
	public int selectFoodFrame = 1;
	/// <summary>
	/// Item id of the selected food, written while the feed grid refreshes. Zero makes ClickBtnFeed
	/// do nothing.
	/// </summary>
	[HideInInspector]
	public int selectFoodID;
	private Transform transLeftItems;		// 左边宠物信息界面.
	private Transform transRightItems;		// 右边选择界面.
	private GameObject objPetModule;		// 宠物展现.
	private Transform transPetModuleParent;	// 宠物展现挂载点.
	private Transform transMoney;			// 金钱宝石显现.
	private Transform transEffectPos;		// 进化特效挂载点.
	private Transform transPetExpBlink;		// 宠物增加经验效果.
	/// <summary>
	/// Reset to 0 when no pet is selected, so the next pet shown always triggers a model reload.
	/// </summary>
	private int prePetCfgID;				// 前一次出现的宠物配置ID.
	/// <summary>
	/// Taken from the current model instance; it stays null until ChangePetModule has run, so
	/// PlayPetAnim does nothing before that.
	/// </summary>
	private PetAnimMgr petAnimMgr;			// 宠物动作控制.
	
	void Start ()
	{
		// These transforms must be cached before RefreshMoney and RefreshPet run below, because
		// both dereference them without null checks.
		transLeftItems = transform.FindChild( "PanelFrame/Anchor-Center/offset/BaseFrame/LeftItems" );
		transRightItems = transform.FindChild( "PanelFrame/Anchor-Center/offset/BaseFrame/RightItems" );
		transPetExpBlink = transLeftItems.Find( "PetExp/Blink" );
		transMoney = transform.FindChild( "PanelFrame/Anchor-Center/offset/Money" );
		transEffectPos = transform.FindChild( "PanelFrame/Anchor-Center/offset/EffectPos" );
		curPage = 1;
		selectMgrFrame = 1;
		selectFoodFrame = 1;
		curFoodSubPage = 1;
		curMatSubPate = 1;
		// The model camera prefab is built 0.1 s later by name. ChangePetModule also calls
		// LoadPetModule, so whichever runs first creates it, and the guard there stops a second
		// copy.
		Invoke( "LoadPetModule" , 0.1f );
		transLeftItems.parent.SetLabel( "TitleLabel", StringImport.GetText( (int)StringLocationEnum.Pet_Manager ) );
		RefreshMoney();
		RefreshPet();
		K17Tools.AddUIGuide( (int)UIGuideEnum.ClickPetSystem );
	}
	
	void Update ()
	{
	
	}
	
	public void RefreshMoney()
	{
		// Builds plain number strings from money and gem, then passes them by ref so the K17Tools
		// helper can replace them with its display form before they are set on the labels.
		PlayerInfo playerInfo = Client.getPlayerInfo();
		string goldStr = string.Empty + playerInfo.money;
		string gemStr = string.Empty + playerInfo.gem;
		K17Tools.GetRealDisplayMoney( playerInfo, ref goldStr, ref gemStr );
		transMoney.SetLabel( "Gem", gemStr );
		transMoney.SetLabel( "Gold", goldStr );
	}
	
	public void RefreshPet()
	{
		// Order matters: on the manage page the right refresh picks selectPetID from
		// selectMgrFrame, and the left refresh then reads that id.
		RefreshRightItems();
		RefreshLeftItems();
	}
	
	public void RefreshLeftItems()
	{
		PlayerPet playerPet = PlayerPetManager.Instance().GetPlayerPet( selectPetID );
		// No selected pet: hide the whole left panel, destroy the model camera and clear
		// prePetCfgID so a later pet forces a fresh model.
		if( playerPet == null )
		{
			transLeftItems.gameObject.SetActive(false);
			UnloadPetModule();
			prePetCfgID = 0;
			return;
		}
		transLeftItems.gameObject.SetActive(true);
		PetCfg petCfg = PetSysMgr.Instance().GetPetCfg( playerPet.petID );
		if( petCfg == null )
		{
			return;
		}
		// The model is swapped only when the config id changes, so refreshing stats on the same
		// pet does not reload it. The swap is delayed 0.1 s through Invoke.
		if( prePetCfgID != petCfg.id )
		{
			Invoke( "ChangePetModule" , 0.1f );
			prePetCfgID = petCfg.id;
		}
		transLeftItems.SetLabel( "PetName", petCfg.GetName() );
		transLeftItems.SetLabel( "CurLvl", "Lv:" + playerPet.level );
		transLeftItems.SetLabel( "MaxLvl", "Max:" + petCfg.maxLvl );
		// The pet's own hp/power are the fallback. When a PetExpCfg exists for this level, the
		// shown value becomes the base for the pet's quality, and the excess becomes the bonus.
		int hpShow = playerPet.hp;
		int powerShow = playerPet.power;
		PetExpCfg petExpCfg = PetExpMgr.Instance().GetPetExp( playerPet.level );
		int hpAdded = 0;
		int powerAdded = 0;
		if( petExpCfg != null )
		{
			hpShow = petExpCfg.GetHp( petCfg.quality );
			powerShow = petExpCfg.GetPower( petCfg.quality );
			hpAdded = playerPet.hp - hpShow;
			powerAdded = playerPet.power - powerShow;
		}
		// A bonus is drawn in green NGUI markup only when it exceeds 1. For example, hp 130 with
		// base 120 gives "HP:120[00ff00] + 10[-]". A bonus of exactly 1 shows just the base.
		if( hpAdded > 1 )
		{
			transLeftItems.SetLabel( "HP", StringImport.GetText( (int)StringLocationEnum.HP ) + ":" + hpShow + "[00ff00] + " + hpAdded + "[-]" );
		}
		else 
		{
			transLeftItems.SetLabel( "HP", StringImport.GetText( (int)StringLocationEnum.HP ) + ":" + hpShow );
		}
		if( powerAdded > 1 )
		{
			transLeftItems.SetLabel( "Power", StringImport.GetText( (int)StringLocationEnum.Power ) + ":" + powerShow + "[00ff00] + " + powerAdded + "[-]" );
		}
		else 
		{
			transLeftItems.SetLabel( "Power", StringImport.GetText( (int)StringLocationEnum.Power ) + ":" + powerShow );
		}
		Transform transPetExp = transLeftItems.FindChild( "PetExp" );
		UISlider slider = transPetExp.GetComponent<UISlider>();
		// At or above max level the exp bar is shown empty rather than full. Otherwise the bar
		// shows curExp/maxExp, e.g. 30/120 gives 0.25.
		if( playerPet.level >= petCfg.maxLvl )
		{
			slider.sliderValue = 0.0f;
		}
		else 
		{
			slider.sliderValue = (float)playerPet.curExp / (float)playerPet.maxExp;
		}
		// Index 0..2 maps fire, water and nature to children Attr1..Attr3 and to the label text
		// StringLocationEnum.Fire + i.
		int[] selfAttr = { playerPet.fire, playerPet.water, playerPet.nature };
		int[] maxAttr = { petCfg.attrMax.fire, petCfg.attrMax.water, petCfg.attrMax.nature };
		// Bar widths scale with the attribute cap out of 100. A cap of 50 gives a background of
		// 202*0.5 = 101 and a full foreground of 100.
		float bgWidth = 202;
		float forewidth = 200;
		for( int i = 0; i < 3; i++ )
		{
			Transform transProBar = transLeftItems.FindChild( "ElementAttrs/Attr"+( i+1)+"/ProBar" );
			float value = (float)selfAttr[i] / (float)maxAttr[i];
			Transform transBackGround = transProBar.FindChild( "Background" );
			Transform transBlink = transProBar.FindChild( "Blink" );
			Transform transForeGround = transProBar.FindChild( "Foreground" );
			Transform transValue = transProBar.parent.FindChild( "Value" );
			if( transBackGround != null && transForeGround != null && transValue != null )
			{
				transBackGround.localScale = new Vector3( bgWidth * (maxAttr[i]/100.0f), transBackGround.localScale.y, transBackGround.localScale.z );
				transBlink.localScale = new Vector3( bgWidth * (maxAttr[i]/100.0f), transBlink.localScale.y, transBlink.localScale.z );
				transForeGround.localScale = new Vector3( forewidth * (maxAttr[i]/100.0f), transForeGround.localScale.y, transForeGround.localScale.z );
				// The numeric value label sits 20 units past the right end of the scaled
				// background.
				transValue.localPosition = new Vector3( transProBar.localPosition.x + bgWidth * (maxAttr[i]/100.0f) + 20.0f, transValue.localPosition.y, transValue.localPosition.z );
			}
			UISlider tempSlider = transProBar.GetComponent<UISlider>();
			tempSlider.sliderValue = value;
			// The foreground is rescaled by the fill ratio. With cap 50 and value 20 (ratio 0.4)
			// it becomes 200*0.5*0.4 = 40.
			transForeGround.localScale = new Vector3( forewidth * (maxAttr[i]/100.0f) * value, transForeGround.localScale.y, transForeGround.localScale.z );
			transProBar.SetLabel( "Label", StringImport.GetText( (int)StringLocationEnum.Fire + i ) );
			transProBar.parent.SetLabel( "Value", selfAttr[i] + "/" + maxAttr[i] );
		}
		RefreshLeftDiffPageItem( playerPet, petCfg );
	}
	
	private void RefreshLeftDiffPageItem( PlayerPet playerPet, PetCfg petCfg )
	{
		// Shows only the Page child that matches curPage. The loop runs one index past Evolution,
		// so a Page child with that index is also toggled.
		for( int i = (int)PageChoiceEnum.Manage; i <= (int)( PageChoiceEnum.Evolution + 1 ); i++ )
		{
			transLeftItems.SetChildActive( "DiffPageItem/Page" + i, ( i == curPage ) );
		}
		if( curPage == (int)PageChoiceEnum.Manage )
		{
			// Skill slots 1..4. A config icon of "empty" hides the slot; otherwise the icon is set
			// and the ClickAPetSkill component gets that skill.
			for( int i = 1; i <= 4; i++ )
			{
				Transform transSkillBtn = transLeftItems.FindChild( "DiffPageItem/Page1/Skills/Skill" + i );
				if( transSkillBtn != null )
				{
					if( petCfg.GetSkillIcon( i ) == "empty" )
					{
						transSkillBtn.gameObject.SetActive( false );
					}
					else 
					{
						transSkillBtn.gameObject.SetActive( true );
						transSkillBtn.SetSprite( petCfg.GetSkillIcon( i ), (int)AltasType.Item );
						ClickAPetSkill clickAPetSkill = transSkillBtn.GetComponent<ClickAPetSkill>();
						if( clickAPetSkill != null )
						{
							clickAPetSkill.skill = petCfg.GetSkill( i );
						}
					}
				}
			}
			transLeftItems.SetLabel( "DiffPageItem/Page1/BtnRelease/Label", StringImport.GetText( (int)StringLocationEnum.ReleaseLabel ) );
			// Exactly one of the two buttons shows: Break while isFight is nonzero, Fight while it
			// is zero.
			transLeftItems.SetChildActive( "DiffPageItem/Page1/BtnBreak", !( playerPet.isFight == 0 ) );
			transLeftItems.SetChildActive( "DiffPageItem/Page1/BtnFight", ( playerPet.isFight == 0 ) );
		}
		else if( curPage == (int)PageChoiceEnum.FeedPet ) 
		{
			transLeftItems.SetLabel( "DiffPageItem/Page2/BtnFeed/Label", StringImport.GetText( (int)StringLocationEnum.FeedPet ) );
		}
		else if( curPage == (int)PageChoiceEnum.Evolution )
		{
			transLeftItems.SetLabel( "DiffPageItem/Page3/BtnEvolution/Label", StringImport.GetText( (int)StringLocationEnum.PetEvolution ) );
			bool isFinal = false;
			// The evolve button is grayed when CanEvoPet fails. isFinal is set only when the
			// config has no evolution targets; it then swaps the button for the final-stage
			// description.
			if( !CanEvoPet( ref isFinal ) )
			{
				transLeftItems.SetSpriteGray( "DiffPageItem/Page3/BtnEvolution/Background", (int)AltasType.Basic, true );
			}
			else 
			{
				transLeftItems.SetSpriteGray( "DiffPageItem/Page3/BtnEvolution/Background", (int)AltasType.Basic, false );
			}
			transLeftItems.SetChildActive( "DiffPageItem/Page3/BtnEvolution", !isFinal );
			transLeftItems.SetChildActive( "DiffPageItem/Page3/FinalDesc", isFinal );
		}
	}
	
	// 加载宠物模型的摄像机.
	private void LoadPetModule()
	{
		// Creates the model camera prefab once; while objPetModule exists, calls do nothing. Its
		// UIViewport uses the UI root camera and the TopLeft/BottomRight markers, so the model
		// renders into that rectangle of the left panel.
		if( objPetModule == null )
		{
			objPetModule = Instantiate( K17Tools.Load( "Prefab/UIPetModule" ) ) as GameObject;
			objPetModule.name = "UIPetModule";
			Transform transUICamera = objPetModule.transform.FindChild( "ModuleCamera" );
			Transform transTopLeft = transLeftItems.FindChild( "PetModule/ModuleZone/TopLeft" );
			Transform transBottomRight = transLeftItems.FindChild( "PetModule/ModuleZone/BottomRight" );
			GameObject objMainCamera = Message.Client.s_uiRoot.transform.FindChild( "Camera" ).gameObject;
			if( transUICamera != null && transTopLeft != null && transBottomRight != null && objMainCamera != null )
			{
				UIViewport uiPort = transUICamera.GetComponent<UIViewport>();
				Camera mainCam = objMainCamera.GetComponent<Camera>();
				if( uiPort != null && mainCam != null )
				{
					uiPort.sourceCamera = mainCam;
					uiPort.topLeft = transTopLeft;
					uiPort.bottomRight = transBottomRight;
				}
			}
			// Mount point for the pet model; ChangePetModule and LoadLvlUpEffect both parent their
			// objects here.
			transPetModuleParent = objPetModule.transform.FindChild( "Anchor-Center/offset/ModuleItem/Module" );
		}
	}
	
	public void UnloadPetModule()
	{
		// After DestroyImmediate, Unity's overloaded null check reports objPetModule as null, so
		// the next LoadPetModule rebuilds the prefab.
		DestroyImmediate( objPetModule );
	}
	
	public void ChangePetModule()
	{
		PlayerPet playerPet = PlayerPetManager.Instance().GetPlayerPet( selectPetID );
		if( playerPet == null )
		{
			return;
		}
		PetCfg petCfg = PetSysMgr.Instance().GetPetCfg( playerPet.petID );
		if( petCfg == null )
		{
			return;
		}
		// Ensures the camera prefab and transPetModuleParent exist even if the delayed
		// LoadPetModule from Start has not run yet.
		LoadPetModule();
		int childCount = 0;
		// Clears everything under the mount point, including the previous model and any level-up
		// effects added by LoadLvlUpEffect.
		while( childCount < transPetModuleParent.childCount )
		{
			Transform trans = transPetModuleParent.GetChild( childCount );
			DestroyImmediate( trans.gameObject );
			// 不用+1是因为当前Pet会被删除掉，childCount也减1.
		}
		// The model prefab path comes from the config name under "Pet/". It is added with the
		// prefab's own local scale, named "Pet" plus the config id, and turned 180 degrees about
		// Y.
		GameObject objPetModel = Instantiate( K17Tools.Load( "Pet/" + petCfg.name ) ) as GameObject;
		K17Tools.AddChild( transPetModuleParent.gameObject, objPetModel, Vector3.zero, objPetModel.transform.localScale, ("Pet"+playerPet.petID) );
		objPetModel.transform.localEulerAngles = new Vector3( 0, 180, 0 );
		petAnimMgr = objPetModel.GetComponent<PetAnimMgr>();
		petAnimMgr.enabled = true;
	}
	
	public void RefreshRightItems()
	{
		RefreshPageLabel();
		// Each page has its own grid filler; any other curPage value refreshes only the page tabs.
		switch( curPage )
		{
			case (int)PageChoiceEnum.Manage:
				RefreshPetSlotMgr();
			break;
			case (int)PageChoiceEnum.FeedPet:
				RefreshPetSlotFeed();
			break;
			case (int)PageChoiceEnum.Evolution:
				RefreshPetSlotEvo();
			break;
		}
	}
	
	private void RefreshPetSlotMgr()
	{
		System.Collections.ArrayList playerPetList = new System.Collections.ArrayList();
		PlayerPetManager.Instance().getDisplayPetList( ref playerPetList );
		
		// Missing slots are cloned from PetSlot01, so that template child must exist in the grid.
		Transform transSlotTable = transRightItems.FindChild( "PageItems/Item1/DragPanel/SlotTable" );
		Transform transSlotGrid = transSlotTable.Find( "GridSlot" );
		Transform transSlot = transSlotGrid.FindChild( "PetSlot01" );
		
		PlayerInfo playerInfo = Client.getPlayerInfo();
		int gridCount = playerInfo.getPetSlotCount();
		// The buy-slot button shows only while the owned slot count is below the cap of 96.
		transSlotTable.SetChildActive( "SlotBtn", ( gridCount < 96) );
		// Names are zero-padded to two digits (PetSlot01..PetSlot09, then PetSlot10 and up) to
		// match the template. The loop stops at the owned slot count, so slots beyond it are not
		// touched.
		for( int i = 1; i <= 96; i++ )
		{
			// 格子数量判断.
			if( gridCount < i )
			{
				break;
			}
			// 逐个检查到前面数量的格子是否存在.
			string childName = "PetSlot" + i;
			if( i <= 9 )
			{
				childName = "PetSlot0" + i;
			}
			Transform transPetSlot = transSlotGrid.FindChild( childName );
			if( transPetSlot == null )
			{
				GameObject objPetSlot = Instantiate( transSlot.gameObject ) as GameObject;
				K17Tools.AddChild( transSlotGrid.gameObject, objPetSlot, Vector3.zero, Vector3.one, childName );
				transPetSlot = objPetSlot.transform;
			}
			// 打开.
			transPetSlot.gameObject.SetActive( true );
			ClickAPetFrame clickAPetFrame = transPetSlot.GetComponent<ClickAPetFrame>();
			if( clickAPetFrame != null )
			{
				clickAPetFrame.whichFrame = i;
			}
			transPetSlot.SetSprite( "Quality", "ItemQuality1", (int)AltasType.Basic );
			// Slots past the end of the pet list keep an empty look, and their frame index becomes
			// -1.
			transPetSlot.SetChildActive( "PetInfo", ( i <= playerPetList.Count ) );
			if( i > playerPetList.Count )
			{
				clickAPetFrame.whichFrame = -1;
				continue;
			}
			clickAPetFrame.isEmpty = false;
			int petID = 0;
			PlayerPet playerPet = playerPetList[i-1] as PlayerPet;
			if( playerPet == null )
			{
				continue;
			}
			petID = playerPet.petID;
			PetCfg petCfg = PetSysMgr.Instance().GetPetCfg( petID );
			if( petCfg == null )
			{
				continue;
			}
			// The pet in the selected slot becomes selectPetID. If it is flagged new, viewing it
			// clears the flag and decrements NewPetCount, so the manage tab badge can disappear.
			if( selectMgrFrame == i )
			{
				selectPetID = playerPet.id;
				if( playerPet.isNew == 1 )
				{
					playerPet.isNew = 0;
					PlayerPetManager.Instance().NewPetCount --;
				}
			}
			if( playerPet.isNew == 1 )
			{
				transPetSlot.AddNewFlag();
			}
			else 
			{
				transPetSlot.RemoveNewFlag();
			}
			transPetSlot.SetChildActive( "PetInfo/SelectFrame", ( selectMgrFrame == i ) );
			transPetSlot.SetChildActive( "PetInfo/FlashState/IsFight", ( playerPet.isFight == 1 ) );
			transPetSlot.SetLabel( "PetInfo/FlashState/PetLvl", "Lv:" + playerPet.level );
			Transform transFlashState = transPetSlot.FindChild( "PetInfo/FlashState" );
			AlterFlash alterFlash = transFlashState.GetComponent<AlterFlash>();
			if( alterFlash != null )
			{
				alterFlash.Init();
			}
			transPetSlot.SetSprite( "PetInfo/Icon", petCfg.icon, (int)AltasType.Item );
			transPetSlot.SetSprite( "Quality", "ItemQuality" + petCfg.quality, (int)AltasType.Basic );
		}
		UIGrid gridScript = transSlotGrid.GetComponent<UIGrid>();
		gridScript.Reposition();
		UIGrid tableScript = transSlotTable.GetComponent<UIGrid>();
		// The table cell height follows the grid's row count using integer division. For example,
		// 10 slots with 100-unit cells give 100*(10/4)-50 = 150.
		tableScript.cellHeight = gridScript.cellHeight * ( gridCount / 4 ) - 50.0f;
		tableScript.Reposition();
	}
	
	private void RefreshPetSlotFeed()
	{
		System.Collections.ArrayList PlayerItemList = new System.Collections.ArrayList();
		PlayerItemManager.Instance().GetItemListByPos( ref PlayerItemList, (int)ItemKindEnum.Deck );
		// With no items of this kind the detail panel is hidden. It is shown again only when a
		// slot matches selectFoodFrame.
		if( PlayerItemList.Count <= 0 )
		{
			transRightItems.SetChildActive( "PageItems/Item2/SelectItem", false );
		}
		Transform transSlotGrid = transRightItems.FindChild( "PageItems/Item2/DragPanel/GridSlot" );
		Transform transSlot = transSlotGrid.FindChild( "FoodSlot01" );
		
		// At least 12 slots are shown; above that, the count rounds up to a multiple of 4. 13
		// items give (13/4+1)*4 = 16, and 16 items stay 16.
		int gridCount = 12;
		if( PlayerItemList.Count > gridCount )
		{
			if( PlayerItemList.Count % 4 == 0 )
			{
				gridCount = PlayerItemList.Count;
			}
			else 
			{
				gridCount = ( PlayerItemList.Count / 4 + 1 ) * 4;
			}
		}
		// Slots are named and cloned the same way as on the manage page, but this loop runs
		// through slot 95 and hides slots beyond gridCount instead of breaking.
		for( int i = 1; i < 96; i++ )
		{
			// 逐个检查到前面数量的格子是否存在.
			string childName = "FoodSlot" + i;
			if( i <= 9 )
			{
				childName = "FoodSlot0" + i;
			}
			Transform transFoodSlot = transSlotGrid.FindChild( childName );
			if( transFoodSlot == null )
			{
				GameObject objFoodSlot = Instantiate( transSlot.gameObject ) as GameObject;
				K17Tools.AddChild( transSlotGrid.gameObject, objFoodSlot, Vector3.zero, Vector3.one, childName );
				transFoodSlot = objFoodSlot.transform;
			}
			if( i > gridCount )
			{
				transFoodSlot.gameObject.SetActive(false);
			}
			transFoodSlot.SetSprite( "Quality", "ItemQuality1", (int)AltasType.Basic );
			ClickAFoodFrame clickAFoodFrame = transFoodSlot.GetComponent<ClickAFoodFrame>();
			if( clickAFoodFrame != null )
			{
				clickAFoodFrame.whichFrame = i;
			}
			transFoodSlot.SetChildActive( "FoodInfo", ( i <= PlayerItemList.Count ) );
			if( i > PlayerItemList.Count )
			{
				clickAFoodFrame.whichFrame = -1;
				continue;
			}
			PlayerItem playerItem = PlayerItemList[i-1] as PlayerItem;
			if( playerItem == null )
			{
				continue;
			}
			StorageItem storageItem = StorageItemCfg.Instance().getStorageItem( playerItem.id );
			PetFood petFood = PetSysMgr.Instance().GetPetFood( playerItem.id );
			// The selected slot sets selectFoodID and fills the detail panel. If selectFoodFrame
			// is past the item count, selectFoodID keeps its previous value.
			if( selectFoodFrame == i )
			{
				transRightItems.SetChildActive( "PageItems/Item2/SelectItem", true );
				selectFoodID = playerItem.id;
				Transform transSelectItem = transRightItems.FindChild( "PageItems/Item2/SelectItem" );
				transSelectItem.SetLabel( "Name", storageItem.GetName() );
				transSelectItem.SetLabel( "Desc", storageItem.GetDescription() );
				transSelectItem.SetSprite( "Icon", storageItem.icon, (int)AltasType.Item );
				transSelectItem.SetSprite( "Quality", "ItemQuality"+storageItem.quality, (int)AltasType.Basic );
			}
			transFoodSlot.SetChildActive( "FoodInfo/SelectFrame", ( selectFoodFrame == i ) );
			PlayerPet selectPlayerPet = PlayerPetManager.Instance().GetPlayerPet( selectPetID );
			PetCfg selectPetCfg = ( selectPlayerPet != null ) ? PetSysMgr.Instance().GetPetCfg( selectPlayerPet.petID ) : null;
			// The label reads "owned/needed". Type 1 food is checked against level and needs
			// petFood.consume. Types 2..4 map through type-2 to fire, water and nature. "/-" means
			// the relevant stat is already capped.
			string countStr = "/" + petFood.consume;
			string redStr = "{0}";
			if( selectPetCfg == null )
			{
				// 未选中宠物.
			}
			else if( petFood.type == 1 )
			{
				if( selectPlayerPet.level >= selectPetCfg.maxLvl )
				{
					countStr = "/-";
				}
				// When fewer are owned than consume, the needed part shows the owned count
				// instead.
				if( playerItem != null && playerItem.count < petFood.consume )
				{
					countStr = "/" + playerItem.count;
				}
			}
			else 
			{
				int[] selefAttr = { selectPlayerPet.fire, selectPlayerPet.water, selectPlayerPet.nature };
				int[] maxAttr = { selectPetCfg.attrMax.fire, selectPetCfg.attrMax.water, selectPetCfg.attrMax.nature };
				if( selefAttr[petFood.type - 2] >= maxAttr[petFood.type - 2] )
				{
					countStr = "/-";
				}
				else 
				{
					// The needed count depends on the current attribute in steps of ten. An
					// attribute of 37 reads PetFoodNeedCount[3], and the owned count turns red
					// when below it.
					int consumeIndex = selefAttr[petFood.type - 2] / 10;
					int consumes = PetDataCfg.PetFoodNeedCount[consumeIndex];
					countStr = "/" + consumes;
					if( playerItem.count < consumes )
					{
						redStr = "[ff0000]{0}[-]";
					}
				}
			}
			// The owned count is placed into either the plain or the red markup template.
			redStr = string.Format( redStr, playerItem.count );
			transFoodSlot.SetLabel( "FoodInfo/Label", redStr + countStr );
			transFoodSlot.SetSprite( "FoodInfo/Icon", storageItem.icon, (int)AltasType.Item );
			transFoodSlot.SetSprite( "Quality", "ItemQuality"+storageItem.quality, (int)AltasType.Basic );
		}
		UIGrid gridScript = transSlotGrid.GetComponent<UIGrid>();
		gridScript.Reposition();
	}
	
	private void RefreshPetSlotEvo()
	{
		Transform transSlotFrame = transRightItems.FindChild( "PageItems/Item3/SlotFrame" );
		int[] targetItemIDs = { 0, 0, 0, 0, 0 };					// 目标Item.
		int[] targetItemCounts = { 0, 0, 0, 0, 0 };					// 目标Item数量.
		int selectPetCfgID = 0;
		PlayerPet pet = PlayerPetManager.Instance().GetPlayerPet( selectPetID );
		if( pet != null )
		{
			selectPetCfgID = pet.petID;
		}
		PetCfg petCfg = PetSysMgr.Instance().GetPetCfg( selectPetCfgID );
		if( petCfg != null )
		{
			int targetID = 0;
			int targetCount = 0;
			// Reads up to five required materials for the selected pet's config, slots 1..5.
			// Without a selected pet all ids and counts stay 0.
			for( int i = 0; i < targetItemIDs.Length; i++ )
			{
				petCfg.GetMaterialIDAndCount( i + 1, ref targetID, ref targetCount );
				targetItemIDs[i] = targetID;
				targetItemCounts[i] = targetCount;			// 记录总共需要多少.
			}
		}
		System.Collections.ArrayList storageItemList = new System.Collections.ArrayList();
		// Every configured pet-material item is listed, owned or not. totalCount is taken before
		// the required ones are removed below, so it sizes the grid.
		StorageItemCfg.Instance().GetPointedTypeItem( ref storageItemList, (int)ItemKindEnum.PetMaterial );
		int totalCount = storageItemList.Count;
		int selectCount = 0;
		for( int i = 0; i < targetItemIDs.Length; i++ )
		{
			// Required materials are removed from the general list so they appear only once, in
			// the leading slots.
			for( int j = 0; j < storageItemList.Count; j++ )
			{
				StorageItem item = storageItemList[j] as StorageItem;
				if( targetItemIDs[i] == item.id )
				{
					storageItemList.Remove( item );
					selectCount ++;
				}
			}
		}
		Transform transMaterialParent = transRightItems.FindChild( "PageItems/Item3/DragPanel/GridSlot" );
		Transform transMaterial = transMaterialParent.FindChild( "Material01" );
		// At least 16 slots, otherwise rounded up to a multiple of 4, the same as on the feed
		// page.
		int gridCount = 4 * 4;
		if( totalCount > gridCount )
		{
			if( totalCount % 4 == 0 )
			{
				gridCount = totalCount;
			}
			else 
			{
				gridCount = ( totalCount / 4 + 1 ) * 4;
			}
		}
		int frameIndex = 0;
		// On sub-page 1, each nonzero required material goes into Material0 plus its index and
		// shows "owned/needed", in red when short. It is grayed with "0/needed" when not owned at
		// all. frameIndex counts the slots filled.
		if( curMatSubPate == 1 )
		{
			for( int i = 0; i < targetItemIDs.Length; i++ )
			{
				int itemID = targetItemIDs[i];
				if( itemID != 0 )
				{
					string childName = "Material0" + (i+1);
					Transform transItemSlot = transMaterialParent.FindChild( childName );
					if( transItemSlot == null )
					{
						GameObject objItemFrame = Instantiate( transMaterial.gameObject ) as GameObject;
						K17Tools.AddChild( transMaterialParent.gameObject, objItemFrame, Vector3.zero, Vector3.one, childName );
						transItemSlot = objItemFrame.transform;
					}
					PlayerItem playerItem = PlayerItemManager.Instance().getPlayerItemByID( itemID );
					StorageItem storageItem = StorageItemCfg.Instance().getStorageItem( itemID );
					transItemSlot.SetSprite( "Quality", "ItemQuality1", (int)AltasType.Basic );
					transItemSlot.SetChildActive( "Info", true );
					ClickAPetMatFrame clickAPetMatFrame = transItemSlot.GetComponent<ClickAPetMatFrame>();
					if( clickAPetMatFrame != null )
					{
						clickAPetMatFrame.matID = storageItem.id;
					}
					transItemSlot.SetSprite( "Info/Icon", storageItem.icon, (int)AltasType.Item );
					transItemSlot.SetSprite( "Quality", "ItemQuality"+storageItem.quality, (int)AltasType.Basic );
					transItemSlot.SetChildActive( "Info/Label", true );
					transItemSlot.SetChildActive( "Info/SelectFrame", true );
					if( playerItem == null )
					{
						transItemSlot.SetSpriteGray( "Info/Icon", (int)AltasType.Item, true );
						transItemSlot.SetSpriteGray( "Quality", (int)AltasType.Basic, true );
						transItemSlot.SetLabel( "Info/Label", "[ff0000]0/" + targetItemCounts[i] + "[-]" );
					}
					else 
					{
						if( playerItem.count >= targetItemCounts[i] )
						{
							transItemSlot.SetLabel( "Info/Label", playerItem.count + "/" + targetItemCounts[i] );
						}
						else 
						{
							transItemSlot.SetLabel( "Info/Label", "[ff0000]" + playerItem.count + "/" + targetItemCounts[i] + "[-]" );
						}
					}
					frameIndex ++;
				}
			}
		}
		if( curMatSubPate == 1 )
		{
			selectCount = 0;
		}
		// The remaining materials are numbered after the required slots. A slot is active only
		// within gridCount. Slot i shows list entry i-1 with "x" plus the owned count, or is
		// grayed with no label when not owned.
		for( int i = 1; i < ( 96 - frameIndex ); i++ )
		{
			string childName = "Material" + ( i + frameIndex );
			if( i + frameIndex <= 9 )
			{
				childName = "Material0" + ( i + frameIndex );
			}
			Transform transItemSlot = transMaterialParent.FindChild( childName );
			if( transItemSlot == null )
			{
				GameObject objItemFrame = Instantiate( transMaterial.gameObject ) as GameObject;
				K17Tools.AddChild( transMaterialParent.gameObject, objItemFrame, Vector3.zero, Vector3.one, childName );
				transItemSlot = objItemFrame.transform;
			}
			transItemSlot.gameObject.SetActive( gridCount >= ( i + frameIndex ) );
			ClickAPetMatFrame clickAPetMatFrame = transItemSlot.GetComponent<ClickAPetMatFrame>();
			transItemSlot.SetChildActive( "Info/SelectFrame", false );
			transItemSlot.SetSprite( "Quality", "ItemQuality1", (int)AltasType.Basic );
			if( i > storageItemList.Count )
			{
				clickAPetMatFrame.matID = -1;
				transItemSlot.SetChildActive( "Info", false );
			}
			else 
			{
				transItemSlot.SetChildActive( "Info", true );
				StorageItem storageItem = storageItemList[i-1] as StorageItem;
				if( clickAPetMatFrame != null )
				{
					clickAPetMatFrame.matID = storageItem.id;
				}
				PlayerItem playerItem = PlayerItemManager.Instance().getPlayerItemByID( storageItem.id );
				transItemSlot.SetSprite( "Info/Icon", storageItem.icon, (int)AltasType.Item );
				transItemSlot.SetSprite( "Quality", "ItemQuality"+storageItem.quality, (int)AltasType.Basic );
				transItemSlot.SetChildActive( "Info/Label", true );
				if( playerItem != null )
				{
					transItemSlot.SetLabel( "Info/Label", "x" + playerItem.count );
				}
				else 
				{
					transItemSlot.SetChildActive( "Info/Label", false );
					transItemSlot.SetSpriteGray( "Info/Icon", (int)AltasType.Item, true );
					transItemSlot.SetSpriteGray( "Quality", (int)AltasType.Basic, true );
				}
			}
		}
		UIGrid gridScript = transMaterialParent.GetComponent<UIGrid>();
		gridScript.Reposition();
	}
	
	// 检查宠物是否可以进化.
	public bool CanEvoPet( ref bool isFinal )
	{
		// Evolution needs an existing pet and config, max level, at least one evolution target,
		// and every nonzero material owned in the required count. The first shortfall stops the
		// check.
		PlayerPet pet = PlayerPetManager.Instance().GetPlayerPet( selectPetID );
		if( pet == null )
		{
			return false;
		}
		PetCfg petCfg = PetSysMgr.Instance().GetPetCfg( pet.petID );
		if( petCfg == null )
		{
			return false;
		}
		if( pet.level < petCfg.maxLvl )	// 等级满级才能进化.
		{
			return false;
		}
		// No targets at all means the final stage. isFinal is only ever set to true here, so
		// callers must pass it in as false, as both callers do.
		if( petCfg.evoTarget.target1 == 0 && petCfg.evoTarget.target2 == 0 && petCfg.evoTarget.target3 == 0 )
		{
			isFinal = true;
			return false;
		}
		// 满级, 检查材料是否齐全.
		int[] targetItems = { petCfg.evoMaterial.material1, petCfg.evoMaterial.material2, petCfg.evoMaterial.material3, petCfg.evoMaterial.material4, petCfg.evoMaterial.material5 };
		int[] targetCounts = { petCfg.evoMatCount.material1, petCfg.evoMatCount.material2, petCfg.evoMatCount.material3, petCfg.evoMatCount.material4, petCfg.evoMatCount.material5 };
		bool isReady = true;
		for( int i = 0; i < targetItems.Length; i++ )
		{
			int itemID = targetItems[i];
			if( itemID != 0 )
			{
				PlayerItem item = PlayerItemManager.Instance().getPlayerItemByID( itemID );
				if( item == null )
				{
					isReady = false;
					break;
				}
				if( item.count < targetCounts[i] )
				{
					isReady = false;
					break;
				}
			}
		}
		return isReady;
	}
	
	private void RefreshPageLabel()
	{
		Transform transPageLabels = transRightItems.FindChild( "PageLabels" );
		// For each page, shows its PageItems child only when current and sets the tab text from
		// PetPageString offset by page-1. The current tab loses its badges. Manage gets a new flag
		// while NewPetCount is nonzero. Feed gets a number icon when the pet and food checks both
		// pass.
		for( int i = (int)PageChoiceEnum.Manage; i <= (int)PageChoiceEnum.Evolution; i++ )
		{
			transRightItems.SetChildActive( "PageItems/Item" + i, ( i == curPage ) );
			Transform transPageLabel = transPageLabels.FindChild( "Page" + i );
			transPageLabel.SetLabel( "Label", StringImport.GetText( (int)StringLocationEnum.PetPageString + ( i - 1 ) ) );
			if( i == curPage )
			{
				transPageLabel.RemoveNewFlag();
				transPageLabel.RemoveNumIcon();
			}
			else if( i == (int)PageChoiceEnum.Manage && PlayerPetManager.Instance().NewPetCount != 0 )
			{
				transPageLabel.AddNewFlag( 30f );
			}
			else if( i == (int)PageChoiceEnum.FeedPet && PlayerPetManager.Instance().GetShortLvlPetCount() > 0 && PetSysMgr.Instance().HavePetExpFood() )
			{
				transPageLabel.AddNumIcon( new Vector3( -30f, 30f, 0 ), 0 );
			}
		}
		K17Tools.ChangePageLabel( transPageLabels, (int)PageChoiceEnum.Evolution, curPage );
	}
	
	// 打开购买宠物位置的界面.
	public void OpenBuyPetSlot()
	{
		// Opens the buy-slot dialog under the message-box layer, at the position that MessageBox
		// computes for that parent.
		GameObject objBuySlotUI = (GameObject)Instantiate( K17Tools.Load( "Prefab/PanelBuyPetSlot" ) );
		if( objBuySlotUI != null )
		{
			GameObject parent = MessageBoxSpace.MessageBox.objCenterOffset;
			K17Tools.AddChild( parent, objBuySlotUI, MessageBoxSpace.MessageBox.GetBoxPos( parent ), Vector3.one, "PanelBuyPetSlot" );
			PlayerInfo myInfo = Client.getPlayerInfo();
			// Integer pricing, multiplied before dividing: with 32 slots owned, 64 are missing,
			// giving 66*64/16 = 264 gems. With 8 missing it is 528/16 = 33.
			int noneCount = 96 - myInfo.getPetSlotCount();
			int all66Price = 66 * noneCount / 16;
			// 标签设置.
			Transform transBuySlotUI = objBuySlotUI.transform.Find( "Anchor-Center/offset/SlotBuyUI" );
			transBuySlotUI.SetLabel( "TitleLabel", StringImport.GetText( (int)StringLocationEnum.BuyPetSlot ) );
			for( int i = 1; i <= (int)( BuyPetSlotOptionEnum.All66 + 1 ); i++ )
			{
				transBuySlotUI.SetLabel( "BuySlotGrid/BuySlotObj" + i + "/Label", StringImport.GetText( (int)StringLocationEnum.BuyPetSlot01 + i - 1 ) );
			}
			// 按钮上金额显示.
			if( myInfo.gem >= 66 )
			{
				transBuySlotUI.SetLabel( "BuySlotGrid/BuySlotObj2/BtnBuySlot/Label", string.Empty + 66 );
			}
			else 
			{
				transBuySlotUI.SetLabel( "BuySlotGrid/BuySlotObj2/BtnBuySlot/Label", "[ff0000]" + 66 + "[-]" );
			}
			if( myInfo.gem >= all66Price )
			{
				transBuySlotUI.SetLabel( "BuySlotGrid/BuySlotObj3/BtnBuySlot/Label", string.Empty + all66Price );
			}
			else 
			{
				transBuySlotUI.SetLabel( "BuySlotGrid/BuySlotObj3/BtnBuySlot/Label", "[ff0000]" + all66Price + "[-]" );
			}
		}
	}
	
	// >======================按钮处理。.
	private void ClickBtnBack()
	{
		// Clears the new-pet flags on the server and locally, then destroys the model camera,
		// which is a separate object outside this panel, before switching to the main menu.
		Server.clearPetNew();
		PlayerPetManager.Instance().ClearPetNew();
		UnloadPetModule();
		UIPanelMgr.Instance().setCurPanelIndex( UIPanelMgr.PanelIndexMainMenu );
		UIPanelMgr.Instance().UIPanelLoad();
	}
	
	private void ClickBtnFeed()
	{
		// The checks mirror the label logic in RefreshPetSlotFeed. A request is sent only when the
		// pet can still gain from this food; otherwise a temporary info box explains why. Type 1
		// food is not checked against the owned count here.
		if( selectFoodID == 0 )
		{
			return;
		}
		PlayerPet playerPet = PlayerPetManager.Instance().GetPlayerPet( selectPetID );
		PlayerItem playerItem = PlayerItemManager.Instance().getPlayerItemByID( selectFoodID );
		PetFood petFood = PetSysMgr.Instance().GetPetFood( selectFoodID );
		PetCfg petCfg = PetSysMgr.Instance().GetPetCfg( playerPet.petID );
		if( petFood.type == 1 )
		{
			if( playerPet.level >= petCfg.maxLvl )
			{
				MessageBoxSpace.InfoBox.CreateTemporaryInfoBox( StringImport.GetText( (int)StringLocationEnum.FullPetLvlCannotFeed ) );
			}
			else 
			{
				Server.feedPet( selectPetID, selectFoodID );
			}
		}
		else 
		{
			int[] selfAttr = { playerPet.fire, playerPet.water, playerPet.nature };
			int[] maxAttr = { petCfg.attrMax.fire, petCfg.attrMax.water, petCfg.attrMax.nature };
			if( selfAttr[petFood.type - 2] >= maxAttr[petFood.type - 2] )
			{
				MessageBoxSpace.InfoBox.CreateTemporaryInfoBox( StringImport.GetText( (int)StringLocationEnum.FullPetCannotFeed + petFood.type - 2 ) );
			}
			else 
			{
				// The same attribute-step lookup as the feed label: attribute/10 indexes
				// PetFoodNeedCount, and the feed is sent only when enough are owned.
				int consumeIndex = selfAttr[petFood.type - 2] / 10;
				int consumes = PetDataCfg.PetFoodNeedCount[consumeIndex];
				if( playerItem != null && playerItem.count >= consumes )
				{
					Server.feedPet( selectPetID, selectFoodID );
				}
				else 
				{
					if( playerItem == null )
					{
						return;
					}
					StorageItem storageItem = StorageItemCfg.Instance().getStorageItem( playerItem.id );
					string curInfoStr = string.Format( StringImport.GetText( (int)StringLocationEnum.LackFoodLvlUp ), storageItem.GetName() );
					MessageBoxSpace.InfoBox.CreateTemporaryInfoBox( curInfoStr );
				}
			}
		}
		// The guide advances after any feed attempt that got past the early returns, whether or
		// not a request was sent.
		if( UIGuideMgr.s_guideUI != null )
        {
            UIGuideMgr.s_guideUI.MoveNextStep();
        }
	}
	
	private void ClickBtnEvolution()
	{
		bool isFinal = false;
		// Rechecks the evolution conditions before sending, since the button is only grayed and
		// still clickable.
		if( CanEvoPet( ref isFinal ) )
		{
			Server.evoPet( selectPetID );
		}
	}
	
	// 休息宠物, 脱离战斗.
	private void ClickBtnBreak()
	{
		PlayerPet pet = PlayerPetManager.Instance().GetPlayerPet( selectPetID );
		if( pet != null )
		{
			if( pet.isFight == 1 )
			{
				// Sends the end-battle request, then reports pet value 0 for this user to the
				// world through Client.
				Server.petFinishBattle( selectPetID );
				long userID = Client.getPlayerInfo().getUserID();
				Client.worldChangPet( userID, (byte)0 );
			}
		}
	}
	
	// 让宠物出战.
	private void ClickBtnFight()
	{
		// The guide step advances before the checks, even if no request follows.
		if( UIGuideMgr.s_guideUI != null )
        {
            UIGuideMgr.s_guideUI.MoveNextStep();
        }
		PlayerPet pet = PlayerPetManager.Instance().GetPlayerPet( selectPetID );
		if( pet != null )
		{
			if( pet.isFight == 0 )
			{
				Server.petStartBattle( selectPetID );
			}
		}
	}
	
	private void ClickBtnRelease()
	{
		// Release goes through a confirm/cancel box; only the confirm callback sends the request.
		MessageBoxSpace.MessageBox.createConfirmCancelBox( StringImport.GetText( (int)StringLocationEnum.CheckRelease ),
			StringImport.GetText( (int)StringLocationEnum.ReleaseTitle ),
			new MessageBoxSpace.MessageBox.MessageCallBack( ConfirmReleasePet ) );
	}
	
	private void ConfirmReleasePet()
	{
		Server.releasePet( selectPetID );
	}
	
	public void PetEvoSuccess( int preID, int newPetID )
	{
		// 创建特效.
		if( transEffectPos != null )
		{
			// The effect object is named EvoPetEffect so removePetEvoEffect can find it two
			// seconds later.
			GameObject objPetEvoEffect = Instantiate( K17Tools.Load( "UIRes/UIEffect/efc_PetEvolution" ) ) as GameObject;
			K17Tools.AddChild( transEffectPos.gameObject, objPetEvoEffect, Vector3.zero, Vector3.one, "EvoPetEffect" );
		}
		
		PlayerPet prePet = PlayerPetManager.Instance().GetPlayerPet( preID );
		PlayerPet newPet = PlayerPetManager.Instance().GetPlayerPet( newPetID );
		// The materials to deduct come from the pre-evolution config, so the old pet must still
		// exist until DeletePlayerPet runs below.
		PetCfg petCfg = PetSysMgr.Instance().GetPetCfg( prePet.petID );
		int[] targetItems = { petCfg.evoMaterial.material1, petCfg.evoMaterial.material2, petCfg.evoMaterial.material3, petCfg.evoMaterial.material4, petCfg.evoMaterial.material5 };
		int[] targetCounts = { petCfg.evoMatCount.material1, petCfg.evoMatCount.material2, petCfg.evoMatCount.material3, petCfg.evoMatCount.material4, petCfg.evoMatCount.material5 };
		for( int i = 0; i < targetItems.Length; i++ )
		{
			int itemID = targetItems[i];
			// 删除素材.
			if( itemID != 0 )
			{
				PlayerItemManager.Instance().deleteItem( itemID, targetCounts[i] );
			}
		}
		PlayerPetManager.Instance().DeletePlayerPet( preID );
		// On the manage page, the RefreshPet below selects again from selectMgrFrame and can
		// replace this id.
		selectPetID = newPetID;
		MessageBoxSpace.InfoBox.CreateTemporaryInfoBox( StringImport.GetText( (int)StringLocationEnum.PetEvoSuccessTip ) );
		RefreshPet();
		Invoke( "removePetEvoEffect", 2.0f );
		if( UIGuideMgr.s_guideUI != null )
        {
            UIGuideMgr.s_guideUI.MoveNextStep();
        }
	}
	
	private void removePetEvoEffect()
	{
		if( transEffectPos != null )
		{
			// Find returns one matching child, so each delayed call removes one effect if several
			// were spawned in quick succession.
			Transform transChild = transEffectPos.Find( "EvoPetEffect" );
			if( transChild != null )
			{
				Destroy( transChild.gameObject );
			}
		}
	}
	
	public void PlayPetAnim( int whichAnim )
	{
		// Does nothing until a model has been loaded. The level-up case also spawns the level-up
		// effect.
		if( petAnimMgr != null )
		{
			switch( whichAnim )
			{
				case (int)PetAnimChioce.PetFeedAnim:
					petAnimMgr.PlayPetFeed();
				break;
				case (int)PetAnimChioce.PetLvlUpAnim:
				{
					petAnimMgr.PlayPetLvlUp();
					LoadLvlUpEffect();
				}
				break;
			}
		}
	}
	
	public void LoadLvlUpEffect()
	{
		GameObject objLvlUpEffect = Instantiate( K17Tools.Load( "Effect/Other/petLevelUp" ) ) as GameObject;
		// The effect is added at 0.3 scale under the model mount point. Nothing here removes it;
		// the next ChangePetModule clears it with the model.
		K17Tools.AddChild( transPetModuleParent.gameObject, objLvlUpEffect, Vector3.zero, new Vector3( 0.3f, 0.3f, 0.3f ), "PetLvlUpEffect" );
	}
	
	public void PetExpEffectShow()
	{
		if( transPetExpBlink != null )
		{
			transPetExpBlink.gameObject.SetActive( true );
			// Cancelling first restarts the 0.5 s timer, so repeated exp gains keep the blink lit
			// until 0.5 s after the last one.
			CancelInvoke( "PetExpEffectHide" );
			Invoke( "PetExpEffectHide", 0.5f );
		}
	}
	
	private void PetExpEffectHide()
	{
		transPetExpBlink.gameObject.SetActive(false);
	}
	
	public void PetAttrEffectShow( int whichAttr )
	{
		// whichAttr is 1..3, matching children Attr1..Attr3, the same order as fire, water and
		// nature in RefreshLeftItems.
		Transform transBlink = transLeftItems.FindChild( "ElementAttrs/Attr"+whichAttr+"/ProBar/Blink" );
		if( transBlink != null )
		{
			transBlink.gameObject.SetActive(true);
			StopCoroutine( "PetAttrEffectHide" );
			StartCoroutine( PetAttrEffectHide( whichAttr, 0.5f ) );
		}
	}
	
	private IEnumerator PetAttrEffectHide( int whichAttr, float delayTime )
	{
		yield return new WaitForSeconds( delayTime );
		// The blink is looked up again after the wait, since the panel may have changed in the
		// meantime.
		Transform transBlink = transLeftItems.FindChild( "ElementAttrs/Attr"+whichAttr+"/ProBar/Blink" );
		if( transBlink != null )
		{
			transBlink.gameObject.SetActive(false);
		}
	}
	
	private void ClickBtnBuyPetSlot()
	{
		OpenBuyPetSlot();
	}
}
