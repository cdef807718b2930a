/*
 * Drives a five-page team-dungeon panel: choose create or join, pick a map to create a team,
 * browse open teams, view one team's members, and a ranked limit-challenge page. Start caches the
 * five page transforms, and RefreshMagicGate then shows only the page picked by curMGPage and
 * rebuilds it from MagicGateMgr and player data. Team events (create, join, disband, leave, kick)
 * update the manager first, change curMGPage and curMGTeam, and then call RefreshMagicGate so the
 * new state is drawn. The limit-challenge page sends a request, and RefreshRushGameInfo later
 * fills its rank rows and stores bonus tiers. Those tiers drive the reset-cost check and the rule
 * popup.
 */
using UnityEngine;
using System.Collections;
using MessageBoxSpace;
using Config;
using System.Collections.Generic;
using Message;

/// <summary>
/// Page transforms are resolved once in Start, so every Refresh method reads transMGPages and
/// returns early when the matching page transform was not found.
/// </summary>
public class UIMagicGateUpdate : MonoBehaviour {
	[HideInInspector]
	public MGTeam curMGTeam;
	
	/// <summary>
	/// Countdown label under the first page's first item; Update enables and disables it as the
	/// leader penalty runs.
	/// </summary>
	private UILabel leaderPunishLabel;
	
	[HideInInspector]
	public static float leaderPunishTime = -60f;

	private Object objMGBattle;
	
	private Config.PlayerHero playerHero;
	
	[HideInInspector]
	public static int dailyObtainedBkp;
	
	[HideInInspector]
	public static int teamSubPage = 1;
	
	[HideInInspector]
	public static int teamSubPageCount = 1;
	
	[HideInInspector]
	public static int teamSubPageDir = 0;
	
	/// <summary>
	/// Bonus tiers from the last RefreshRushGameInfo. Their has flags are set there and cleared by
	/// ResetOK. They are read by RefreshRuleItem, which needs this array to be set first.
	/// </summary>
	private RushBonus[] mBonus;
	
	/// <summary>
	/// Resets left (2 minus the server's setCount) and their gem cost; OnResetData refuses to
	/// proceed while either is zero or less.
	/// </summary>
	private int resetCt = 0;
	private int resetGem = 0;
	
	private static Dictionary<string, int> cv;
	
	/// <summary>
	/// Runs once: caches the hero and the page transforms before RefreshMagicGate, because each
	/// page refresh reads transMGPages.
	/// </summary>
	void Start(){
		playerHero = PlayerHeroManager.Instance().getHero();
		
		// Fills slots 0..4 from children MGPage1..MGPage5, so curMGPage N maps to
		// transMGPages[N-1].
		for (int i=0; i<transMGPages.Length; i++){
			transMGPages[i] = this.transform.FindChild("PanelFrame/Anchor-Center/offset/MGPage" + (i+1));
		}
		
		Transform leaderPunishTimeTF = this.transform.FindChild("PanelFrame/Anchor-Center/offset/MGPage1/Item1/LeaderPunishTime");
		leaderPunishLabel = leaderPunishTimeTF.GetComponent<UILabel>();
		
		objMGBattle = K17Tools.Load("Prefab/MagicGatePre/MGBattleList");
        Client.CreateGameTopBar("PanelMagicGate/PanelFrame/Anchor-Top/offset", "[+]"+Net.disName);
		
		RefreshMagicGate ();

		K17Tools.AddUIGuide(11);
        K17Tools.AddUIGuide(15);
	}
	
	void Update(){
		RefreshPunishTime();
	}
	
	private void RefreshPunishTime(){
		// Example: a disband at realtime 100 gives 60 - (130 - 100) = 30 at realtime 130, so the
		// label shows "30".
		float remainTime = (60f - (Time.realtimeSinceStartup - UIMagicGateUpdate.leaderPunishTime));
		if (remainTime <= 0f){
			if ( leaderPunishLabel.enabled ){
				leaderPunishLabel.enabled = false;
			}
			return;
		}
		
		if ( remainTime > 0 ){
			if ( !leaderPunishLabel.enabled ){
				leaderPunishLabel.enabled = true;
			}
			
			// In the last fraction of a second the cast to int would give 0, so the label is
			// blanked instead.
			if ( remainTime < 1 ){
				leaderPunishLabel.text = "";
			}
			else{
				leaderPunishLabel.text = ((int)remainTime) + "";
			}
		}
		
	}
	
