/*
 * Shows an info box for the talent set by setWhichTalent. The box holds its title and text, plus a
 * value line for the selected hero when the tavern UI is open.
 */
using UnityEngine;
using Config;

public class ClickTalentIcon : MonoBehaviour {
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public Trigger trigger ;
	
	
	private int whichTalent ;
	
	public void setWhichTalent(int talent)
	{
		this.whichTalent = talent ;
	}
	
	public int getWhichTalent()
	{
		return whichTalent ;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void  OnClick()
	{
		if(!enabled)
		{
			return ;
		}
		if(trigger == Trigger.OnClick)
		{
			string description = string.Empty;
			UITavernUpdate uiInstance = Message.Client.getTavernUIInstance() ;
			if(uiInstance != null)
			{
				Config.Hero heroCfg = HeroCfg.Instance().getHero(uiInstance.selectedHero);
				
				// Maps whichTalent onto attribute 1 to 4, wrapping every four: 5 gives 1, and 8
				// gives 0, which becomes 4.
				int talent = whichTalent%4;
				if(talent == 0)
				{
					talent = 4;
				}
				// With no player hero record, level stays 1 and points stay 0, so the shown value
				// is 0.
				int level = 1;
				int point = 0;
				Config.PlayerHero playerHero = PlayerHeroManager.Instance ().getHero (uiInstance.selectedHero) ;
				if(playerHero != null)
				{
					level = playerHero.level;
					point = playerHero.getTalentValue(talent);
				}

				float basetalent = heroCfg.GetAttrUnitValue(talent, level);
				// The base per-point value times the points is formatted into text entry 720 +
				// whichTalent - 1; for example, talent 2 uses entry 721.
				description = string.Format(StringImport.GetText(720 + whichTalent - 1 ),basetalent * point) ;
			}
			// The title comes from entry 700 + n - 1 inside yellow color markup, then the text
			// from entry 680 + n - 1, then the value line, which is empty without the tavern UI.
			string parm = "[ffff00]" + StringImport.GetText(700 + (getWhichTalent() - 1)) + ":[-]\n" + StringImport.GetText(680 + (getWhichTalent() - 1)) + "\n\n" + description ;
			MessageBoxSpace.InfoBox.CreateInfoBox(parm) ;

		}

	}

}
