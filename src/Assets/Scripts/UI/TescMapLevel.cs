/*
 * A level-entry button that reads digit keys each frame. Each digit pressed is appended to level,
 * Delete drops the last digit, and the child "Label" shows the value. A click stores it in the
 * static gLevel, records it as a Normal enter map and opens the go-battle view for it.
 */
using UnityEngine;
using Config;

public class TescMapLevel : MonoBehaviour
{
    public int level = 1;
    static public int gLevel = 1;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = (int)KeyCode.Alpha0; i <= (int)KeyCode.Alpha9; i++)
        {
            if (Input.GetKeyDown((KeyCode)i))
            {
                // Appends a decimal digit: level 1 followed by key 2 gives 12.
                level = level * 10 + ( i - (int)KeyCode.Alpha0);
            }
        }
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            // Integer division drops the last digit: 12 becomes 1, and 1 becomes 0.
            level = level / 10;
        }
        GameObject selectedNum = transform.FindChild("Label").gameObject;
        selectedNum.GetComponent<UILabel>().text = string.Empty + level;
    }

    void OnClick()
    {
        int playerHeroID = Message.Client.getSelectedHeroID();
        PlayerHero player = PlayerHeroManager.Instance().getHero(playerHeroID);
        if (player == null)
        {
            // Without a selected hero the click does nothing.
            return;
        }
        int wolrdMapProgress = player.mapProgress;
        gLevel = level;
        Message.Client.setEnterMapID(level, Message.MapType.Normal);
        UINewWroldMapUpdata.OpenGoBattle(level);

    }

}