	[HideInInspector]
	public int curMGPage = 1;
	
	private Transform[] transMGPages = new Transform[5];

	/// <summary>
	/// Single entry point for redrawing: hides all pages, shows the top bar only on pages 3 and 5,
	/// then rebuilds the current page.
	/// </summary>
	public void RefreshMagicGate(){
		ChatUI.Close();
		
		AllPageHide();
		
		TopBarIsShow(curMGPage == 3 || curMGPage == 5);
		
		switch(curMGPage){
		case 1:
			RefreshCreateOrJoin();
			break;
		case 2:
			RefreshCreate();
			break;
		case 3:
			RefreshTeamLst();
			break;
		case 4:
			RefreshTeam(curMGTeam);
			break;
		case 5:
			RefreshLimitChallenge();
			break;
		}
	}
	
	/// <summary>
	/// Also hides the shared Tips label, which only RefreshTeam turns back on.
	/// </summary>
	private void AllPageHide(){
		K17Tools.SetChildActive (transform, "PanelBack/ScaleCenter/offset/Tips", false);
		for (int i=0; i<transMGPages.Length; i++){
			bool isShow = (i == curMGPage - 1);
			if ( transMGPages[i] != null ){
				transMGPages[i].gameObject.SetActive( isShow );
			}
		}
	}
	
	public void RefreshCreateOrJoin(){
		Transform curPage = transMGPages[0];
		if ( curPage == null ) return;
		
		// Unlocking is decided by the highest hero level owned: item 1 needs level 22 and item 3
		// needs level 15; below that, the locked button replaces the real one.
		int maxClassLvl = PlayerHeroManager.Instance().GetMaxHeroLevel();
		
		K17Tools.SetChildActive(curPage, "Item1/BtnUnlockMake", maxClassLvl < 22);
		K17Tools.SetChildActive(curPage, "Item1/Btn", maxClassLvl >= 22);
		K17Tools.SetLabel(curPage, "Item1/BtnUnlockMake/Lvl", "LV"+22);
		
		K17Tools.SetChildActive(curPage, "Item3/BtnUnlockMake", maxClassLvl < 15);
		K17Tools.SetChildActive(curPage, "Item3/Btn", maxClassLvl >= 15);
		
		// Items 1 to 3 read consecutive text ids, for example item 3 gets title 2992 and button
		// text 2989.
		for (int i=1; i<=3; i++){
			Transform t = curPage.FindChild("Item"+i);
			K17Tools.SetLabel(t, "Title", StringImport.GetText(2990+i-1));
			K17Tools.SetLabel(t, "Btn/Label", StringImport.GetText(2987+i-1));
		}
		
		
		
		int maxTeamCount = MagicGateMgr.Instance().GetTeamCount();
		
		string teamLimitDesc = string.Format(StringImport.GetText(477), maxTeamCount);
		K17Tools.SetLabel(curPage, "Item2/Desc", teamLimitDesc);
	}
	
	public void CloseMGBattleList(){
		InfoBox.RemovePointBox("MGBattleList");
	}
	
