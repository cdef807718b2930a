/*
 * Destroys the scene object named "WorldMapScroll" when clicked with the OnClick trigger. If no
 * object has that name, the click does nothing.
 */
using UnityEngine;
using Config;

public class ClickWorldMapSwapHero : MonoBehaviour
{
    public Trigger trigger;

    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }
	void Start ()
    {

	}

	void Update ()
    {

	}

    void OnClick()
    {

        if (enabled && trigger == Trigger.OnClick)
        {

            GameObject worldmapscroll = GameObject.Find("WorldMapScroll");
            if (worldmapscroll != null)
            {
                // DestroyImmediate removes the object within this frame, so a later Find in the
                // same frame no longer returns it.
                Object.DestroyImmediate(worldmapscroll);
            }
            
        }
    }
}
