using UnityEngine;

public class clickAskForGold : MonoBehaviour 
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
        // Other trigger values make the click send nothing.
        if (enabled && trigger == Trigger.OnClick)
        {
            Message.Server.askForGold();
        }
    }
}
