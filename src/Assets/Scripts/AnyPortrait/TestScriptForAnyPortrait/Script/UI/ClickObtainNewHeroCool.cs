using UnityEngine;

public class ClickObtainNewHeroCool : MonoBehaviour
{
	[HideInInspector]
	public int heroID ;
	[HideInInspector]
	public bool isChooseFirstHero ;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	/// <summary>
	/// Only when isChooseFirstHero is set does the click also send the player name and hero to the
	/// server; the tip always closes.
	/// </summary>
	void OnClick()
	{
		if(enabled)	
		{
			if(isChooseFirstHero)
			{
				Message.Server.InitName(UIChooseHeroUpdate.playerName,heroID) ;
			}			
			UITavernUpdate.CloseObtainNewHeroTips () ;	
		}

	}

}
