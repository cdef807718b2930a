/*
 * Rotates the main scene camera about its vertical axis while the mouse or a touch is dragged,
 * within the Y angles of leftBound and rightBound. A release after holding for more than 0.3 s
 * sets isReleaseRightNow for 0.2 s. CameraMove slides the camera in from moveFrom while scene
 * events are blocked, and AfterCameraMove lifts the block and shows the main menu.
 */
using UnityEngine;

public class MainScenceDrag : MonoBehaviour
{
    public Vector3 leftBound;
    public Vector3 rightBound;
    public Vector3 moveFrom;
    public int rotateSpeed = 50;
    private Vector3 touchPos;
    private float dragtimer = 0.0f;
    void Start()
    {
    }

    void Update()
    {
    }
    /// <summary>
    /// Static, so other classes can read it; true for 0.2 s after a long press ends.
    /// </summary>
    public static bool isReleaseRightNow = false;
    void RecoverReleaseState() { isReleaseRightNow = false; }
    //更新摄像机旋转
    void UpdateCameraRotation()
    {
        if (UIMainMenuUpdate.isBlockScenceEvent)
            return;

        // Input over a UI element does not rotate the camera.
        if (UICamera.RaycastEx(Input.mousePosition))
        {
            return;
        }
        if (Input.GetMouseButtonUp(0) && dragtimer>0.3f) {
            // Any pending reset is cancelled first, so the 0.2 s window restarts on each
            // qualifying release.
            CancelInvoke("RecoverReleaseState");
            isReleaseRightNow = true;
            Invoke("RecoverReleaseState", 0.2f);
        }

        if (Input.GetMouseButtonDown(0))
        {
            dragtimer = 0f;
            touchPos = Input.mousePosition;
        }
        if (Input.GetMouseButton(0))
        {
            dragtimer += Time.deltaTime;
            // A move of more than 5 pixels since the last frame turns the camera at rotateSpeed
            // degrees per second: 50 over a 0.02 s frame is 1 degree; dragging left turns toward
            // rightBound.
            if (touchPos.x - Input.mousePosition.x > 5)
            {
                // Only the Y angle of each bound is compared, and it is checked before the step is
                // applied.
                if (this.transform.localEulerAngles.y < rightBound.y)
                {
                    this.transform.localEulerAngles += new Vector3(0, Time.deltaTime * rotateSpeed, 0);
                }
            }
            else if (touchPos.x - Input.mousePosition.x < -5)
            {
                if (this.transform.localEulerAngles.y > leftBound.y)
                {
                    this.transform.localEulerAngles -= new Vector3(0, Time.deltaTime * rotateSpeed, 0);
                }
            }
            // The reference point moves every frame, so the 5 pixel threshold applies to per-frame
            // motion, not to the whole drag.
            touchPos = Input.mousePosition;
        }

    }

    public void SetLeftLimit()
    {
        this.transform.localEulerAngles = leftBound;
    }

    public void SetRightLimit()
    {
        this.transform.localEulerAngles = rightBound;
    }
    void CameraMove()//相机滑入准备移动
    {
        UIMainMenuUpdate.isBlockScenceEvent = true;
        Config.GameSetting.isCameraMove = true;
        // The motion takes a 0.3 s delay plus 1 s of travel, so AfterCameraMove at 1.4 s runs just
        // after it ends.
        iTween.MoveFrom(this.gameObject, iTween.Hash("position", moveFrom, "easeType", iTween.EaseType.linear, "Time", 1.0f, "delay", 0.3f));
        Invoke("AfterCameraMove", 1.4f);
    }
    void AfterCameraMove()
    {
        // Unblocks scene input, then shows the main menu panel found under the UI root.
        UIMainMenuUpdate.isBlockScenceEvent = false;
        Transform t1 = Message.Client.s_uiRoot.transform.FindChild("PanelMainMenu");
        t1.gameObject.SetActive(true);
        Message.Client.RefreshTopBar();
        MessageBoxSpace.MessageBox.ShowLeftNotClear(true);
    }

    void UpdateCameraMove()
    {

    }
}
