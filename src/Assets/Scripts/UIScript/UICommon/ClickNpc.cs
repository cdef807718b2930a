/*
 * Shows a head button over an NPC when the player walks near it, and plays the NPC's animation at
 * random intervals. Update runs only while panel index 0 is current. Within 10 ground units it
 * builds the button once via CreateObj and may play clip. Within 4 units it scales the button in
 * if GetLimitLvl allows. Beyond 5 units it scales the button out. The button calls OnDoCmd, which
 * hands mType to the main menu as the panel index.
 */
using UnityEngine;
public class ClickNpc : MonoBehaviour {
	public NPC_TYPE mType;
	public float HeadY = 3.0f;
	public string resName;
	private GameObject disObj;
	public float randomInval;
	public AnimationClip clip;
	public AnimationClip clipIdel;
	private float randomTime;
	private float toIdelTime;
	private bool mOpenned;
	// Use this for initialization
	void Start () {
		// Registers this object with the panel manager under its NPC type index.
		Config.UIPanelMgr.setCurPanelPos((int)mType,gameObject);
	}
	
	void CreateObj(){
		if(disObj != null)
			return;
		mOpenned = false;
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
		K17Tools.AddChildMessage(gameObject,disObj.transform,"Button","OnDoCmd");
		Transform pBg = disObj.transform.FindChild("Button/Background");
		UISprite iSprite = pBg.GetComponent<UISprite>();
		iSprite.spriteName = resName;
		iSprite.MakePixelPerfect();
		disObj.SetActive(false);
		// The button starts hidden and at zero scale so the tween in Update can grow it from
		// nothing.
		disObj.transform.localScale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		if(Config.UIPanelMgr.Instance().getCurPanelIndex() != 0)
			return;
		if(Message.Client.s_self == null)
			return;
		Vector3 delPos = Message.Client.s_self.transform.position - transform.position;
		
		if(toIdelTime > 0.0f && toIdelTime <= Time.realtimeSinceStartup){
			animation.Play(clipIdel.name);
		}
		
		// Squared distance on the ground plane only, so height is ignored; 100, 16 and 25
		// correspond to 10, 4 and 5 units.
		float mSqrt = delPos.x * delPos.x + delPos.z * delPos.z;
		if(mSqrt < 100.0f){
			randomTime += Time.deltaTime;
			if(randomTime > randomInval && clipIdel != null && clip != null){
				SoundEeffect se = GetComponent<SoundEeffect>();
				if(se)
					se.Play();
				animation.Play(clip.name);
				toIdelTime = clip.length + Time.realtimeSinceStartup;
				// Random.Range(0,100) gives 0 to 99, so the timer restarts at a negative offset:
				// with randomInval 4 and a roll of 50 it becomes -2, and the next animation comes
				// after 6 more seconds in range.
				randomTime = - randomInval * Random.Range(0,100) / 100;
			}
			CreateObj();
		}
		// Inside 16, CreateObj has already run this frame, so disObj is set. Between 16 and 25
		// nothing changes, so the button does not flicker at the edge.
		if(mSqrt < 16.0f){
			
			// A threshold from GetLimitLvl above the player's FinishGuide value keeps the button
			// hidden.
			int minLvl = Message.Client.getPlayerInfo().FinishGuide;
			if(GetLimitLvl() > minLvl)
				return;
			if(!mOpenned){
				disObj.SetActive(true);
				K17Tools.AddTweenScale(disObj.transform,0.0f,TFDStretch.GetScale(TFDStretch.SType.Type_BaseH),0.2f);
				K17Tools.EnableBtn(disObj.transform,"Button");
			}
			mOpenned = true;
		}
		else if(mSqrt > 25.0f)
		{
			if(disObj != null && mOpenned)
			{
				K17Tools.AddTweenScale(disObj.transform,TFDStretch.GetScale(TFDStretch.SType.Type_BaseH),0,0.2f);
				K17Tools.DisableBtn(disObj.transform,"Button");
			}
			mOpenned = false;
		}
	}
	
	void OnDoCmd()
	{
		disObj.SetActive(false);
		UIMainMenuUpdate menu = Message.Client.getMainMenuUIInstance();
		if(menu != null){
			menu.panelIndex = (int)mType;
			menu.OnClickBtnShort();
		}
		// With mOpenned cleared, Update shows the button again on the next frame the player is
		// within 4 units while panel index 0 is current.
		mOpenned = false;
	}
	
	/// <summary>
	/// Types not listed get 1. For example BlackMarket needs 15, so with FinishGuide 10 Update
	/// returns before showing its button.
	/// </summary>
	int GetLimitLvl(){
		int lvl = 1;
		switch(mType){
		case NPC_TYPE.WorldMap:
			lvl = 1;
			break;
		case NPC_TYPE.Storage:
			lvl = 1;
			break;
		case NPC_TYPE.BlackMarket:
			lvl = 15;
			break;
		case NPC_TYPE.Tavern:
			lvl = 2;
			break;
		case NPC_TYPE.Shop:
			lvl = 1;
			break;
		case NPC_TYPE.Rune:
			lvl = 5;
			break;
		case NPC_TYPE.MagicGate:
			lvl = 14;
			break;
		case NPC_TYPE.Guild:
			lvl = 1;
			break;
		case NPC_TYPE.Pet:
			lvl = 9;
			break;
		}
		return lvl;
	}
}