	/// <summary>
	/// Rebuilds one card per map from MagicGateMgr's battle list, each showing level lock, title,
	/// description and member range.
	/// </summary>
	public void RefreshCreate(){
		Transform curPage = transMGPages[1];
		if ( curPage == null ) return;
		curPage.gameObject.SetActive(true);
		
		ArrayList mMGMapLst = MagicGateMgr.Instance().GetBattleLst();
		
		Object objBattle = K17Tools.Load("Prefab/MagicGatePre/SingleBattle");
		Transform battlesTF = curPage.FindChild("Battles");
		
		// The index stays at 0 while the first child is destroyed at once, so the loop runs until
		// the container is empty.
		for (int i=0; i<battlesTF.childCount;){
			Transform tf = battlesTF.GetChild(i);
			Object.DestroyImmediate(tf.gameObject);
		}
		
		// The sprite name comes from the map's list position, so this list covers the first three
		// maps in order.
		string[] icons = new string[] { "WorldBoss1", "WorldBoss2", "WorldBoss3" };
		for (int i=0; i<mMGMapLst.Count; i++){
			MGMapInfo info = mMGMapLst[i] as MGMapInfo;
			GameObject oneBattle = Object.Instantiate(objBattle) as GameObject;
			K17Tools.AddChild(battlesTF.gameObject, oneBattle, new Vector3(0, 150*i, 0), Vector3.one*0.9f, "MGBattle"+(i+1));
			
			// The unlock check uses the cached hero's level, not the highest hero level used on
			// page 1.
			bool isOK = playerHero.level >= info.limitLvl;
			K17Tools.SetChildActive(oneBattle.transform, "Btn", isOK);
			K17Tools.SetChildActive(oneBattle.transform, "BtnUnlockMake", !isOK);
			K17Tools.SetLabel(oneBattle.transform, "BtnUnlockMake/Lvl", "LV" + info.limitLvl);
			
			Transform tyourBtn = oneBattle.transform.FindChild("Btn");
			// Hands the map to the button's click handler, which creates a team for that map.
			ClickMGBattle click = tyourBtn.GetComponent<ClickMGBattle>();
			if ( click != null ){
				click.mapInfo = info;
			}
			
			// Title and description ids are offset by the map's index, for example index 2 uses
			// texts 915 and 918.
			K17Tools.SetLabel(oneBattle.transform, "Title", StringImport.GetText(914 + info.index - 1));
			K17Tools.SetLabel(oneBattle.transform, "Desc", StringImport.GetText(917 + info.index - 1));
			K17Tools.SetLabel(oneBattle.transform, "LimitCount", info.minMember+"-"+info.maxMember+StringImport.GetText(532));
			
			Transform tygesture = oneBattle.transform.FindChild("Icon");
			UISprite img = tygesture.GetComponent<UISprite>();
			img.spriteName = icons[i];
		}
		
		UIGrid grid = battlesTF.GetComponent<UIGrid>();
		grid.Reposition();
	}
	
	/// <summary>
	/// Shows the open-team list, reusing SingleTeamN children by name and hiding extra rows, then
	/// lists each map's cost item and the player's count.
	/// </summary>
	public void RefreshTeamLst(){
		ChatUI.Show(true);
		Transform curPage = transMGPages[2];
		if ( curPage == null ) return;
		curPage.gameObject.SetActive(true);

		ArrayList mTeamLst = new ArrayList();
		MagicGateMgr.Instance().GetTeamLst(ref mTeamLst);
		
		Transform teamLstItem = curPage.FindChild("TeamItem");
		Transform teamsTF = teamLstItem.FindChild("TeamLst/DragPanel/Teams");
		Object objSingleTeam = K17Tools.Load("Prefab/MagicGatePre/SingleTeam");

		K17Tools.SetLabel(curPage, "TitleItem/Title", StringImport.GetText(479));
		
		int containerMaxCt = mTeamLst.Count;
		for (int i=0; i<teamsTF.childCount; i++){
			Transform tf = teamsTF.GetChild(i);
			Object.DestroyImmediate(tf.gameObject);
		}
		//定比
		if (mTeamLst.Count < teamsTF.childCount){
			// Keeps enough slots to cover leftover children, so rows past the team count are found
			// and hidden rather than left showing old data.
			containerMaxCt = teamsTF.childCount;
		}
		
		//全刷新
		for (int i=0; i<containerMaxCt; i++){
			string teamName = ("SingleTeam" + (i+1));
			Transform curTeam = teamsTF.FindChild(teamName);
			// Missing rows are created from the prefab under the expected name, so the next
			// refresh finds and reuses them.
			if (curTeam == null){
				GameObject obj = Object.Instantiate(objSingleTeam) as GameObject;
				K17Tools.AddChild(teamsTF.gameObject, obj, Vector3.zero, Vector3.one, "SingleTeam" + (i+1));
				curTeam = obj.transform;
			}
			
			if (i >= mTeamLst.Count){
				curTeam.gameObject.SetActive(false);
				continue;
			}
			
			MGTeam team = mTeamLst[i] as MGTeam;
			Transform txyour = curTeam.FindChild("Frames/Frame");
			ClickAMGTeam click = txyour.GetComponent<ClickAMGTeam>();
			if ( click != null ){
				click.team = team;
			}
			
			K17Tools.SetLabel(curTeam, "LeaderName", team.leaderName);
			K17Tools.SetLabel(curTeam, "MapName", StringImport.GetText(914 + team.mapInfo.index - 1));
			K17Tools.SetLabel(curTeam, "MemberCount", team.curCount+"/"+team.mapInfo.maxMember);
		}
		
		UIGrid grid = teamsTF.GetComponent<UIGrid>();
		if ( grid != null ){
			grid.Reposition();
		}
		
		
		ArrayList mMGMapLst = MagicGateMgr.Instance().GetBattleLst();
		for (int i=0; i<mMGMapLst.Count; i++){
			MGMapInfo info = mMGMapLst[i] as MGMapInfo;
			// Each map's cost item fills Item(i+1) in the create area; a player without that item
			// gets a count of "x0".
			Config.StorageItem item = Config.StorageItemCfg.Instance().getStorageItem(info.costItemID);
			K17Tools.SetLabel(curPage, "DescAndCreate/Items/Item"+(i+1)+"/Name", item.GetName());
			K17Tools.SetSprite(curPage, "DescAndCreate/Items/Item"+(i+1)+"/Icon", item.icon, 1);
			Config.PlayerItem myItem = PlayerItemManager.Instance().getPlayerItemByID(item.id);
			if (myItem != null){
				K17Tools.SetLabel(curPage, "DescAndCreate/Items/Item"+(i+1)+"/Count", "x"+myItem.count);
			}
			else{
				K17Tools.SetLabel(curPage, "DescAndCreate/Items/Item"+(i+1)+"/Count", "x"+0);
			}
		}
	}
	
