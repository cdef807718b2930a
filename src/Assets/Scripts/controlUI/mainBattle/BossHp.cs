/*
 * Drives the world boss health bar each frame. After a result of 1 it hides the bar and drops its
 * reference, so later frames do nothing. While there is no boss id, or the boss object is missing
 * or inactive, it keeps the bar hidden. The boss object is found by id on first need and kept.
 * When the bar is hidden or the boss key id changes, it shows the bar and refreshes the level and
 * icon.
 */
using UnityEngine;
using Message;
using Config;

/// <summary>
/// 世界boss血量监测
/// </summary>
public class BossHp : MonoBehaviour
{
	public bool HaveBossID;      //测试boss血量开关
	
	public GameObject Boss  = null;
	public GameObject BossHPUI = null;
	
	private UILabel labelBossLv;
	
	private ActorDB bossDb = null;
	/// <summary>
	/// Key id whose icon is currently shown; a different id on the boss triggers a level and icon
	/// refresh.
	/// </summary>
	private int preKeyID;
	
	// Use this for initialization
	void Start () 
	{
		if(BossHPUI == null)
		{
			Debug.Log ("Error: Have Not Set BossHP UI");	
			return;
		}
		
		UISlider uiCom = (UISlider)BossHPUI.GetComponent<UISlider>();
		uiCom.sliderValue = 1.0f;
		
		if(BossHPUI != null)
		{
			Transform tran = BossHPUI.transform.FindChild("BossLevel");
			if(tran != null)
			{
				labelBossLv = tran.GetComponent<UILabel>();
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Clearing BossHPUI makes every later frame return at the null check below.
		if(Client.getResult() == 1)
		{
			K17Tools.SetIsVisible(BossHPUI, false);
			BossHPUI = null;
			return;
		}
		if(null == BossHPUI)
		{
			return;   
		}
		
		if(Client.getBossID() == 0)
		{
			if(BossHPUI.gameObject.activeSelf)
			{
				K17Tools.SetIsVisible(BossHPUI, false);
			}
			return;
		}
		
		if(Boss == null)
		{
			Boss = Client.FindObj(Client.getBossID());
		}
		
		if(Boss == null)
		{
			K17Tools.SetIsVisible(BossHPUI, false);
			return;
		}
		
		if(!Boss.gameObject.activeSelf)
		{
			K17Tools.SetIsVisible(BossHPUI, false);
			return;
		}
		
		bossDb = Boss.GetComponent<ActorDB>();
		UISlider uiCom = (UISlider)BossHPUI.GetComponent<UISlider>();
		if(uiCom == null)
		{
			Debug.Log("Error Can't Find UICom UISlider");
			return;
		}
		
		if(bossDb == null)
		{
			// Without ActorDB the cached object is dropped, so the next frame looks the boss up
			// again by id.
			Boss = null;
			return;
		}
		
		if(!BossHPUI.gameObject.activeSelf || bossDb.ObjectKeyId != preKeyID)
		{
			K17Tools.SetIsVisible(BossHPUI, true);
			if(labelBossLv != null)
			{
				labelBossLv.text = "Lv" + bossDb.Level;
			}
			this.ChangeBossIcon();
		}
		
		// The bar is hp divided by 100; example: hp 40 gives 0.4.
		float hp = bossDb.getHP();
		float tempMaxHp = 100.0f;
		float htemp = hp/tempMaxHp;
		uiCom.sliderValue = htemp;
	}
	
	public void ChangeBossIcon()
	{
		if(bossDb == null)
		{
			return;
		}
		
		preKeyID = bossDb.ObjectKeyId;
		
		Transform tran = BossHPUI.transform.FindChild("BossIcon");
		if(tran != null)
		{
			int pageIndex = MapDataMgr.GetMapPageByProgress(Client.getEnterMapID());
			// The sprite name is "Boss" plus the key id, e.g. key id 3 gives "Boss3".
			K17Tools.SetSprite(tran, "Boss" + bossDb.ObjectKeyId, 1);
		}
	}
}
