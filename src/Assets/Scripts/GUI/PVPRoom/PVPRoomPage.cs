/*
 * Drives an eight-slot PVP room screen. The sites array mirrors which user ID sits in each slot:
 * slot N is at index N-1, and 0 means empty. Each PlayerPos_N object has three child views,
 * Onclose, OnHavePlayer and OnNull, and every slot update here switches one on and the others off.
 * The two initRoomPage overloads build the whole view from server data, while AddMember,
 * RemoveMember, ChangeSite and SetOwner later patch single slots in both the array and the view.
 * The string overload switches the page into simple mode, which sends start, exit and seat changes
 * through the PVP_ and ChangeSite server calls instead of the Ask room calls.
 */
using UnityEngine;

using Message;
using MessageBoxSpace;

public class PVPRoomPage : MonoBehaviour
{
    /// <summary>
    /// Shown only when the local user leads, and hidden otherwise by the initRoomPage overloads.
    /// </summary>
    public GameObject StartButton;

	/// <summary>
	/// Slot count; PlayerInOneTeam treats slots 1-4 and 5-8 as the two sides.
	/// </summary>
	private const int MaxSite = 8;
	private long m_leaderID = 0;
	/// <summary>
	/// Set to true by SetOwner or the simple initRoomPage when the local user is the owner; nothing
	/// in this class sets it back to false.
	/// </summary>
	private bool m_isLeader = false;
	private string m_RoomName;
	private pvpRoominfomation m_SelfInfo;


	/// <summary>
	/// Becomes true only in the string-based initRoomPage; it selects the simple-mode server calls
	/// in EndGAME, StartGame and OnJoinSapce.
	/// </summary>
	private bool SimplePVP = false;
	/// <summary>
	/// User ID per slot, with index equal to slot number minus 1 and 0 meaning empty;
	/// PlayerInOneTeam reads it, and SetOwner, RemoveMember and ChangeSite search it by ID.
	/// </summary>
	long[] sites = new long[MaxSite];
	private void Start()
	{

		K17Tools.SetLabel(transform, "PanelFrame/Anchor-Center/offset/Button_EndGame/Label",   Config.StringImport.GetText(128));
		K17Tools.SetLabel(transform, "PanelFrame/Anchor-Center/offset/Button_StartGame/Label", Config.StringImport.GetText(166));

	    InitBtnParam();
	}

    /// <summary>
    /// Walks PlayerPos_1 to PlayerPos_8 and stores each slot's 1-based number in the PVPButton of
    /// its four buttons; every named child and PVPButton component must exist, since the results
    /// are used without null checks.
    /// </summary>
    void InitBtnParam()
    {
        Transform mPlayerPos = transform.FindChild("PanelFrame/Anchor-Center/offset/PlayerPos");       
        for (int i = 1; i <= MaxSite; ++i)
        {
            Transform site = mPlayerPos.FindChild("PlayerPos_" + i);
            Transform onclose = site.FindChild("PVPRoomPlayerInfo/Onclose/Button");
            Transform keick = site.FindChild("PVPRoomPlayerInfo/OnHavePlayer/Button_keick");
            Transform closebtn = site.FindChild("PVPRoomPlayerInfo/OnNull/Button_Close");
            Transform joinbtn = site.FindChild("PVPRoomPlayerInfo/OnNull/Button_Join");          
            InitPvpBtnCompente(onclose, i);
            InitPvpBtnCompente(keick, i);
            InitPvpBtnCompente(closebtn, i);
            InitPvpBtnCompente(joinbtn, i);            
        }
    }

    void InitPvpBtnCompente(Transform transBtn, int val)
    {
        PVPButton pvpbtn = transBtn.GetComponent<PVPButton>();
        pvpbtn.intgerVaule = val;
    }

	/// <summary>
	/// Simple mode leaves the room and loads UI panel 19 directly; room mode sends AskEndPVPRoom
	/// and then AskPVPFreeRoom, in that order.
	/// </summary>
	private void EndGAME()
	{
	    UIArenaUpdate.mType = UIArenaUpdate.ClickType.Other;

		if(SimplePVP)
		{
			Message.Server.PVP_ExitRoom();
            Config.UIPanelMgr.Instance().setCurPanelIndex(19);
			Config.UIPanelMgr.Instance().UIPanelLoad();		
		}
		else
		{
			Message.Server.AskEndPVPRoom();
			Message.Server.AskPVPFreeRoom();
		}
	}