	/// <summary>
	/// Shows one team: the leader slot is filled in place, every other member gets a new card, and
	/// the start button shows only when the local user leads.
	/// </summary>
	public void RefreshTeam(MGTeam mgTeam){
		ChatUI.Show(true);
		
		Transform curPage = transMGPages[3];
		if ( curPage == null ) return;
		
		curPage.gameObject.SetActive(true);
		// A null team leaves the page active but empty.
		if (mgTeam == null) {
			return;
		}
		K17Tools.SetLabel(curPage, "TitleItem/Title", StringImport.GetText(480));
		
		K17Tools.SetChildActive (transform, "PanelBack/ScaleCenter/offset/Tips", true);
		// The minimum-member tip is read from the stored curMGTeam, which callers set before
		// switching to page 4.
		int curMemberMin = curMGTeam.mapInfo.minMember;
		string minMemberDesc = string.Format(StringImport.GetText(482), curMemberMin);
		K17Tools.SetLabel(transform, "PanelBack/ScaleCenter/offset/Tips", minMemberDesc);
		
		
		Object objSingleMember = K17Tools.Load("Prefab/MagicGatePre/SingleMember");
		
		Transform memberItem = curPage.FindChild("MemberItem/Members");
		
		// Same drain pattern as the battle list: child 0 is destroyed until none remain.
		for (int i=0; i<memberItem.childCount;){
			Transform tf = memberItem.GetChild(i);
			Object.DestroyImmediate(tf.gameObject);
		}
		
		bool isMyselfLeader = mgTeam.leaderID == Client.getPlayerInfo().getUserID();
		
		for (int i=0; i<mgTeam.memberLst.Length; i++){
			MGMember member = mgTeam.memberLst[i];
			// The leader is matched by user id and drawn into the fixed LeaderItem slot instead of
			// a new card.
			if (member.userID == mgTeam.leaderID){
				string leaderInfoPath = "MemberItem/LeaderItem/";
				Transform leaderIconItem = curPage.FindChild(leaderInfoPath+"Leader/Icon");
				ClickAMGMember click = leaderIconItem.GetComponent<ClickAMGMember>();
				if ( click != null ){
					click.member = member;
					// Each icon's handler gets the local user's leader status, which
					// OpenMemberOprate uses to choose the leader or member menu.
					click.isLeader = isMyselfLeader;
				}
				
				K17Tools.SetSprite(leaderIconItem, member.icon, 1);
				K17Tools.SetLabel(curPage, leaderInfoPath+"Leader/Leader", StringImport.GetText(481));
				K17Tools.SetLabel(curPage, leaderInfoPath+"Leader/Name", member.name);
				K17Tools.SetLabel(curPage, leaderInfoPath+"Leader/Level", "Lv:"+member.level);
				K17Tools.SetLabel(curPage, leaderInfoPath+"MemberCountDesc", StringImport.GetText(512));
				K17Tools.SetLabel(curPage, leaderInfoPath+"MemberCount", mgTeam.curCount+"/"+mgTeam.mapInfo.maxMember);
				K17Tools.SetChildActive(curPage, leaderInfoPath+"BtnStart", isMyselfLeader);
				K17Tools.SetLabel(curPage, leaderInfoPath+"BtnStart/Label", StringImport.GetText(166));
			}
			else{
				GameObject singleMember = Object.Instantiate(objSingleMember) as GameObject;
				K17Tools.AddChild(memberItem.gameObject, singleMember, Vector3.zero, Vector3.one, "SingleMember"+(i+1));
				
				Transform tclick = singleMember.transform.FindChild("Icon");
				ClickAMGMember click = tclick.GetComponent<ClickAMGMember>();
				if ( click != null ){
					click.member = member;
					click.isLeader = isMyselfLeader;
				}
				
				K17Tools.SetSprite(tclick, member.icon, 1);
				K17Tools.SetLabel(singleMember.transform, "Name", member.name);
				K17Tools.SetLabel(singleMember.transform, "Level", "Lv:"+member.level);
			}
		}
		
		UIGrid memberGrid = memberItem.GetComponent<UIGrid>();
		if ( memberGrid != null ){
			memberGrid.Reposition();
		}
	}
	
