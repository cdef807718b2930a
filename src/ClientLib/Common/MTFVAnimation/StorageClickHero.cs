/*
 * Component on a storage hero entry: a click while trigger is OnClick makes its stored hero ID the
 * storage UI's selected hero and refreshes that UI. A hero whose config is owned also becomes the
 * client-wide selected hero.
 */
using UnityEngine;

public class StorageClickHero : MonoBehaviour {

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
            UIStorageUpdate storageui = Message.Client.getStorageUIInstance();
			if (storageui != null)
            {
                Config.Hero heroCfg = Config.HeroCfg.Instance().getHero(getHeroID());
                if (heroCfg.isOwn) { Message.Client.setSelectedHeroID(heroCfg.id); }
                // The client-wide selection above is recorded even when this hero is already
                // selected; only the storage refresh is skipped.
                if (getHeroID() == storageui.selectedHero) { return; }
                storageui.selectedHero = getHeroID();
                storageui.RefreshStorage();
            }
		}
	}
}
