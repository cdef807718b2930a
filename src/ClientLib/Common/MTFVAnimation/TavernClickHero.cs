/*
 * Click handler on a tavern hero entry. It ignores entries with hero ID 0. If the tavern UI exists
 * and a different hero was clicked, it clears the tavern's temporary values, applies the hero's
 * current skin or skin 1, selects that hero and refreshes the tavern.
 */
using UnityEngine;

public class TavernClickHero : MonoBehaviour {

	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

    private int heroID;
	// Use this for initialization
	void Start () {
	
	}

    public void setHeroID(int id)
    {
        heroID = id;
    }

    public int getHeroID()
    {
        return heroID;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	public Trigger trigger;
	/// <summary>
	/// Called when the collider is clicked.
	/// </summary>
	void OnClick()
	{
		if (( enabled ) && (trigger == Trigger.OnClick))
		{
            // heroID keeps its default 0 until setHeroID is called, so such entries do nothing.
            if (this.heroID == 0) { return; }
            UITavernUpdate tavernui = Message.Client.getTavernUIInstance();
			if (tavernui != null)
            {
                Config.Hero heroCfg = Config.HeroCfg.Instance().getHero(getHeroID());
                if (heroCfg.isOwn) { Message.Client.setSelectedHeroID(heroCfg.id); }
                if (getHeroID() == tavernui.selectedHero) { return; }
				// Temporary values are cleared only when switching heroes, because a click on the
				// already selected hero has returned above.
				if (UITavernUpdate.getTemValueSum()>0)
				{
					UITavernUpdate.temValueInit();
				}
				Config.PlayerHero player = Config.PlayerHeroManager.Instance().getHero(heroCfg.id);
				if (player != null)
				{
					tavernui.setSelectedFasionStyle(player.curSkin);
				}
				else
				{
					tavernui.setSelectedFasionStyle(1);
				}

                tavernui.selectedHero = getHeroID();
                tavernui.refreshTavern();
            }
		}
	}
}