	/// <summary>
	/// Only shows the page and sends the rush-info request; rank rows and scores are filled by
	/// RefreshRushGameInfo.
	/// </summary>
	public void RefreshLimitChallenge(){
		Transform curPage = transMGPages[4];
		if (curPage == null){
			return;		
		}

		curPage.gameObject.SetActive(true);	
		
		Server.RushInfo();
	}
	
	/// <summary>
	/// Opens the member action menu under the message-box root. Both prefab kinds are added under
	/// the name MGLeaderOperate, so an open menu of either kind blocks a second one.
	/// </summary>
	public void OpenMemberOprate(MGMember member, bool isLeader){
		GameObject infoParent = MessageBox.objCenterOffset;
		Transform mgOp = infoParent.transform.FindChild("MGLeaderOperate");
		if (mgOp != null){
			return;
		}
		
		string path = "Prefab/MagicGatePre/MGLeaderOperate";
		if (!isLeader){
			path = "Prefab/MagicGatePre/MGMemberOperate";
		}
		
		GameObject obj = Object.Instantiate( K17Tools.Load(path) ) as GameObject;
		K17Tools.AddChild(infoParent, obj, Vector3.zero, Vector3.one, "MGLeaderOperate");
		mgOp = obj.transform;
		K17Tools.SetLabel(mgOp, "TitleItem/Label", member.name);
	
		K17Tools.SetLabel(mgOp, "BtnGrid/Btn1AddFriend/Label", StringImport.GetText(179));
		K17Tools.SetLabel(mgOp, "BtnGrid/Btn2Block/Label", StringImport.GetText(180));
		K17Tools.SetLabel(mgOp, "BtnGrid/Btn3Kick/Label", StringImport.GetText(181));
		K17Tools.SetLabel(mgOp, "BtnGrid/Btn4Cancel/Label", StringImport.GetText(119));
		
		Transform btnGrid = mgOp.FindChild("BtnGrid");
		// Every button in the grid gets the target member, so each action knows whom it applies
		// to.
		for (int i=0; i<btnGrid.childCount; i++){
			Transform t = btnGrid.GetChild(i);
			ClickMGMemberOperate click = t.GetComponent<ClickMGMemberOperate>();
			if ( click != null ){
				click.member = member;
			}
		}
	}
	
	/// <summary>
	/// After a team is created, switches to the team page for that team.
	/// </summary>
	public void CreateMGTeamSuccess(MGTeam mgTeam){
		curMGPage = 4;
		curMGTeam = mgTeam;
		RefreshMagicGate();
		ChatUI.Show(false);
	}
	
	/// <summary>
	/// The manager is updated before any redraw, so page 4 already shows the new member.
	/// </summary>
	public void NewMemberJoinedTeam(int teamID, MGMember newMember){
		MagicGateMgr.Instance().AddNewMember(teamID, newMember);
		MGTeam team = MagicGateMgr.Instance().GetTeam(teamID);
		if ( (curMGPage == 4)){
			RefreshMagicGate();
			string newMemberJoinDesc = string.Format(StringImport.GetText(490), newMember.name);
			InfoBox.CreateTemporaryInfoBox(newMemberJoinDesc);
		}
		//创建者无条件刷新
		else if (Client.getPlayerInfo().getUserID() == newMember.userID){
			//server自动加入
			curMGPage = 4;
			// The team is read after AddNewMember, so it includes the joining user.
			curMGTeam = team;
			RefreshMagicGate();
			ChatUI.Show(false);
		}
	}
	
