/*
 * A level button whose level is set by setLevel and starts at 0. A click enters the map only if
 * the hero's map progress has reached that level. The hero must also meet the map's minimum level
 * and pass StrCanEnterMap. On success it stores gLevel, records a Normal enter map and opens
 * go-battle. For levels 1 and 2 it also advances the guide.
 */
using UnityEngine;
using Config;

public class UISelectedLevel : MonoBehaviour
{

    private int level = 0;
    static public int gLevel = 1;

    public void setLevel(int lvl)
    {
        level = lvl;
    }
    public int getLevel()
    {
        return level;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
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
        // When progress is below the level, the click does nothing and shows no message.
        if (wolrdMapProgress >= getLevel())
        {
            // Map data is indexed from 0: level 3 reads index 2.
            MapData data = MapDataMgr.Instance().GetMapDataByIndex(getLevel() - 1);
            if (data != null && data.minLvl > player.level)
            {
                return;
            }
            string result = UINewWroldMapUpdata.StrCanEnterMap(getLevel(), player.level);
            // An empty result means entry is allowed. Any other result is shown as a temporary
            // message.
            if (result == string.Empty)
            {

                gLevel = getLevel();
                Message.Client.setEnterMapID(getLevel(), Message.MapType.Normal);
                UINewWroldMapUpdata.OpenGoBattle(getLevel());

                
                UINewWroldMapUpdata ui = Message.Client.getNewWorldMapUIInstance();
                if (ui != null)
                {
                    if (getLevel() == 1 || getLevel() == 2)
                    {                                              
                            if (UIGuideMgr.s_guideUI != null)
                            {
                                UIGuideMgr.s_guideUI.MoveNextStep();
                            }                        
                    }

                }
            }
            else
            {
                MessageBoxSpace.InfoBox.CreateTemporaryInfoBox(result);
            }
        }

    }

}
