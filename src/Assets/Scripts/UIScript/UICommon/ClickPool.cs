/*
 * Shows a pool button over this object when the player comes near and opens the pool menu when it
 * is pressed. Update runs only while panel index 0 is current. It fades the button in when the
 * squared ground distance is under 20, about 4.5 units. Beyond that it fades the button out and
 * disables it. CreateButton builds the button on first approach, and OnFunName, the handler named
 * there, hands the view to the main menu's pool screen.
 */
using UnityEngine;
public class ClickPool : MonoBehaviour {
	private GameObject disObj;
	private GameObject m_Camera;
	private Vector3 OldPosition;
	public float HeadY = 3.0f;
	private bool mOpenned;
	// Use this for initialization
	void Start () {
		
		m_Camera = Camera.main.gameObject;
		if(m_Camera == null){
			Debug.Log("main_camera is not find");
			return;
		}
	}
	void CreateButton(){
		if(disObj != null)
			return;
		GameObject uiRoot = Message.Client.s_uiRoot;
		Transform pOffset = uiRoot.transform.FindChild("PanelMainMenu/PanelOther/CenterNoScale/offset");
		Object obj = K17Tools.Load("UIRes/Game/MenuHead");
		disObj = (GameObject)Object.Instantiate(obj);
		disObj.transform.parent = pOffset;
		disObj.transform.localScale = Vector3.one;
		D3D2 d3d2 = disObj.gameObject.AddComponent<D3D2>();
		d3d2.obj = gameObject;
		d3d2.type = D3D2Type.MainScreen;
		d3d2.offsetY = HeadY;
		K17Tools.AddChildMessage(gameObject,disObj.transform,"Button","OnFunName");
		K17Tools.SetSprite(disObj.transform,"Button/Background","Btn_50");
		Transform pBg = disObj.transform.FindChild("Button/Background");
		UISprite iSprite = pBg.GetComponent<UISprite>();
		iSprite.spriteName = "PoolBtnIcon";
		iSprite.MakePixelPerfect();
	}
	
	// Update is called once per frame
	void Update () {
		if(Config.UIPanelMgr.Instance().getCurPanelIndex() != 0)
			return;
		if(Message.Client.s_self == null)
			return;
		Vector3 delPos = Message.Client.s_self.transform.position - transform.position;
		float mSqrt = delPos.x * delPos.x + delPos.z *delPos.z;
		if(mSqrt < 20.0f)
		{
			if(disObj == null){
                CreateButton();
				// On first approach only the background sprite fades in; later reopenings also
				// fade the Back sprite and re-enable the button.
				K17Tools.AddSpriteTweenAlpha(disObj.transform,"Button/Background",0,1,0.2f);
			}
			else if(!mOpenned){
				disObj.SetActive(true);
				K17Tools.AddSpriteTweenAlpha(disObj.transform,"Button/Background",0,1,0.2f);
				K17Tools.AddSpriteTweenAlpha(disObj.transform,"Button/Back",0,1,0.2f);
				K17Tools.EnableBtn(disObj.transform,"Button");
			}
			mOpenned = true;
			
		}
		else {
			if(disObj != null && mOpenned){
				K17Tools.AddSpriteTweenAlpha(disObj.transform,"Button/Background",1,0,0.5f);
				K17Tools.AddSpriteTweenAlpha(disObj.transform,"Button/Back",1,0,0.5f);
				K17Tools.DisableBtn(disObj.transform,"Button");
			}
			// The single threshold of 20 both shows and hides the button, so there is no margin
			// between the two states.
			mOpenned = false;
		}
	}
	
	void OnFunName()
	{
		// Turns off the player's Camera_3Dp and hides the main menu panel before the pool menu is
		// shown, and saves the main camera position in OldPosition.
		Camera_3Dp _cp = Message.Client.s_self.GetComponent<Camera_3Dp>();
		if(_cp)
			_cp.enabled = false;
		Transform uiPanel = Message.Client.s_uiRoot.transform.FindChild("PanelMainMenu");
		if(uiPanel)
			uiPanel.gameObject.SetActive(false);
		OldPosition = m_Camera.camera.transform.position;
		
		UIMainMenuUpdate mUI = Message.Client.getMainMenuUIInstance();
		if(mUI)
		{
			mUI.ShowPoolMenu();
			// mOpenned is cleared only if the main menu exists, so Update fades the button in
			// again on the next frame in range.
			mOpenned = false;
		}
	}
}