	/// <summary>
	/// The team is read before RemoveTeam because its leaderID picks the next page. The leader goes
	/// back to page 1 and starts the 60 second penalty; other members go to the team list.
	/// </summary>
	public void DisbandTeamSuccess(int teamID){
		MGTeam team = MagicGateMgr.Instance().GetTeam(teamID);
		if (team.leaderID == Client.getPlayerInfo().getUserID()){
			curMGPage = 1;
			UIMagicGateUpdate.leaderPunishTime = Time.realtimeSinceStartup;
		}
		else{
			curMGPage = 3;
		}
		
		InfoBox.CreateTemporaryInfoBox(StringImport.GetText(491));
		curMGTeam = null;
		MagicGateMgr.Instance().RemoveTeam(teamID);
		RefreshMagicGate();
	}
	
	public void LeaveTeamSuccess(int teamID, long userID){
		//在这里取名字的原因是为了怕message在之后立即销毁member
		MGMember member = MagicGateMgr.Instance().GetTeamMember(teamID, userID);
		// For another user the current page is redrawn in place; only the leaving user is sent to
		// the team list.
		MagicGateMgr.Instance().MemberLeave(teamID, userID);
		if (Client.getPlayerInfo().getUserID() == userID){
			InfoBox.CreateTemporaryInfoBox(StringImport.GetText(492));
			curMGPage = 3;
			curMGTeam = null;
			RefreshMagicGate();
		}
		else{
			string leaveDesc= string.Format(StringImport.GetText(493), member.name);
			InfoBox.CreateTemporaryInfoBox(leaveDesc);
			RefreshMagicGate();
		}
	}
	
	/// <summary>
	/// Same flow as LeaveTeamSuccess, with kick texts; the kicked user is returned to the team
	/// list.
	/// </summary>
	public void KickTeamSuccess(int teamID, long userID){
		//在这里取名字的原因是为了怕message在之后立即销毁member
		MGMember member = MagicGateMgr.Instance().GetTeamMember(teamID, userID);
		MagicGateMgr.Instance().MemberLeave(teamID, userID);
		if (Client.getPlayerInfo().getUserID() == userID){
			InfoBox.CreateTemporaryInfoBox(StringImport.GetText(494));
			curMGPage = 3;
			curMGTeam = null;
			RefreshMagicGate();
		}
		else{
			string kickDesc = string.Format(StringImport.GetText(495), member.name);
			InfoBox.CreateTemporaryInfoBox(kickDesc);
			RefreshMagicGate();
		}
	}
	
	private void TopBarIsShow(bool isShow){
		Transform topBar = transform.FindChild("PanelFrame/Anchor-Top/offset/GameTopBar");
		if (topBar != null){
			topBar.gameObject.SetActive(isShow);
		}
		
		K17Tools.SetChildActive(transform, "PanelFrame/Anchor-TopRight/offset/BtnTopBack", isShow);
	}
	
	//重置次数点击事件
	private void OnResetData() {
		// The checks run in order: a known cost, resets left, then enough gems. Only then does the
		// confirm box open, which calls ResetData on confirm.
		if (resetGem <= 0) {
			Client.ErrorNote("ResetRGG0");
			return;
		}
		if (resetCt <= 0) {
			Client.ErrorNote("ResetRGC0");
			return;
		}
		
		if (resetGem > Client.s_playerInfo.gem) {
			InfoBox.CreateTemporaryInfoBox(StringImport.GetText(218));
			return;
		}
		
        MessageBox.createConfirmCancelBox(StringImport.GetText(678),
				string.Format(StringImport.GetText("ResetRG"), resetGem,resetCt), ResetData);
    }
	
	private void ResetData() {
        // Empty id arrays are sent to StartRushGame; ResetOK then clears the local state.
        Server.StartRushGame(new int[0], new int[0]);
    }

