using UnityEngine;

public class ClickSelectBoxHero : MonoBehaviour {
	private int heroID ;								// 本按钮绑定的英雄ID

	public void setHeroID(int id)
	{
		this.heroID = id ;
	}

	public int getHeroID()
	{
		return heroID ;
	}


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
		if(enabled)	
		{
			UIShopUpdate uiInstance = Message.Client.getShopUIInstance () ;
			if(uiInstance != null)
			{
				// The selection is stored before the list is rebuilt, and the rebuild receives the
				// same bound hero ID.
				uiInstance.selectHeroID = this.getHeroID() ;
				uiInstance.refreshHeroList (this.getHeroID()) ; 
			}
		}

	}

}
