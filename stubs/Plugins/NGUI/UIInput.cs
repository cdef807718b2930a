// Stand-in for NGUI (outside plugin): UIInput — a small working replacement, not NGUI's code.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mText = "";
	UILabel mLabel;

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
}