	/// <summary>
	/// Clears the cost and all has flags, and zeroes the shown daily best, so the rule popup shows
	/// every tier unclaimed again.
	/// </summary>
	public void ResetOK() {
		resetGem = 0;
		for (int i= 0 ; i < mBonus.Length ; i++) {
			mBonus[i].has = 0;
		}
		
		Transform obj = transMGPages[4];
		if (obj == null) return ;
		
		Net.SetChildData(obj.gameObject, "TeamItem/BottomItem/DayBestScore", 0);
    }
	
	
	/// <summary>
	/// Stores the bonus tiers, works out the reset count and cost, then fills ten rank rows and the
	/// player's own and history scores on page 5.
	/// </summary>
	public void RefreshRushGameInfo(RushInfo[] infos, int selfPt, int selfRank, int dayPt,
							int maxPt, int maxRank, int setCount, RushBonus[] bonus) {
		mBonus = bonus;
		// Example: setCount 0 leaves 2 resets, and setCount 2 leaves 0.
		resetCt = 2 - setCount;
		resetGem = 0;
		for (int i = 0 ; i < mBonus.Length ; i++) {
			// Every tier at or below the daily score is marked claimed, and the cost is taken from
			// the last such tier in array order. Example: gem 10 with setCount 1 costs 10 + 5 * 1
			// = 15; halving uses integer division, so gem 5 gives 5 + 2 per set.
			if (mBonus[i].score <= dayPt) {
				mBonus[i].has = 1;
				resetGem = mBonus[i].gem + (mBonus[i].gem / 2) * setCount;
			}
        }
		
		Transform curPage = transMGPages[4];
		if ( curPage == null ) return;

		Transform rowGrid = curPage.FindChild("TeamItem/RankLst/DragPanel/RankGrid");
		Transform mRow = rowGrid.FindChild("Rank1");
			
		// Row 0 is the existing Rank1; rows 1 to 9 are named Rank11 to Rank19. A missing row is
		// cloned from the previous one into the same parent, so later refreshes find it by name.
		for (int i = 0 ; i < 10 ; i++) {
			if (i != 0) {
				string nm = "Rank"+(10+i);
				Transform row = rowGrid.FindChild(nm);
				
				if (row == null) {
					GameObject parentGO = mRow.gameObject;
					GameObject go = Object.Instantiate(mRow.gameObject) as GameObject;
					mRow = go.transform;
					mRow.parent = parentGO.transform.parent;
					mRow.localScale = Vector3.one;
					mRow.localPosition = Vector3.zero;
					mRow.name = nm;
				}
				else {
					mRow = row;
				}
			}
			
			Net.SetChildData(mRow.gameObject, "Rank", ""+(i+1)+". ");
			if (i < infos.Length) {
				Net.SetChildData(mRow.gameObject, "Name",infos[i].name);
				Net.SetChildData(mRow.gameObject, "Score", infos[i].point);
			}
			else {
				Net.SetChildData(mRow.gameObject, "Name","--");
				Net.SetChildData(mRow.gameObject, "Score", 0);
			}
		}
		
		
		Net.SetChildData(curPage.gameObject, "TeamItem/BottomItem/Rank", selfRank);
		Net.SetChildData(curPage.gameObject, "TeamItem/BottomItem/BestScore", selfPt);
		Net.SetChildData(curPage.gameObject, "TeamItem/BottomItem/DayBestScore", dayPt);
		Net.SetChildData(curPage.gameObject, "TeamItem/HistoryItem/HisScore", maxPt);
		Net.SetChildData(curPage.gameObject, "TeamItem/HistoryItem/HisRank", maxRank);
		
		UIGrid grid = rowGrid.GetComponent<UIGrid>();
		grid.Reposition();
		
		ShowPage5LeftItem();
	}
	
	private int mgPage5Index = 1;
	
	/// <summary>
	/// Shows the rank list when the index is 1 and the history block when it is 2, and updates the
	/// tab labels to match.
	/// </summary>
	private void ShowPage5LeftItem() {
		Transform curPage = transMGPages[4];
		
		K17Tools.SetChildActive(curPage, "TeamItem/RankLst", mgPage5Index == 1);
		K17Tools.SetChildActive(curPage, "TeamItem/HistoryItem", mgPage5Index == 2);
		
		Transform item = curPage.FindChild("TeamItem/TitleItem");
        K17Tools.ChangePageLabel(item, 2, mgPage5Index);
	}
	