    /// <summary>
    /// Counts how many halves (indices 0-3 and 4-7) hold at least one player; each loop stops at
    /// its first occupant, so teamCount is 0, 1 or 2. Example: players only in slots 1 and 3 give
    /// 1, so true; slots 1 and 6 give 2, so false.
    /// </summary>
    bool PlayerInOneTeam()
    {       
        int teamCount = 0;
        for (int i = 0; i < 4; i++)
        {
            if (sites[i] != 0)
            {             
                ++teamCount;               
                break;
            }
        }        
        for (int i = 4; i < 8; i++)
        {
            if (sites[i] != 0)
            {              
                ++teamCount;
                break;
            }
        }
        return teamCount < 2;        
    }

    /// <summary>
    /// While all players sit on one side, or the room is empty, shows temporary info box 11 and
    /// sends no start request.
    /// </summary>
    void StartGame ()
    {
        if(PlayerInOneTeam())
        {
            InfoBox.CreateTemporaryInfoBox(11);
        }
        else
        {
            if(SimplePVP)
            {
                Message.Server.PVP_StartGame();
            }
            else
            {					
                Message.Server.AskStartPVPRoomGame();
            }
            
        }
    }
    /// <summary>
    /// Space_ is the 1-based slot number; simple mode narrows it to a byte for ChangeSite.
    /// </summary>
    void OnJoinSapce(int Space_)
    {
        if(SimplePVP)
        {
            Message.Server.ChangeSite((byte)Space_);           
        }
        else
        {
            Message.Server.AskJoinSpace(Space_);
        }
    }

	void OncloseSpace(int Space_)
	{
		Message.Server.AskCloseSpace(Space_);

	}
	void OnReopenSpace(int Space_)
	{
		Message.Server.AskReOpenSapce(Space_);
	}
	void OnkickOutSapce(int Space_)
	{
		Message.Server.AskKickOutSpace(Space_);
	}

	/// <summary>
	/// member.site is 1-based; a value outside 1..8 throws on the sites index before any UI work.
	/// The kick button and leader mark start hidden, and SetOwner is what turns the leader mark on.
	/// </summary>
	public void AddMember(PVP_MemInfo member)
	{
		sites[member.site-1] = member.UserID;
        GameObject go = GameObject.Find("PlayerPos_" + member.site);
		if(go)
		{
            GameObject Info     = go.transform.FindChild("PVPRoomPlayerInfo").gameObject;
			GameObject OnClose	= Info.transform.FindChild("Onclose").gameObject;
			GameObject OnHave	= Info.transform.FindChild("OnHavePlayer").gameObject;
			GameObject OnNull	= Info.transform.FindChild("OnNull").gameObject;
			K17Tools.SetIsVisible(OnClose, false);
			K17Tools.SetIsVisible(OnHave, true);
			K17Tools.SetIsVisible(OnNull, false);
			K17Tools.SetSprite(Info.transform.FindChild("OnHavePlayer"), "Icon", Config.PlayerHero.GetSkinIcon((int)member.heroID, (int)member.faceID), 1);	
			K17Tools.SetLabel(OnHave.transform.FindChild("Name"), member.name);
			K17Tools.SetLabel(OnHave.transform.FindChild("Lv"),"LV:"+ member.level);
            
			K17Tools.SetIsVisible(OnHave.transform.FindChild("Button_keick").gameObject, false);
			K17Tools.SetIsVisible(OnHave.transform.FindChild("IsLeader").gameObject, false);

		}
	}

	/// <summary>
	/// selfID is the local user ID narrowed to int and compared against the long id. The leader
	/// mark goes on every slot whose stored ID equals id, so an id not yet in sites marks no slot;
	/// this method never hides the start button.
	/// </summary>
	public void SetOwner(long id)
	{
		m_leaderID = id;
		PlayerInfo player_self = Client.getPlayerInfo();
	    int selfID = (int) player_self.getUserID();
	    m_leaderID = id;

		if(selfID == id)
		{
			m_isLeader = true;
		}

		if(m_isLeader)
		{
			if(StartButton)
			{
				K17Tools.SetIsVisible(StartButton, true);
			}
		}

		for(int i=0;i<sites.Length;++i)
		{
			if(sites[i] == id)
			{
                GameObject go  = GameObject.Find("PlayerPos_" + (i+1));
				if(go)
				{
					GameObject Info      = go.transform.FindChild("PVPRoomPlayerInfo").gameObject;
					GameObject OnHave 	= Info.transform.FindChild("OnHavePlayer").gameObject;
					K17Tools.SetIsVisible(OnHave.transform.FindChild("IsLeader").gameObject, true);
				}
			}
		}	
	}

