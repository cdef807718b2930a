using UnityEngine;

public class ClickUnlockMapLevelClose : MonoBehaviour {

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
        if (enabled)
        {
            // Without the AP UI instance the click is ignored.
            UIControlUpdate controlUI = Message.Client.getAPUIInstance();
            if (controlUI != null)
            {
                controlUI.CloseUnlockMapLevel();
            }
        }

    }
}