	/// <summary>
	/// Reuses an open bonus box if one exists, then fills it for the requested tab; index 2 fills
	/// the rule grid.
	/// </summary>
	private void OpenLimitChallengeBonus(int showIndex) {
		GameObject infoParent = MessageBox.objCenterOffset;
		
		Transform sell = infoParent.transform.FindChild("LimitChallengeBonusBos");
		if (sell == null) {
			GameObject obj = Object.Instantiate(K17Tools.Load("Prefab/MessageBox/LimitChallengeBonusBos")) as GameObject;
			K17Tools.AddChild(infoParent, obj, Vector3.zero, Vector3.one, "LimitChallengeBonusBos");
			
			sell = obj.transform;
		}
		
		switch(showIndex) {
			case 1:
				RefreshBonusItem();
				break;
			case 2 :
				RefreshRuleItem(sell.FindChild("Items/RuleItems/DragPanel/RuleGrid"));
				break;
		};
	}
	
	private void RefreshBonusItem() {
	}
	
	/// <summary>
	/// The grid needs at least one template row. Rows are cloned from child 0 until there is one
	/// per tier, then each gets its score text, claimed state and reward icons. A grid that already
	/// has enough rows is left unchanged.
	/// </summary>
	private void RefreshRuleItem(Transform t) {		
		if (t.childCount >= mBonus.Length) return ;
		
		while (t.childCount < mBonus.Length) {
			Transform temp = t.GetChild(0);
			GameObject go = (GameObject)Object.Instantiate(temp.gameObject.gameObject);
			go.transform.parent = t;
			go.transform.localScale = temp.localScale;
		}
		
		string fmt = StringImport.GetText("Nscore");
		
		float offsetX = 1.2f;
		
		for (int i = 0 ; i < mBonus.Length ; i++) {
			Transform temp = t.GetChild(i);
			K17Tools.SetLabel(temp, "Score", string.Format(fmt, mBonus[i].score));
			if (mBonus[i].has == 1) {
				K17Tools.SetChildActive(temp, "State", true);
				K17Tools.SetChildActive(temp, "State1", false);
			}
			else {
				K17Tools.SetChildActive(temp, "State", false);
				K17Tools.SetChildActive(temp, "State1", true);
			}
			
			GameObject iObj = temp.FindChild("Icon").gameObject;
			GameObject lObj = temp.FindChild("Label").gameObject;
			// Each extra reward clones the previous icon and label and moves them right by scale.x
			// * 1.2; for example scale 80 moves them 96 units. The label shift uses the new icon's
			// scale.
			for (int j = 0 ; j < mBonus[i].ids.Length ; j++) {
				if (j != 0) {
					GameObject newObj = (GameObject)Object.Instantiate(iObj);
					newObj.transform.parent = iObj.transform.parent;
					newObj.transform.localScale = iObj.transform.localScale;
					newObj.transform.localPosition = iObj.transform.localPosition + new Vector3(iObj.transform.localScale.x *offsetX, 0, 0);
					iObj = newObj;
					
					newObj = (GameObject)Object.Instantiate(lObj);
					newObj.transform.parent = lObj.transform.parent;
					newObj.transform.localScale = lObj.transform.localScale;
					newObj.transform.localPosition = lObj.transform.localPosition + new Vector3(iObj.transform.localScale.x *offsetX, 0, 0);
					lObj = newObj;
				}
				
				StorageItem storage = StorageItemCfg.Instance().getStorageItem(mBonus[i].ids[j]);
				K17Tools.SetSprite(iObj.transform, storage.icon, 1);
				// The icon's click handler gets the item id.
				ClickAPetMatFrame click = iObj.GetComponent<ClickAPetMatFrame>();
				if ( click != null )
				{
					click.matID = storage.id;
				}
				K17Tools.SetLabel(lObj.transform, "x"+mBonus[i].counts[j]);
			}
		}
	}
	
	/// <summary>
	/// Tab buttons named Page1 or Page2 set the left panel; any other name keeps the current tab
	/// and only redraws.
	/// </summary>
	private void ClickBtnLimitPage(GameObject obj) {
		switch (obj.name) {
			case "Page1" :
				mgPage5Index = 1;
				break;
			case "Page2" :
				mgPage5Index = 2;
				break;
		}
		
		ShowPage5LeftItem();
	}
	
	/// <summary>
	/// The bonus button opens the box on its rule tab.
	/// </summary>
	private void ClickBtnBonus() {
		OpenLimitChallengeBonus(2);
	}
}
