using UnityEngine;
using Config;
public class OnLogin : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		// Button caption is text entry 113 from StringImport.
		K17Tools.SetLabel(transform, "Label", StringImport.GetText(113));
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
		void OnClick()
		{
			GameObject ui = GameObject.Find("UIMainScence_1");
			PlatformAPI api = ui.GetComponent<PlatformAPI>();
			api.OnClickEnter();
		}
}
