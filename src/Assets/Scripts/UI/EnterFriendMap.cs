/*
 * Enters a friend's battle map described by info, which must be assigned before a click. If the
 * level still needs downloading, a confirm box is shown instead. Confirming it opens the
 * DownloadFriendMap prefab and hands it the same info. Otherwise the static EnterMap sends the
 * enter request and stores the IDs that loading needs.
 */
using UnityEngine;
using Config;

public class EnterFriendMap : MonoBehaviour 
{
    public Message.BattleMapInfo info;


	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
    void OnClick()
    {
        PlayerHero hero = PlayerHeroManager.Instance().getHero();

        if (Download.HasDownLevel(info.mapID) == true)
        {
            MessageBoxSpace.MessageBox.createConfirmCancelBox(StringImport.GetText(678), StringImport.GetText(351),
                                                              new MessageBoxSpace.MessageBox.MessageCallBack(doDownload));
            // Returns so the map is not entered until the download is done.
            return;
        }
        EnterMap();
    }

    private void EnterMap()
    {
        EnterMap(info.mapID, info.balttleMapId);
    }

    /// <summary>
    /// It is public and static and takes the IDs directly, so callers need no instance. It sends
    /// the request with the battle map ID, clears MapAckBeforeLoad, and stores the battle ID for
    /// LoadingUIModule. It also records mapId as a Normal enter map.
    /// </summary>
    public static void EnterMap(int mapId, long balttleMapId)
    {
        int playerHeroID = Message.Client.getSelectedHeroID();
        Message.Server.EnterBattleMap(0, balttleMapId, playerHeroID);
        Message.Net.self.MapAckBeforeLoad = false;
        LoadingUIModule.battleId = balttleMapId;
        Message.Client.setEnterMapID(mapId, Message.MapType.Normal);
    }



    private void doDownload()
    {
        GameObject o = K17Tools.ShowUI("Prefab/DownloadFriendMap", MessageBoxSpace.MessageBox.objCenterOffset, -20);
        DownloadFriendMap dlg = o.GetComponent<DownloadFriendMap>();
        dlg.info = info;
        K17Tools.SetLabel(o.transform, "TitleLabel", StringImport.GetText(678));

    }

}
