/*
 * Sets the object's local rotation to the configured X/Y/Z Euler angles when the chosen NGUI-style
 * event fires. Click, press and release can each be the trigger, and disabling the component
 * blocks all of them.
 */
using UnityEngine;

public class UIButtonBackChange : MonoBehaviour
{
    public float rotationX;
    public float rotationY;
    public float rotationZ;

    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }

    public Trigger trigger = Trigger.OnClick;

    void Start()
    {
        
    }

    void Update()
    {
        
    }



    void OnHover(bool isOver)
    {
        if (enabled)
        {
            if (isOver && (trigger == Trigger.OnMouseOver) ||
                !isOver && (trigger == Trigger.OnMouseOut))
            {
            }
        }
    }


    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            // Press and release share this handler, and isPressed tells them apart.
            if (isPressed && trigger == Trigger.OnPress ||
                !isPressed && trigger == Trigger.OnRelease)
            {
                transform.localEulerAngles = new Vector3(rotationX, rotationY, rotationZ);
            }
        }
    }

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            transform.localEulerAngles = new Vector3(rotationX, rotationY, rotationZ);
        }
    }
}
