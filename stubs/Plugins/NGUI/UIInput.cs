// Stand-in for NGUI (outside plugin): UIInput — a small working replacement, not NGUI's code.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mText = "";
	UILabel mLabel;

	// Where the typed text goes when the player presses Enter (this object when unset), as a view sets it.
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (mLabel == null) mLabel = GetComponentInChildren<UILabel>();
			if (mLabel != null) mLabel.text = mText;
		}
	}

	public bool selected
	{
		get { return UICamera.selectedObject == gameObject; }
		set
		{
			if (value) UICamera.selectedObject = gameObject;
			else if (UICamera.selectedObject == gameObject) UICamera.selectedObject = null;
		}
	}

	// The player presses Enter: functionName(text) is sent to eventReceiver. The host and tests press it through here.
	public void Submit()
	{
		if (!enabled) return;
		GameObject go = eventReceiver != null ? eventReceiver : gameObject;
		go.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
	}
}
