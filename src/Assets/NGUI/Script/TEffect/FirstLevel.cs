/*
 * Picks which child of the scene's Level object is shown on start: the tutorial child when the map
 * being entered is the first battle, the regular level child otherwise.
 */
using UnityEngine;

public class FirstLevel : MonoBehaviour {

    void Start()
    {
        GameObject obj = GameObject.Find("Level");
        if (Message.Client.getEnterMapType() == Message.MapType.FirstBattle)
        {
            K17Tools.SetChildActive(obj.transform, "Level", false);
            K17Tools.SetChildActive(obj.transform, "leveltuto", true);
        }
        else
        {
            K17Tools.SetChildActive(obj.transform, "level", true);
            K17Tools.SetChildActive(obj.transform, "leveltuto", false);
        }
    }

}
