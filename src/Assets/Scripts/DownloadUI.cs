/*
 * Drives a download panel that sits next to a battle button, in one of two modes. With DownAll it
 * downloads every level, turns off Net.EnableCheck until the panel is destroyed, and shows a row
 * of per-map slots that Download updates through onNext. Otherwise it downloads only the entered
 * map. It hides itself and shows the battle button when Download.HasDownLevel or DownLevel returns
 * false, and again when the download completes.
 */
using UnityEngine;

public class DownloadUI : MonoBehaviour {
    Download down;
    int[] mState;
    public bool DownAll = true;

	// Use this for initialization
	void Start () {
        int level=Message.Client.getEnterMapID();
        down = GetComponent<Download>();
        if (DownAll)
        {
            down.DownAllLevel();
            down.onNext = new Download.OnNext(onNext);
            // Stays empty until the first onNext call, so Update has no slots to draw.
            mState = new int[0];

            Message.Net.EnableCheck = false;
        }
        else
        {
            if (!Download.HasDownLevel(level))
            {
                GameObject btn = transform.parent.FindChild("BtnBattle").gameObject;
                btn.SetActive(true);
                gameObject.SetActive(false);
                return;
            }
            else
            {
                GameObject btn = transform.parent.FindChild("BtnBattle").gameObject;
                btn.SetActive(false);
                Down(level);
                Message.Net.EnableCheck = false;
            }
        }
        K17Tools.SetLabel(this.transform, "Progress/Desc", Config.StringImport.GetText(411));
	}
    void OnDestroy()
    {
        Message.Net.EnableCheck = true;
    }
    /// <summary>
    /// An empty name sets all five slots to complete. Otherwise up to five slots mirror state: 0
    /// shows complete, 2 shows loading, slots past the array are hidden, and state 1 is left for
    /// Update to blink.
    /// </summary>
    public void onNext(string name, int[] state)
    {
        if (name == string.Empty)
        {
            for (int i = 0; i < 5; i++)
            {
                Transform tr = transform.FindChild("ProgressGrid/LoadState" + (i + 1));
                UISprite sprite = tr.GetComponent<UISprite>();
                sprite.spriteName = "DownLoadComplete";
            }
            for (int i = 0; i < mState.Length; i++)
            {
                mState[i] = 0;
            }
            return;
        }
        Transform tr2 = transform.FindChild("MapName");
        tr2.GetComponent<UILabel>().text = name;
        mState = state;
        
        for (int i = 0; i < 5; i++)
        {
            tr2 = transform.FindChild("ProgressGrid/LoadState" + (i + 1));
            if (i >= mState.Length)
            {
                tr2.GetComponent<UISprite>().enabled = false;
                continue;
            }
            tr2.GetComponent<UISprite>().enabled = true;
            switch (mState[i])
            {
                case 0:
                    tr2.GetComponent<UISprite>().spriteName = "DownLoadComplete";
                    break;
                case 2:
                    tr2.GetComponent<UISprite>().spriteName = "DownLoading";
                    break;
            }
        }
    }
    void Down(int level)
    {
        // When DownLevel returns false, the panel gives way to the battle button at once.
        if (down.DownLevel(level))
        {

        }
        else
        {
            GameObject btn = transform.parent.FindChild("BtnBattle").gameObject;
            btn.SetActive(true);
            gameObject.SetActive(false);
        }
    }
	// Update is called once per frame
	void Update () {
        Transform tr = transform.FindChild("Progress/Value");
        UILabel label = tr.GetComponent<UILabel>();
        label.text = down.GetProgressString();

        if (DownAll)
        {
            tr=transform.FindChild("AllProgress");
            tr.GetComponent<UILabel>().text = down.GetTotolString();
        }
        else
        {
            // Single-map mode switches back to the battle button when the download reports done.
            // EnableCheck stays off until the object is destroyed.
            if (down.IsDownOk())
            {
                GameObject btn = transform.parent.FindChild("BtnBattle").gameObject;
                btn.SetActive(true);
                gameObject.SetActive(false);
                return;
            }
        }

        if (mState != null)
        {
            for (int i = 0; i < mState.Length; i++)
            {
                tr = transform.FindChild("ProgressGrid/LoadState"+(i+1));
                switch (mState[i])
                {
                    case 1:
                        // State 1 blinks once a second. At Time.time 12.7 the fraction is 0.7,
                        // which shows complete; at 13.2 it shows loading.
                        int a = (int)Time.time;
                        float b = Time.time - a;
                        if (b> 0.5)
                        {
                            tr.GetComponent<UISprite>().spriteName = "DownLoadComplete";
                        }
                        else
                            tr.GetComponent<UISprite>().spriteName = "DownLoading";
                        break;
                }
                
            }
        }
	}
}
