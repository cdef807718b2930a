/*
 * On click, calls clickConfirm on the box set through setMessageBox, if one is set, then removes
 * the point box named MessageBox in either case.
 */
using UnityEngine;

using Message;
using MessageBoxSpace;

public class clickMessageBoxConfirm : MonoBehaviour {
	MessageBox messageBox = null;
	public Trigger trigger;
	
	public void setMessageBox( MessageBox box )
	{
		messageBox = box;
	}
	
	public MessageBox getMessageBox()
	{
		return messageBox;
	}
	
	void Start () {
	    
	}
	
	void Update () {
	
	}
	
	void OnClick () {
	    if( enabled && trigger == Trigger.OnClick ) {

			if( messageBox != null)
			{
				messageBox.clickConfirm();
			}

			InfoBox.RemovePointBox("MessageBox");
		}
	}
	
	public enum Trigger {
	    OnClick,
	    OnMouseOver,
	    OnMouseOut,
	    OnPress,
	    OnRelease,
	}
	
}
