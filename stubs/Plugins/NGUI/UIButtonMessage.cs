// Stand-in for NGUI (outside plugin): UIButtonMessage — a small working replacement, not NGUI's code.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	/// <summary>
	/// NGUI also triggers on mouse-over, mouse-out and double-click; this stub cannot.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnPress,
		OnRelease,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