	/// <summary>
	/// Empties every slot holding id in the array and the view, showing OnNull with the join label
	/// (text 157) and its close button hidden. Passing 0 matches every already empty slot and
	/// redraws them the same way.
	/// </summary>
	public void RemoveMember(long id)
	{
		for(int i=0; i<sites.Length; ++i)
		{
			if(sites[i] == id)
			{
                sites[i] = 0;
				GameObject go  = GameObject.Find("PlayerPos_" + (i + 1));
				if(go)
				{

					GameObject Info 	= go.transform.FindChild("PVPRoomPlayerInfo").gameObject;
					GameObject OnClose 	= Info.transform.FindChild("Onclose").gameObject;
					GameObject OnHave 	= Info.transform.FindChild("OnHavePlayer").gameObject;
					GameObject OnNull 	= Info.transform.FindChild("OnNull").gameObject;
					K17Tools.SetIsVisible(OnClose, false);
					K17Tools.SetIsVisible(OnHave, false);
					K17Tools.SetIsVisible(OnNull, true);
					K17Tools.SetLabel(OnNull.transform, "Button_Join/Label", Config.StringImport.GetText(157));
					K17Tools.SetIsVisible(OnNull.transform.FindChild("Button_Close").gameObject, false);
				}
			}
		}
	}

    /// <summary>
    /// Moves a player's display from the old slot to the 1-based site. If id is in no slot, go
    /// stays null and the method returns before touching sites, so nothing changes. If several
    /// slots hold id, all are cleared but only the last one's display is copied.
    /// </summary>
    public void ChangeSite(long id, byte site)
    {        
        GameObject go = null;
        for (int i = 0; i < sites.Length; ++i)
        {
            if (sites[i] == id)
            {
                sites[i] = 0;
                int index = i + 1;
                go = GameObject.Find("PlayerPos_" + index);
            }
        }
        //no find gameobject may be self
        if (go == null) return;
        // sites is updated even when the target PlayerPos object is not found, in which case
        // neither slot's display changes.
        sites[site - 1] = id;
        GameObject go2 = GameObject.Find("PlayerPos_" + site);
        if (go2)
        {
            GameObject Info1 = go.transform.FindChild("PVPRoomPlayerInfo").gameObject;
            GameObject OnClose1 = Info1.transform.FindChild("Onclose").gameObject;
            GameObject OnHave1 = Info1.transform.FindChild("OnHavePlayer").gameObject;
            GameObject OnNull1 = Info1.transform.FindChild("OnNull").gameObject;

            GameObject Info2 = go2.transform.FindChild("PVPRoomPlayerInfo").gameObject;
            GameObject OnClose2 = Info2.transform.FindChild("Onclose").gameObject;
            GameObject OnHave2 = Info2.transform.FindChild("OnHavePlayer").gameObject;
            GameObject OnNull2 = Info2.transform.FindChild("OnNull").gameObject;
            // The target slot is filled from the old slot's Icon, Name, Lv and IsLeader state
            // before the old slot is switched to its empty view.
            OnClose2.SetActive(false);
            OnHave2.SetActive(true);
            OnNull2.SetActive(false);

            //player sprite
            K17Tools.CopySprite(OnHave2, OnHave1, "Icon");
            K17Tools.CopyLabel(OnHave2, OnHave1, "Name");
            K17Tools.CopyLabel(OnHave2, OnHave1, "Lv");
            K17Tools.CopyVisible(OnHave2, OnHave1, "IsLeader");
            K17Tools.SetIsVisible(OnHave2.transform.FindChild("Button_keick").gameObject, false);
                      
            OnClose1.SetActive(false);
            OnHave1.SetActive(false);
            OnNull1.SetActive(true);
            K17Tools.SetIsVisible(OnNull1.transform.FindChild("Button_Close").gameObject, false);
        }
        
    }

