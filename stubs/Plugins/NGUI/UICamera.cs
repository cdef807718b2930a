// Stand-in for NGUI (outside plugin): UICamera — a small working replacement, not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

// Hands a player's touches to UI objects as NGUI does: OnPress(true), OnSelect, OnPress(false), then OnClick,
// each sent with SendMessage to the scripts on the touched object. The host and tests touch through Tap; as in NGUI,
// an object whose collider is disabled is not reached.
public class UICamera : MonoBehaviour
{
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta,
	}

	public class MouseOrTouch
	{
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	static List<UICamera> mList = new List<UICamera>();
	static GameObject mSelected;

	public static MouseOrTouch currentTouch;
	static GameObject mHovered;

	Camera mCam;

	Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

	internal static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			GameObject old = mSelected;
			mSelected = value;
			if (old != null) old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			if (value != null) value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Awake()
	{
		if (!mList.Contains(this)) mList.Add(this);
		AgainSortCamera();
	}

	void OnDestroy()
	{
		mList.Remove(this);
	}

	// Orders the UI cameras by depth, highest first, after a camera's depth was changed.
	public static void AgainSortCamera()
	{
		mList.RemoveAll(c => c == null);
		mList.Sort((a, b) => Depth(b).CompareTo(Depth(a)));
	}

	static float Depth(UICamera c)
	{
		Camera cam = c.cachedCamera;
		return cam != null ? cam.depth : 0f;
	}

	// True while the pointer is on a UI object (a touch being handed out), so the world below ignores it.
	public static bool RaycastEx(Vector3 inPos)
	{
		return mHovered != null;
	}

	// One tap of the player on target: press, select, release and click.
	public static void Tap(GameObject target)
	{
		if (target == null || !target.activeInHierarchy) return;
		UIButton button = target.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return;
		Collider col = target.GetComponent<Collider>();
		if (col != null && !col.enabled) return;

		currentTouch = new MouseOrTouch();
		mHovered = target;

		Notify(target, "OnPress", true);
		selectedObject = target;
		Notify(target, "OnPress", false);
		if (currentTouch.clickNotification != ClickNotification.None)
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

		currentTouch = null;
		mHovered = null;
	}

	static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
