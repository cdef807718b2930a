/*
 * Steps through story pages that sit as children named "pageN" under the great-grandparent. mPage
 * starts at 1, so the first click shows "page2". Once no next page exists, it stores "Story" plus
 * the map ID in PlayerPrefs, destroys the story UI and starts the battle.
 */
using UnityEngine;
using Message;
using Config;

public class OnStoryClick : MonoBehaviour
{
    private int mPage = 1;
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
        mPage++;
        Transform nextPages = transform.parent.parent.parent.FindChild("page" + mPage);

        if (nextPages == null)
        {
            int mapId = Client.getEnterMapID();
            PlayerPrefs.SetInt("Story" + mapId, 1);
            PlayerPrefs.Save();

            // The root is destroyed before GoAtOnce, so the story UI does not stay over the
            // battle.
            DestroyImmediate(transform.parent.parent.parent.gameObject);
            Battle.GoAtOnce();
        }
        else
        {
            nextPages.gameObject.SetActive( true );
        }
    }
}