	/// <summary>
	/// Simple-mode setup. m_leaderID is recorded only when the local user is the owner. Every slot
	/// is first reset to the empty view, then each member's slot is filled, so unlisted slots stay
	/// empty on screen, though their sites entries are not cleared here. Without a PlayerPos object
	/// the layout is skipped, but SimplePVP is still set.
	/// </summary>
	public void initRoomPage(string roomName, long owner, PVP_MemInfo[] member)
	{
		SimplePVP = true;

		PlayerInfo player_self = Client.getPlayerInfo();
		int self = (int)player_self.getUserID ();
		GameObject mPlayerPos = GameObject.Find("PlayerPos");
		if(self == owner)
		{
			m_isLeader = true;
	        m_leaderID = owner;
		}
		if(mPlayerPos != null)
		{
            GameObject RoomTitel = GameObject.Find("MainTitel");
            GameObject RoomID = GameObject.Find("RoomNumber");
            // Simple rooms show no room number, and the title appends text 12 to the room name.
            K17Tools.SetLabel(RoomID.transform.FindChild("Label"),string.Empty);
			K17Tools.SetLabel(RoomTitel.transform.FindChild("Label"), roomName + Config.StringImport.GetText(12));
			for(int i = 0; i < MaxSite; ++i)
			{
				int site = i+1;
				GameObject go  = mPlayerPos.transform.FindChild("PlayerPos_" + site).gameObject;
				if(go)
				{
					GameObject Info 	= go.transform.FindChild("PVPRoomPlayerInfo").gameObject;
					GameObject OnClose 	= Info.transform.FindChild("Onclose").gameObject;
					GameObject OnHave 	= Info.transform.FindChild("OnHavePlayer").gameObject;
					GameObject OnNull 	= Info.transform.FindChild("OnNull").gameObject;
					K17Tools.SetIsVisible(OnClose, false);
					K17Tools.SetIsVisible(OnHave, false);
					K17Tools.SetIsVisible(OnNull, true);

					K17Tools.SetIsVisible(OnNull.transform.FindChild("Button_Close").gameObject, false);
					//PVPRoomPlayerInfo/OnNull/Button_Join
					K17Tools.SetLabel(OnNull.transform, "Button_Join/Label", Config.StringImport.GetText(157));
				}
			}

		

			for(int i = 0; i < member.Length; ++i)
			{
				int site = member[i].site;
				sites[site-1] = member[i].UserID;
				GameObject go  = mPlayerPos.transform.FindChild("PlayerPos_" + site).gameObject;
				if(go)
				{
					GameObject Info = go.transform.FindChild("PVPRoomPlayerInfo").gameObject;
				    GameObject OnClose 	= Info.transform.FindChild("Onclose").gameObject;
					GameObject OnHave 	= Info.transform.FindChild("OnHavePlayer").gameObject;
					GameObject OnNull 	= Info.transform.FindChild("OnNull").gameObject;
					K17Tools.SetIsVisible(OnClose, false);
					K17Tools.SetIsVisible(OnHave, true);
					K17Tools.SetIsVisible(OnNull, false);
					K17Tools.SetSprite(Info.transform.FindChild("OnHavePlayer"), "Icon", Config.PlayerHero.GetSkinIcon((int)member[i].heroID, (int)member[i].faceID), 1);
					K17Tools.SetLabel(OnHave.transform.FindChild("Name"), member[i].name);
					K17Tools.SetLabel(OnHave.transform.FindChild("Lv"), "LV:" + member[i].level);
					// Kick buttons stay hidden for every member in simple mode, the leader
					// included.
					K17Tools.SetIsVisible(OnHave.transform.FindChild("Button_keick").gameObject, false);
					
					if(owner == member[i].UserID)
					{
						K17Tools.SetIsVisible(OnHave.transform.FindChild("IsLeader").gameObject, true);
						
					}
					else
					{
						K17Tools.SetIsVisible(OnHave.transform.FindChild("IsLeader").gameObject, false);
					}
				}
			}
			// The start button follows m_isLeader, which may still be true from an earlier call.
			if(m_isLeader)
			{
				if(StartButton)
				{
					K17Tools.SetIsVisible(StartButton, true);
				}
			}
			else
			{
				if(StartButton)
				{
					K17Tools.SetIsVisible(StartButton, false);
				}
			}
		}
	}

