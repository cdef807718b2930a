/*
 * Opens the black market's treasure map view for the inspector-set map type when clicked, and
 * records that type in UIBlackMarketUpdate.treasureType.
 */
using UnityEngine;

public class ClickOpenTreasureMap : MonoBehaviour {
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public Trigger trigger ;
	public enum MapType
	{
		TypeVenture = 1,
		TypeExclusive = 2,
        TypeHell = 3
    }
	public MapType maptype = MapType.TypeVenture ;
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
			if(maptype == MapType.TypeVenture)
			{
			}
			else if(maptype == MapType.TypeExclusive)
			{
			}
			
			
			// The view opens before treasureType is set, so during this call treasureType still
			// holds the earlier type.
			UIBlackMarketUpdate.OpenTreasureMap((int)maptype);
			UIBlackMarketUpdate.treasureType = (int)maptype ;
		}

	}

}
