/*
 * Downloads one friend's map and then hands off. Each frame it shows the Download component's
 * progress. Once the download is done, it either sends sendMsg to sendObj or, when sendObj is not
 * set, enters the friend map with info's two IDs, and then destroys its own object.
 */
using UnityEngine;
using Message;

public class DownloadFriendMap : MonoBehaviour {
	// Use this for initialization
    public BattleMapInfo info;
    Download down;
    public GameObject sendObj;
    public string sendMsg;

	void Start () {
        down = GetComponent<Download>();
        down.DownLevel(info.mapID);

        K17Tools.SetLabel(this.transform, "Download/Progress/Desc", Config.StringImport.GetText(411));
	}
	
	// Update is called once per frame
	void Update () {
        Transform tr = transform.FindChild("Download/Progress/Value");
        UILabel label = tr.GetComponent<UILabel>();
        label.text = down.GetProgressString();

        if (down.IsDownOk())
        {
            if (sendObj != null)
            {
                sendObj.SendMessage(sendMsg);
            }
            else
            {
                EnterMap();
            }
            if (this != null)
                Destroy(this.gameObject);
        }
	}
    void EnterMap()
    {
        EnterFriendMap.EnterMap(info.mapID, info.balttleMapId);
    }
}