	/// <summary>
	/// Room-mode setup from parallel arrays indexed by slot (PlayerID, isleader, faceID, heroID,
	/// name, Level, SpaceInfo). The loop length comes from faceID.Length, so the other arrays must
	/// be at least that long, and a length above MaxSite overruns sites. The local isLeader decides
	/// the close, reopen and start buttons; this overload never sets m_isLeader or SimplePVP.
	/// </summary>
	public void initRoomPage (pvpRoominfomation info)
	{
		PlayerInfo player_self = Client.getPlayerInfo();
		int self = (int)player_self.getUserID ();

		GameObject mPlayerPos = GameObject.Find("PlayerPos");
		bool isLeader = false;
		// The local user leads only if some slot has both their ID and isleader 1.
		for (int i = 0; i < info.faceID.Length; i++) 
		{
			if(info.PlayerID[i] == self && info.isleader[i] == 1)
			{
				isLeader = true;
				m_leaderID = info.PlayerID[i];
			}
		}


		if(mPlayerPos)
		{
            GameObject RoomTitel = GameObject.Find("MainTitel");
            GameObject RoomID = GameObject.Find("RoomNumber");
			K17Tools.SetLabel(RoomID.transform.FindChild("Label"), Config.StringImport.GetText(13) + info.roomID);
			K17Tools.SetLabel(RoomTitel.transform.FindChild("Label"), info.roomName + Config.StringImport.GetText(14));
			// All slots are zeroed first so IDs from an earlier layout do not survive.
			for(int i =0;i<sites.Length;++i)
			{
				sites[i] = 0;
			}


			for (int i = 0; i< info.faceID.Length; i++) 
			{
				int site = i +1;

			
				sites[i] = info.PlayerID[i];
				GameObject go  = mPlayerPos.transform.FindChild("PlayerPos_" + site).gameObject;		
				if(go)
				{
				
					GameObject Info 	= go.transform.FindChild("PVPRoomPlayerInfo").gameObject;
					GameObject OnClose 	= Info.transform.FindChild("Onclose").gameObject;
					GameObject OnHave 	= Info.transform.FindChild("OnHavePlayer").gameObject;
					GameObject OnNull 	= Info.transform.FindChild("OnNull").gameObject;
					// Each slot takes one of three views: occupied when PlayerID is nonzero, open
					// (OnNull) when SpaceInfo is 1, otherwise closed (Onclose).
					if(info.PlayerID[i] != 0)
					{
						K17Tools.SetIsVisible(OnClose, false);
						K17Tools.SetIsVisible(OnHave, true);
						K17Tools.SetIsVisible(OnNull, false);
						K17Tools.SetSprite(Info.transform.FindChild("OnHavePlayer"), "Icon", Config.PlayerHero.GetSkinIcon(info.heroID[i],info.faceID[i]), 1);
						K17Tools.SetLabel(OnHave.transform.FindChild("Name"), info.name[i]);
						K17Tools.SetLabel(OnHave.transform.FindChild("Lv"), "LV:" + info.Level[i]);

						// Kick ends up visible only when m_leaderID equals the local user and the
						// slot belongs to someone else. Example: with self 42 leading, the slot
						// holding 42 hides it and the slot holding 7 shows it; a non-leader sees
						// none.
						K17Tools.SetIsVisible(OnHave.transform.FindChild("Button_keick").gameObject, true);

						if(m_leaderID == self)
						{
							if(info.PlayerID[i] == self)
							{
								K17Tools.SetIsVisible(OnHave.transform.FindChild("Button_keick").gameObject, false);
							}
						}
						else
						{
						    K17Tools.SetIsVisible(OnHave.transform.FindChild("Button_keick").gameObject, false);
						}

						if(info.isleader[i] == 1)
						{
							K17Tools.SetIsVisible(OnHave.transform.FindChild("IsLeader").gameObject, true);
						}
						else
						{
							K17Tools.SetIsVisible(OnHave.transform.FindChild("IsLeader").gameObject, false);
						}
						
					}
					else if(info.SpaceInfo[i] == 1)
					{
						K17Tools.SetIsVisible(OnClose, false);
						K17Tools.SetIsVisible(OnHave, false);
						K17Tools.SetIsVisible(OnNull, true);
						// Only the leader gets the close button on an open slot.
						if(!isLeader)
						{
							K17Tools.SetIsVisible(OnNull.transform.FindChild("Button_Close").gameObject, false);
						}
						else
						{
							K17Tools.SetIsVisible(OnNull.transform.FindChild("Button_Close").gameObject, true);
						}
					}
					else
					{
						K17Tools.SetIsVisible(OnClose, true);
						K17Tools.SetIsVisible(OnHave, false);
						K17Tools.SetIsVisible(OnNull, false);
						// Only the leader sees the button on a closed slot.
						if(!isLeader)
						{
							K17Tools.SetIsVisible(OnClose.transform.FindChild("Button").gameObject, false);
						}
						else
						{
							K17Tools.SetIsVisible(OnClose.transform.FindChild("Button").gameObject, true);
						}
					}
				}
			}


			if(isLeader)
			{
				if(StartButton)
				{
					K17Tools.SetIsVisible(StartButton, true);
				}
			}
			else
			{
				if(StartButton)
				{
					K17Tools.SetIsVisible(StartButton, false);
				}
			}

		}
	}





	
}
