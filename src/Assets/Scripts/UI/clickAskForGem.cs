/*
 * Sends a request to the server when clicked with the OnClick trigger. askType chooses the
 * request: Type_Gem sends askForGem and Type_ClearMap sends askForMapProgress.
 */
using UnityEngine;

public class clickAskForGem : MonoBehaviour {

    public enum EAskType
    {
        /// <summary>
        /// Explicit values: Type_Gem is 1 and Type_ClearMap is 2.
        /// </summary>
        Type_Gem = 1,
        Type_ClearMap,
    }

    public Trigger trigger;
    public EAskType askType = EAskType.Type_Gem;

    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            if (askType == EAskType.Type_Gem)
            {
                Message.Server.askForGem();
            }
            else if (askType == EAskType.Type_ClearMap)
            {
                Message.Server.askForMapProgress();
            }
        }
    }
}
