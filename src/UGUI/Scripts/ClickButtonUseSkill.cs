/*
 * Fires a hero skill from a button. The selected hero's equipment in slot whichSkill + 1 supplies
 * the skill string, which goes to the ActionMaker on the player's own object.
 */
using UnityEngine;

public class ClickButtonUseSkill : MonoBehaviour 
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public Trigger trigger = Trigger.OnClick;
	public int whichSkill = 1;
	
	private void Start()
	{	
	}
	
	private void Update()
	{
	}
	
	private void OnClick()
	{
		if(enabled && trigger == Trigger.OnClick)
		{
			int selectedHeroID = Message.Client.sHeroID;
			Config.PlayerHero playerHero = Config.PlayerHeroManager.Instance().getHero(selectedHeroID);
			
			if(playerHero != null)
			{
				string skill = string.Empty;
				// Slots are offset by one, so the default whichSkill of 1 reads equipment slot 2.
				// A missing equip or an empty skill string leaves the button inert.
				int skillEquipID = playerHero.GetEquip(whichSkill + 1);
				Config.PlayerEquip tmpSEquip = Config.PlayerEquipManager.Instance().getPlayerEquip(skillEquipID);
				if(tmpSEquip != null)
				{
					skill = tmpSEquip.GetSkill();
				}
				
				if(skill != string.Empty)
				{
					ActionMaker tmpActionMaker = Message.Client.GeSelf().GetComponent<ActionMaker>();
					tmpActionMaker.OnButtonSkill(skill);
				}
			}
		}
	}
}
