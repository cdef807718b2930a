/*
 * Asks the server to enter the map at the world map's current index. The request is sent only when
 * the selected hero exists, the world map UI is open, and StrCanEnterMap returns an empty string.
 */
using UnityEngine;
using Config;

public class ClickWorldMapRandom : MonoBehaviour {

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
        int playerHeroID = Message.Client.getSelectedHeroID();
        PlayerHero player = PlayerHeroManager.Instance().getHero(playerHeroID);
        if (player == null)
        {
            return;
        }
        int wolrdMapProgress = player.mapProgress;
        UINewWroldMapUpdata ui = Message.Client.getNewWorldMapUIInstance();
        // The UI instance is only checked here, so the click does nothing while the world map UI
        // is closed.
        if (ui == null)
        {
            return;
        }
        string result = UINewWroldMapUpdata.StrCanEnterMap(UINewWroldMapUpdata.getCurMapIndex(), player.level);
        // An empty result means entry is allowed. Any other result is the message to show the
        // player.
        if (result == string.Empty)
        {
            // The enter map is recorded as ID 0 of type WorldBoss before the request, so it is
            // already in place when the reply arrives.
            Message.Client.setEnterMapID(0, Message.MapType.WorldBoss);
            Message.Server.RequestMapID(Message.Client.getSelectedHeroID(), UINewWroldMapUpdata.getCurMapIndex());
            UINewWroldMapUpdata.notOperateTime = 15.0f;
        }
        else
        {
            MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(result);
        }

    }

}
