/*
 * Handles a click on one of two battle item slots. If the slot is off cooldown and the hero is
 * alive, it spends one use of the slotted item and notifies the server. It then restarts the slot
 * cooldown and refreshes the shortcut bar.
 */
using UnityEngine;


public class ItemUse : MonoBehaviour 
{
	private const int	MAX_TIME_COUNT	= 2;
	public int index;
	public static float[] CDTime = new float[2];
	
	void Start()
	{
		
	}
	
	void Update()
	{
	}
	
	void OnClick()
	{	
		UIControlUpdate controlUI = Message.Client.getAPUIInstance();
			
		if(controlUI.GetItemCD(index) > 0)
		{
			return;
		}
		
		Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero( Message.Client.getSelectedHeroID());
		PlayerDB pdb = Message.Client.s_self.GetComponent<PlayerDB>();
		if(hero != null&&pdb.getHP()>0)
		{
			int itemid = 0;
			// An index other than 0 or 1 leaves itemid at 0.
			if (index == 0)
			{
				itemid = hero.battleItem1;
			}
			else if (index == 1)
			{
				itemid = hero.battleItem2; 
			}

			Config.PlayerItem playeritem = Config.PlayerItemManager.Instance().getPlayerItemByID(itemid); 
			
			if (playeritem != null && playeritem.canuseCount>0)
			{
				if (playeritem.canuseCount <= 0)
				{
					return;
				}
				// A count of 1 or less means this use takes the last item, so the hero's slot is
				// reset to 0.
				if (playeritem.count <= 1)
				{
					if (index == 0)
					{
						hero.battleItem1 = 0;
					}
					else if (index == 1)
					{
						hero.battleItem2 = 0;
					}
				}
				playeritem.canuseCount--;
				Config.PlayerItemManager.Instance().deleteItem(playeritem.id, 1);

				
				// The server is told the slot index, not the item id.
				Message.Server.useItem(index);
				controlUI.SetItemCD(index);
				
				controlUI.RefreshItemShortCut();
			}
		}

	}
}
