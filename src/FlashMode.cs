/*
 * Handles cutscene UI events: OnNext resumes K17Movie's updates and hides the dialog message, and
 * OnStop stops the movie and destroys this object. Outside loaded level 1 it hides the scene's
 * Level object, and from level 2 on shows it again when destroyed.
 */
using UnityEngine;

public class K17MovieEvent : MonoBehaviour {

    private GameObject levleObj;
	void OnNext()
    {
        K17Movie.stopUpdate = false;
        ClearDialog();
	}
	void OnStop()
    {
        K17Movie.stopMovie();
        Destroy(this.gameObject);
	}
    void Start()
    {
        if (PlatformAPI.loadedLevel != 1)
        {
            levleObj = GameObject.Find("Level");
            if (levleObj != null)
            {
                levleObj.SetActive(false);
            }
        }
    }
    void OnDestroy()
    {
        if (PlatformAPI.loadedLevel >= 2 && levleObj != null)
            levleObj.SetActive(true);
    }
    /// <summary>
    /// 清空对话.
    /// </summary>
    private void ClearDialog()
    {
        K17Tools.SetChildActive(K17Movie.moveUI.transform, "Anchor-Bottom/offset/Msg", false);
    }
	
}
