/*
 * Fills one row of the PVP room list with a room's ID, name and player count, and on OnChoose
 * passes the room ID and row position to the PVPRoomListMainpage on PanelPVPFreeRoom.
 */
using UnityEngine;
using Config;
public class PVPRoomlist : MonoBehaviour {
    
    int m_RoomPos;    
	int m_RoomID;
	string m_RoomName;
	int m_RoomNumber;


	public  void InitRoomList(int ID ,string Name,int Number,int Pos)
    {
        m_RoomPos = Pos;
        m_RoomID = ID;
		// The literal name "null" is shown as text 15 instead.
		if (Name == "null") 
		{
            m_RoomName = StringImport.GetText(15);
		}
		else
		{
			m_RoomName = Name;
		}
        m_RoomNumber = Number;
		K17Tools.SetLabel(transform.FindChild("RoomID"), string.Empty + m_RoomID);
		K17Tools.SetLabel(transform.FindChild("RoomName"), m_RoomName);
		K17Tools.SetLabel(transform.FindChild("RoomNumber"), string.Empty+m_RoomNumber);
	}

	void OnChoose()
	{
		GameObject FreeRoom = GameObject.Find("PanelPVPFreeRoom");
		if(FreeRoom != null)
		{
			PVPRoomListMainpage freeroomscript = FreeRoom.GetComponent<PVPRoomListMainpage>();
			freeroomscript.OnSlectRoom (m_RoomID, m_RoomPos);
		}
	}
	
}
