/*
 * On click, calls clickCancel on the box given through setMessageBox, then removes the point box
 * named MessageBox.
 */
using UnityEngine;

using Message;
using MessageBoxSpace;

public class clickMessageBoxCancel : MonoBehaviour {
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
	
	/// <summary>
	/// setMessageBox must have been called before any click, since the box is used without a null
	/// check.
	/// </summary>
	void OnClick () {
	    if( enabled && trigger == Trigger.OnClick ) {
			messageBox.clickCancel();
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
