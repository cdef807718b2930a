using UnityEngine;

public class AutoLevel : MonoBehaviour {

    // Use this for initialization
    void Awake()
    {
		Message.Client.gOffLinePlayer = false;
    }

	void Start () {
	}
	
    float time = 0.5f;
	// Update is called once per frame
	void Update () 
    {
        NetSingletonInit nsi = GetComponent<NetSingletonInit>();
        
        // Checked every frame, so the component removes itself on the first frame this fails.
        if (nsi == null || nsi.ServerIP != "127.0.0.1")
        {
            Destroy(this);
            return;
        }
        if (time > 0.0f)
        {
            time -= Time.deltaTime;
            // Fires once: after crossing zero, time stays negative and the outer check skips.
            if (time < 0.0f)
            {
				int heroId = Message.Client.getSelectedHeroID();
                Message.Server.EnterMapEx("Player", Application.loadedLevelName, heroId);

                return;
            }
        }
	}
}
