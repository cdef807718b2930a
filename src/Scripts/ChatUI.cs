/*
 * Runs one chat panel, created on first use from a prefab, and keeps a rolling list of at most 50
 * messages shared by all channels. AddData and Show create the instance through Init and then add
 * messages. When the dialog is open, RefreshDraw filters the list by the current tab and writes
 * the matches into a pool of cloned row labels. When it is closed, HintData puts the newest
 * message on the collapsed bar and starts the flash that Update drives. Clicking a row maps its
 * position back to a message through the same filter, which opens a player menu or a confirm box;
 * their callbacks send friend, block, info or map-entry requests.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatUI : MonoBehaviour
{
	/// <summary>
	/// Caps both the stored message list and the row label pool, so there is never more than one
	/// row per stored message.
	/// </summary>
	private const int MAX_COUNT = 50;
	/// <summary>
	/// Channel numbers serve both as indexes into mChannelBk (tabs Ch1 to Ch4) and as values
	/// compared with a message type.
	/// </summary>
	private const int CHL_WORLD = 0;
	private const int CHL_GUILD = 1;
	private const int CHL_SELF  = 2;
	private const int CHL_ROOM  = 3;	
	/// <summary>
	/// Sizes the tab array; index CHL_COUNT-1 is the room tab, which is hidden in world mode.
	/// </summary>
	private const int CHL_COUNT = 4;
	
	/// <summary>
	/// The single instance that Init creates; every static method works on it.
	/// </summary>
	static ChatUI gUi;
	/// <summary>
	/// Format templates loaded in InitFun; formatData fills them with the sender name and the
	/// message text.
	/// </summary>
	string	SELF_STRING;
	string	OTHER_STRING;
	string	NORMAL_STRING;
	string	NORMAL_SELF_STRING;
	
	/// <summary>
	/// Messages from every channel in arrival order, oldest first; they are filtered per channel
	/// only when drawn.
	/// </summary>
	List<Message.ChatMessage> Datas;
	int mChannel;
	UISprite[] mChannelBk;
	UILabel	mLabel;
	UIInput mInput;
	GameObject mDialogBoxObj;
	/// <summary>
	/// Whether the dialog box is expanded; AddData redraws when it is true and shows a hint on the
	/// bar when it is false.
	/// </summary>
	bool mIsOpen;
	/// <summary>
	/// World mode hides the room tab and keeps type 21 messages; room mode drops them in AddData.
	/// </summary>
	bool mIsWorld;
	/// <summary>
	/// Slot 0 is the template row from the prefab, and later slots are cloned on demand. Slots are
	/// filled in order, so the first null marks the end of the pool.
	/// </summary>
	UILabel[] mMsgLabels;
	/// <summary>
	/// 0 means no flash, 1 means the next step fades the chat button down, and 2 means it fades
	/// back up.
	/// </summary>
	int mFlashMode;
	float mFlashTime;
	/// <summary>
	/// The message whose player menu or confirm box is pending; the button callbacks read its
	/// userId, name and message.
	/// </summary>
	Message.ChatMessage mSelectedMsg;
	
	/// <summary>
	/// The open player menu; it is destroyed before another opens, on Show and Close, and by each
	/// of its buttons.
	/// </summary>
	GameObject mChaClickBox;

	void Start()
	{
	}
	
	static void Init()
	{	
		if (gUi == null)
		{
			GameObject obj = K17Tools.ShowUI("Prefab/ChatDialog", MessageBoxSpace.MessageBox.objMesssgeOffset);			
			obj.transform.localPosition = new Vector3(0.0f, 0.0f, 10.0f);
			gUi = obj.GetComponent<ChatUI>();
			// InitFun runs before Init returns, so callers can use gUi at once.
			gUi.InitFun();
		}
	}	
		
	void InitFun()
	{
		ClearCount();
		
		OTHER_STRING = Config.StringImport.GetText(3073);
		SELF_STRING = Config.StringImport.GetText(3074);
		NORMAL_STRING = Config.StringImport.GetText(3072);
		NORMAL_SELF_STRING = Config.StringImport.GetText(3071);
		
		mMsgLabels = new UILabel[MAX_COUNT];
		
		GameObject grid = (GameObject)transform.FindChild("DialogBox/Content/DragPos/DragPanel/Pos").gameObject;
		UITable table = grid.GetComponent<UITable>();
		table.Reposition();

		// Only the template row exists at first; it stays hidden until RefreshDraw gives it text.
		mMsgLabels[0] = ((GameObject)grid.transform.FindChild("MsgObj/Label").gameObject).GetComponent<UILabel>();
		mMsgLabels[0].transform.parent.gameObject.SetActive(false);
		
		mChannel = CHL_WORLD;		
		
		GameObject trans = (GameObject)transform.FindChild("DialogBox").gameObject;
		mDialogBoxObj = trans;
		mIsOpen = false;
		mDialogBoxObj.SetActive(mIsOpen);

		Datas = new List<Message.ChatMessage>();		
		mChannelBk = new UISprite[CHL_COUNT];
		for( int i = 0; i < CHL_COUNT; i ++ )
		{
			// Tab Ch(i+1) holds channel i, so Ch1 is world and Ch4 is room.
			trans = transform.FindChild("DialogBox/ChannelGrid/Ch" + (i+1) + "/Background").gameObject;
			mChannelBk[i] = trans.GetComponent<UISprite>();
		}

		
		gUi = this;

		trans = transform.FindChild("Input").gameObject;
		mInput = trans.GetComponent<UIInput>();

		trans = transform.FindChild("Label").gameObject;
		mLabel = trans.GetComponent<UILabel>();	
		
		// The whole panel stays hidden until Show activates it.
		gameObject.SetActive(false);
		
		
		mIsWorld = true;
		
		trans = transform.FindChild("DialogBox/Content/DragPos/DragPanel").gameObject;
		UIDraggablePanel panel = trans.GetComponent<UIDraggablePanel>();
		panel.InitStartPos();
		
	}
	
	/// <summary>
	/// The world tab shows everything; any other tab shows messages whose type equals the tab, plus
	/// every type of 10 or more. For example, a type 1 message is hidden on tab 2, while a type 21
	/// message shows on every tab.
	/// </summary>
	public static bool CheckDraw(int chl, Message.ChatMessage data)
	{
		if(chl == CHL_WORLD){
			return true;
		}
		else if(chl == data.type){
			return true;
		}
		else if(data.type>=20){
			return true;
		}
		else if(data.type>=10){
			return true;
		}
		return false;
	}

	public static void AddData(int chl, Message.ChatMessage data)
	{
		Init();
		
		// Outside world mode, type 21 messages are dropped before they are stored, so they never
		// reach the list, the rows or the hint.
		if(!gUi.mIsWorld && data.type == 21){
			return;
		}
		
		gUi.AddChlData(chl , data);
	
		if( gUi.mIsOpen)
		{
			// Redraws only when the new message would appear on the current tab.
			if( CheckDraw(gUi.mChannel, data) )
				gUi.RefreshDraw();
		}
		else
		{
			gUi.HintData(chl, data);
		}
	}
	
	/// <summary>
	/// Stores the array from its last element to its first, so data[0] becomes the newest entry. It
	/// redraws once at the end when open and shows no hint when closed.
	/// </summary>
	public static void AddData(int chl, Message.ChatMessage[] data)
	{
		Init();
		
		for( int i = data.Length-1; i >= 0; i -- )
		{
			gUi.AddChlData(chl , data[i]);
		}
		
		if( gUi.mIsOpen)
		{
			gUi.RefreshDraw();
		}
		else
		{
		}
	}
	
	void AddChlData(int chl, Message.ChatMessage data)
	{
		// Trims from the front so the list holds at most MAX_COUNT after the add; with 50 stored,
		// the oldest is removed before the 51st is appended.
		while(gUi.Datas.Count>=MAX_COUNT){
			gUi.Datas.RemoveAt(0);
		}
		
		gUi.Datas.Add(data);
	}
	
	/// <summary>
	/// Row j receives the j-th message that passes CheckDraw, and rows past the last match are
	/// hidden. The table is then laid out again and the panel scrolled.
	/// </summary>
	void RefreshDraw()
	{
		string str = string.Empty;
		int j = 0;
		for( int i = 0; i < gUi.Datas.Count; i ++ )
		{
			Message.ChatMessage d = gUi.Datas[i];
			if( !CheckDraw(mChannel, d) )
				continue;	//过滤

			str = formatData(mChannel, d);
				
			if( mMsgLabels[j] == null )
			{				
				// Each clone is parented beside the template, and its OnMessage id is set to its
				// row number; OnClickName turns that number back into a message.
				GameObject now = (GameObject)Instantiate(mMsgLabels[0].transform.parent.gameObject) as GameObject;
				mMsgLabels[j] = now.transform.FindChild("Label").GetComponent<UILabel>();
				OnMessage msg = now.GetComponent<OnMessage>();
				msg.id = j;
				now.transform.parent = mMsgLabels[0].transform.parent.parent;
				now.transform.localScale = Vector3.one;
				now.transform.localPosition = Vector3.zero;
			}
			mMsgLabels[j].transform.parent.gameObject.SetActive(true);
			mMsgLabels[j].text = str;

			j ++;
		}

		// The pool is filled contiguously, so hiding can stop at the first empty slot.
		for( int i = j; i < MAX_COUNT; i ++)
		{
			if (mMsgLabels[i] == null)
			{
				break;
			}
			mMsgLabels[i].transform.parent.gameObject.SetActive(false);
		}


		GameObject grid = (GameObject)transform.FindChild("DialogBox/Content/DragPos/DragPanel/Pos").gameObject;
		UITable table = grid.GetComponent<UITable>();
		// The layout result plus 45 is compared with the clip height below to decide how to
		// scroll.
		float yPos = table.RepositionFun() + 45;

		GameObject obj = grid.transform.parent.gameObject;
	UIPanel panel = obj.GetComponent<UIPanel>();
	UIDraggablePanel dragpanel = obj.GetComponent<UIDraggablePanel>();
		
		// While the user drags, the rows are updated but the scroll position is left alone.
		if(dragpanel.IsDragging())
			return;
		
		float maxpos = panel.clipRange.w;
		// Content taller than the clip area by more than 50 is scrolled to its end. For example,
		// with clip height 300, yPos 400 and panel y 0, the panel moves by 100; shorter content
		// resets to the start position.
		if( yPos > maxpos + 50 )
		{
			dragpanel.MoveRelative(new Vector3(0,-panel.transform.localPosition.y + yPos - maxpos, 0));
		}
		else{
			dragpanel.ResetPosition();
		}
	}
	
	/// <summary>
	/// Setting mode 1 lets Update start flashing the chat button on its next frame.
	/// </summary>
	void HintData(int chl, Message.ChatMessage d)
	{	
		mFlashMode = 1;
		string str = formatData(chl, d);
		mLabel.text = str;
		AddCount();
	}
	
	
	
	/// <summary>
	/// Type 2 and the other types below 10 pick the own or other template by comparing the sender
	/// with the local player. Types 10, 11 and 20 and up use other templates, type 100 returns the
	/// text unchanged, and types 12 to 19 fall through to the raw text.
	/// </summary>
	string formatData(int chl, Message.ChatMessage d)
	{
		string str;
		if(d.type == CHL_SELF)
		{
			if( d.userId == Message.Client.getPlayerInfo().getUserID() )
				str = string.Format(SELF_STRING, d.name, d.message);
			else
				str = string.Format(OTHER_STRING, d.name, d.message);
			return str;
		}
		else if(d.type <10)
		{
			if( d.userId == Message.Client.getPlayerInfo().getUserID() )
				str = string.Format(NORMAL_SELF_STRING, d.name, d.message);
			else
				str = string.Format(NORMAL_STRING, d.name, d.message);
			return str;
		}
		else if(d.type == 10)
		{
			string str2 = Config.StringImport.GetText(3075);
			// For type 10, the name is itself a text key whose text is a template filled with the
			// message; the result is then wrapped in a second template.
			string mapName = Config.StringImport.GetText(d.name);
			return string.Format(str2, string.Format(mapName, d.message));
		}
		else if(d.type == 11)
		{
			string formatStr = Config.StringImport.GetText(3076);
			return string.Format(formatStr, d.message);
		}
		else if(d.type == 100){
			return d.message;
		}
		else if(d.type >=20){
			// Types 20 and up use consecutive text ids, so type 20 reads 3077 and type 21 reads
			// 3078.
			string formatStr = Config.StringImport.GetText(3077+d.type-20);
			string member = string.Empty;
			if(d.type == 21){
				//mapID->mapName
				int mapId = System.Convert.ToInt32(d.message);
				member = Config.StringImport.GetText(2426+mapId-1);
			}
			
			return string.Format(formatStr, d.name, member);
		}
		return d.message;
	}
	
	/// <summary>
	/// Swaps the background sprite names of the old and new tabs so the selected look moves,
	/// recolours both labels, then redraws. Nothing happens when the channel is unchanged.
	/// </summary>
	void SetChannel( int chanel )
	{
		if( chanel != mChannel )
		{
			string tmp = mChannelBk[chanel].spriteName;
			string tmp2 = mChannelBk[mChannel].spriteName;
			mChannelBk[chanel].spriteName = tmp2;
			mChannelBk[mChannel].spriteName = tmp;
			
			K17Tools.SetLabel(mChannelBk[chanel].transform.parent, "Label", string.Empty, 0xFFB218);
			K17Tools.SetLabel(mChannelBk[mChannel].transform.parent, "Label", string.Empty, 0xD6C3AD);
			mChannel = chanel;			
			
			RefreshDraw();
		}
	}
	
	void Update()
	{
		// The timer keeps falling while idle, so a new hint flashes at once. Each step lasts 0.2
		// s, and the fade back up adds 0.5 s, giving a 0.9 s cycle.
		mFlashTime -= Time.deltaTime;
		if( mFlashMode != 0 && mFlashTime <= 0 )
		{
			mFlashTime = 0.2f;
			if( mFlashMode == 1 )
			{
				mFlashMode = 2;
				K17Tools.AddSpriteTweenAlpha(transform, "BtnChat/Background", 1, 0.5f, mFlashTime);
			}
			else
			{
				mFlashMode = 1;
				
				K17Tools.AddSpriteTweenAlpha(transform, "BtnChat/Background", 0.5f, 1, mFlashTime);
				
				mFlashTime += 0.5f;
			}
		}

	}
	
	void ClearFlash()
	{
		if( mFlashMode == 0 )
			return;
		Transform chatbgtrans=transform.FindChild("BtnChat/Background");
		TweenAlpha tw=chatbgtrans.GetComponent<TweenAlpha>();
		// The tween must be removed immediately and alpha reset, or the button could stay half
		// transparent.
		DestroyImmediate(tw);
		UISprite sp=chatbgtrans.GetComponent<UISprite>();
		sp.alpha=1f;
		
		mFlashMode = 0;
	}
	
	//GUI
	void OnBtnChat()
	{
		// Toggles the dialog; the left-side items of both menus are hidden while it is open.
		mIsOpen = !mIsOpen;
		UIMainMenuUpdate mainMenu = Message.Client.getMainMenuUIInstance();
		if (mainMenu != null)
		{
			mainMenu.ShowLeftItem(!mIsOpen);
		}
		
		UIControlUpdate mainControl = Message.Client.getAPUIInstance();
		if (mainControl != null)
		{
			mainControl.ShowLeftItem(!mIsOpen);
		}
		
		mDialogBoxObj.SetActive(mIsOpen);
		if( mIsOpen )
		{
			ClearFlash();			
			mLabel.text = string.Empty;
			ClearCount();
			// Opening in world mode hides the room tab and moves to world; room mode shows it and
			// moves to room, redrawing in either case.
			if( mIsWorld )
			{
				mChannelBk[CHL_COUNT-1].transform.parent.gameObject.SetActive(false);
				if( mChannel == CHL_WORLD )
					RefreshDraw();
				else
					gUi.SetChannel(CHL_WORLD);
			}
			else
			{
				mChannelBk[CHL_COUNT-1].transform.parent.gameObject.SetActive(true);
				if( mChannel == CHL_ROOM )
					RefreshDraw();
				else
					gUi.SetChannel(CHL_ROOM);
			}
			mInput.enabled = true;
		}
		else
		{
			// On closing, input is disabled only when loadedLevel is above 1.
			if(PlatformAPI.loadedLevel > 1)
			mInput.enabled = false;
		}
	}
	
	void OnOpenInput()
	{
		if( !mIsOpen )
			OnBtnChat();
	}
	
	void OnSubmit(string text)
	{
		// The checks read the input field, but the text parameter is what is filtered and sent. A
		// leading '/' switches to the private channel first, so that channel byte goes to the
		// server.
		if( mInput.text == string.Empty )
			return;
		if(mInput.text[0] == '/')
			SetChannel(CHL_SELF);
		
		Message.Server.Chat( (byte)mChannel, Config.IllegalWordMgr.Instance().XIllegalWord(text) );
		mInput.text = string.Empty;
	}
	
	void OnCh1() {	SetChannel(CHL_WORLD);	}
	
	void OnCh2() {
		// The guild tab opens only when the player's guild id is nonzero; otherwise a temporary
		// info box appears.
		if(Message.Client.getPlayerInfo().guildID != 0)
			SetChannel(CHL_GUILD);
		else
			MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(3096);
	}
	
	void OnCh3() {	SetChannel(CHL_SELF);	}
	
	void OnCh4() {	SetChannel(CHL_ROOM);	}
	
	bool matchRoom( Message.ChatMessage msg)
	{
		if(msg.type == CHL_ROOM)
			return true;
		return false;
	}
	
	/// <summary>
	/// Does nothing before the panel exists. It removes only type 3 messages and does not redraw
	/// the rows.
	/// </summary>
	public static void ClearRoomMessage()
	{
		if(gUi == null)
			return;
		
		gUi.ClearFlash();
		gUi.mLabel.text = string.Empty;
		gUi.Datas.RemoveAll(gUi.matchRoom);
	}
	
	/// <summary>
	/// Closing an already open dialog through OnBtnChat restores the menus before the mode changes.
	/// World mode also clears room messages.
	/// </summary>
	public static void Show(bool isWorld)
	{
		Init();
		
		if(gUi.mChaClickBox != null)
			Destroy(gUi.mChaClickBox);
		
		gUi.gameObject.SetActive(true);
		
		if(gUi.mIsOpen)
			gUi.OnBtnChat();
		
		gUi.mIsWorld = isWorld;
		//clear
		if(isWorld)
			ClearRoomMessage();
		 
		// Input ends up disabled in both branches; the second branch also shows the message layer
		// once the highest hero level is above 3.
		if(!isWorld && PlatformAPI.loadedLevel > 1)
		{
			gUi.mInput.enabled = false;
		}else
		{
		   //MessageLayer
			if(Config.PlayerHeroManager.Instance().GetMaxHeroLevel() > 3 && MessageBoxSpace.MessageBox.objMesssgeOffset != null)
			MessageBoxSpace.MessageBox.objMesssgeOffset.transform.parent.gameObject.SetActive(true);
			gUi.mInput.enabled = false;
		}
	}
	
	/// <summary>
	/// Hides the panel without changing mIsOpen.
	/// </summary>
	public static void Close()
	{
		if(gUi == null)
			return;
		if(gUi.mChaClickBox != null)
			Destroy(gUi.mChaClickBox);
		gUi.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// True disables the colliders of the chat button and input so they cannot be clicked; false
	/// enables them again.
	/// </summary>
	public void showDefaultTextOnly(bool isDefault)
	{
		if( gUi == null )
		{
			return;
		}
		
		Transform titleButtonTrans = transform.FindChild("BtnChat");
		Transform chatButtonTrans = transform.FindChild("Input");
		
		if( titleButtonTrans != null && chatButtonTrans != null )
		{
			BoxCollider buttonCollider = titleButtonTrans.GetComponent<BoxCollider>();
			BoxCollider chatCollider = chatButtonTrans.GetComponent<BoxCollider>();
			
			if( isDefault == true )
			{
				buttonCollider.enabled = false;
				chatCollider.enabled = false;
			}
			else
			{
				buttonCollider.enabled = true;
				chatCollider.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Clicks on the player's own messages do nothing. Types below 10 open the player menu, types
	/// 20 to 99 open a confirm box answered by ConfirmQAck, and types 10 to 19 or 100 and up open
	/// nothing.
	/// </summary>
	void ShowClickDialog(Message.ChatMessage msg)
	{
		if( mChaClickBox != null )
			Destroy(mChaClickBox);
		
		if(msg.userId == Message.Client.getPlayerInfo().getUserID())
			return;
		
		mSelectedMsg = msg;
		if (mSelectedMsg.type >= 100)
		{
		}
		else if (mSelectedMsg.type >= 20)
		{
			string challmsg = Config.StringImport.GetText("ChatHintAsk");
			MessageBoxSpace.MessageBox.createConfirmCancelBox(Config.StringImport.GetText(678),challmsg,new MessageBoxSpace.MessageBox.MessageCallBack(ConfirmQAck));
		}
		else if(mSelectedMsg.type < 10 )
		{
			mChaClickBox = K17Tools.ShowUI("Prefab/MessageBox/ChatClick", MessageBoxSpace.MessageBox.objCenterOffset);
			UILabel name = mChaClickBox.transform.FindChild("NameLable").GetComponent<UILabel>();
			name.text = msg.name;
			mChaClickBox.transform.localPosition = new Vector3(0.0f, 0.0f, -20.0f);
		}
	}

	//view click
	public static  void ShowInfo()
	{	
		int index = 0;	
		
		// Fills the info dialog from the first entry of UIAccountUpdate.gWinDatas and its four
		// weapon slots.
		UIControlUpdate.HideVictory(false);
		GameObject uiObj = K17Tools.ShowUI("Prefab/UIAccountPre/AccountPlayerInfo", MessageBoxSpace.MessageBox.objCenterOffset);
	
		K17Tools.SetLabel(uiObj.transform, "StateItem/State", Config.StringImport.GetText(675));	
		K17Tools.SetLabel(uiObj.transform, "StateItem/UserIDDesc", Config.StringImport.GetText(205));
		K17Tools.SetLabel(uiObj.transform, "StateItem/OwenedHeroDesc", Config.StringImport.GetText(292));
		K17Tools.SetLabel(uiObj.transform, "HeroItem/Hero", Config.StringImport.GetText(676));
		K17Tools.SetLabel(uiObj.transform, "HeroItem/DungeonDesc", Config.StringImport.GetText(207));
		K17Tools.SetLabel(uiObj.transform, "HeroItem/HeroLvlDesc", Config.StringImport.GetText(367) + ":");
		K17Tools.SetLabel(uiObj.transform, "EquipItem/Equip", Config.StringImport.GetText(677));
		K17Tools.SetLabel(uiObj.transform, "StateItem/NameDesc", Config.StringImport.GetText(309));
		
		Message.WinData winData = UIAccountUpdate.gWinDatas[index];
		K17Tools.SetLabel(uiObj.transform, "StateItem/OwenedHero",string.Empty + winData.heroCount);
		//faceId heroId
		int id = (winData.heroID-1) * 6 + winData.faceId - 1;
		K17Tools.SetLabel(uiObj.transform, "HeroItem/HeroDesc1",Config.StringImport.GetText(945 + id));
		K17Tools.SetLabel(uiObj.transform, "HeroItem/HeroDesc2",Config.StringImport.GetText(922 + winData.heroID - 1));
		
		Message.Net.SetChildData(uiObj, "StateItem/Name", winData.name);
		Message.Net.SetChildData(uiObj, "StateItem/UserID", K17Tools.Int64ToKeyword(winData.userID));
		Message.Net.SetChildDataImage(uiObj,"HeroItem/HeroIcon", Config.PlayerHero.GetSkinIcon(winData.heroID,winData.faceId));		
		Message.Net.SetChildData(uiObj, "HeroItem/HeroLvl", winData.lvl);
		
		int page = Config.MapDataMgr.GetMapPageByProgress(winData.mapID);
		// The dungeon shows as "page-offset", where the offset counts maps inside the page; for
		// example, map 13 with 10 maps before its page shows page-3.
		int offset = winData.mapID - Config.MapDataMgr.Instance().GetPreSubMapCount(page);
		Message.Net.SetChildData(uiObj, "HeroItem/Dungeon", page +"-"+offset);
		K17Tools.SetLabel(uiObj.transform, "StateItem/PlayerFs", winData.playerFs);
		
		
		Transform heroItem = uiObj.transform.FindChild("EquipItem");
		Transform subItem = uiObj.transform.FindChild("EquipItem/Equip");
		
		if (heroItem == null || subItem == null)
		{
			return;
		}
		
		UILabel subItemLb = subItem.GetComponent<UILabel>();
		if (subItemLb == null)
		{
			return;
		}
		// The first slot holding a known item is shown in detail, or slot 0 when there is none.
		int baseWEIndex = -1;
		Transform btrans;
		for (int weaponIndex = 0; weaponIndex < 4; weaponIndex ++)
		{
			// Each player entry owns four consecutive weapon records.
			int equipIndex = index * 4 + weaponIndex;
			
			btrans = uiObj.transform.FindChild("EquipItem/EquipGrid/Equip" + (weaponIndex+1) + "/Quality");
			if(btrans == null)
				continue;
			ClickAccountWeapon cw = btrans.GetComponent<ClickAccountWeapon>();
			if(cw!=null)
				cw.weaponIndex = equipIndex;

			
			Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem(UIAccountUpdate.gWeaponDatas[equipIndex].equipID);
			if( item == null)
			{
				Message.Net.SetChildVisual(uiObj, "EquipItem/EquipGrid/Equip" + (weaponIndex+1) + "/Icon", false);
				K17Tools.SetSprite(uiObj.transform , "EquipItem/EquipGrid/Equip" + (weaponIndex+1) + "/Quality", "ItemQuality1", 0);	
			}
			else
			{
				if(baseWEIndex < 0)
					baseWEIndex = equipIndex;
				//设置装备图片
				K17Tools.SetSprite(uiObj.transform , "EquipItem/EquipGrid/Equip" + (weaponIndex+1) + "/Icon", item.icon, 1);
				//设置品质
				K17Tools.SetSprite(uiObj.transform ,  "EquipItem/EquipGrid/Equip" + (weaponIndex+1) + "/Quality", "ItemQuality" + item.quality, 0);	
			}
		}
		
		SelectedEquipDetail(heroItem.gameObject, baseWEIndex < 0 ? 0 : baseWEIndex);
	}
	
	/// <summary>
	/// An equipID of 0 hides the detail. Otherwise a PlayerEquip is built from the four holes and
	/// four stones and shown without buttons.
	/// </summary>
	static void SelectedEquipDetail(GameObject objDetail, int weaponIndex)
	{
		Transform subItem = objDetail.transform.FindChild("SelectedEquipItem/NotRetainInfo");
		
		Message.WeaponData wd = UIAccountUpdate.gWeaponDatas[weaponIndex];
		if (wd.equipID == 0)
		{
			subItem.gameObject.SetActive(false);
			return;
		}
		
		subItem.gameObject.SetActive(true);
		
		Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem(wd.equipID);
		Config.PlayerEquip equip = new Config.PlayerEquip();
		equip.init(0,
			wd.equipID, 
			wd.level, 
			0, 0,
			wd.holes[0], wd.holes[1], wd.holes[2], wd.holes[3], 
			wd.stones[0], wd.stones[1], wd.stones[2], wd.stones[3],
			wd.dps);
		
		UIStorageUpdate.EquipDetailWithoutBtn(objDetail, item, equip, false);
	}
	
	
	/// <summary>
	/// Needs gUi to exist; tabs Ch1 to Ch4 get texts 3092 to 3095.
	/// </summary>
	public static void ChangeChannelLabel()
	{
		Transform trans = gUi.transform.FindChild("DialogBox/ChannelGrid");
		for(int i = 1; i<= CHL_COUNT; ++i)
		{
			Transform ftrans = trans.FindChild("Ch" + i);
			K17Tools.SetLabel(ftrans, "Label", Config.StringImport.GetText(3092 + i - 1));
		}
	}

	/// <summary>
	/// Prefills "/name " and moves to the private channel, the same as the OnChat button.
	/// </summary>
	public static void ChatSelf(string name)
	{
		gUi.mInput.text = "/" + name + " ";
		gUi.mInput.selected = true;
		gUi.SetChannel(ChatUI.CHL_SELF);
	}
	
	void ConfirmQAck()
	{
		// For type 20, the message holds a numeric id that is sent with the sender's id to accept
		// the request.
		if(mSelectedMsg.type == 20)
		{
			
			long userId = System.Convert.ToInt64(mSelectedMsg.message);
			Message.Server.FriendMsgAgree(mSelectedMsg.userId, userId );
		}
		else if(mSelectedMsg.type == 21 )
		{
			int mapId = System.Convert.ToInt32(mSelectedMsg.message);
			Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero();
			// For type 21, the message holds a map id. When Download.HasDownLevel returns true,
			// the player is asked to download first through DownMap; otherwise the map is entered
			// directly.
			if(Download.HasDownLevel(mapId))
			{
				MessageBoxSpace.MessageBox.createConfirmCancelBox(Config.StringImport.GetText(678),Config.StringImport.GetText(351), new MessageBoxSpace.MessageBox.MessageCallBack(DownMap));
			}
			else{
				OnEnterMap();
			}
		}
		else if( mSelectedMsg.type == 22)
		{
		}
	}
	
	void DownMap()
	{
		int mapId = System.Convert.ToInt32(mSelectedMsg.message);
		GameObject obj = K17Tools.ShowUI("Prefab/DownloadFriendMap" , MessageBoxSpace.MessageBox.objCenterOffset,-20);
		DownloadFriendMap dcompenest = obj.GetComponent<DownloadFriendMap>();
		// The download dialog gets this object and the method name OnEnterMap to call back when it
		// finishes.
		dcompenest.sendObj = this.gameObject;
		dcompenest.sendMsg = "OnEnterMap";
		dcompenest.info = new Message.BattleMapInfo();
		dcompenest.info.mapID = mapId;
		K17Tools.SetLabel(obj.transform,"TitleLabel",Config.StringImport.GetText(678));	
	}
	
	void OnEnterMap()
	{
		int mapId = System.Convert.ToInt32(mSelectedMsg.message);
		// The message's sender is passed as the owner of the map being entered.
		EnterFriendMap.EnterMap( mapId, mSelectedMsg.userId );
	}
	
	void OnAddFriend()
	{
		Message.Server.AddFriend(mSelectedMsg.userId);
		Destroy(mChaClickBox);
	}
	
	void OnBlock()
	{
		Message.Server.FriendBlock(mSelectedMsg.userId);
		Destroy(mChaClickBox);
	}
	
	void OnChatClickClose()
	{
		Destroy(mChaClickBox);
	}
	
	void OnInfo()
	{
		Destroy(mChaClickBox);
		Message.Server.AskUserInfo(mSelectedMsg.userId);
	}
	
	void OnChat()
	{
		Destroy(mChaClickBox);
		mInput.text = "/" + mSelectedMsg.name + " ";
		mInput.selected = true;
		SetChannel(CHL_SELF);
	}
	
	void ClearCount()
	{
	}
	
	void AddCount()
	{
	}
	
	//click name  items
	void OnClickName(int id)
	{
		// Ignored when loadedLevel is above 1; the loop below applies the same CheckDraw filter as
		// RefreshDraw, so the row id counts only visible messages.
		if(PlatformAPI.loadedLevel > 1)
			return;
		int index = 0;
		for( int i = 0; i < Datas.Count; i ++ )
		{
			if( !CheckDraw(mChannel, Datas[i]) )
				continue;	//过滤
		
		if(index == id)
			ShowClickDialog(Datas[i]);
		
		++index;
		}
	}

}
