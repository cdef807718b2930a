using UnityEngine;

/// <summary>
/// Turns the attached game object into a mouse-controlled model viewer.
/// Simply attach this script to any UI object and you should be good to go.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin With Mouse")]
public class SpinWithMouse : MonoBehaviour
{
	public Transform target;
	Transform mTrans;
	public float speed = 1f;

	void Start() { mTrans = transform; }

	void OnDrag (Vector2 delta)
    {
        // Stops a drag from also counting as a click on release.
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		if(target != null)
			target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target.localRotation;
		else
			mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * mTrans.localRotation;
	}
}
