/*
 * Tracks the current movie camera in gMovie and records its start pose on Awake. Reset and
 * stopMovie both stop the animation, clear the stopUpdate pause and destroy the dialogue UI; Reset
 * also returns the camera to its start pose.
 */
using UnityEngine;

//剧情镜头：播放挂在摄像机上的动画，moveUI 为剧情对白界面
public class K17Movie : MonoBehaviour
{
    public static GameObject moveUI = null;
    public static long[] saveDatas = null;      //服务器保存的剧情播放记录
    public static bool stopUpdate = false;      //等待对白点击时暂停
    /// <summary>
    /// Holds the last instance to run Awake; stopMovie acts on it.
    /// </summary>
    static K17Movie gMovie = null;

    Vector3 mStartPos;
    Quaternion mStartRot;

    void Awake()
    {
        gMovie = this;
        mStartPos = transform.localPosition;
        mStartRot = transform.localRotation;
    }

    void OnDestroy()
    {
        // Cleared only if it still refers to this instance, so destroying an older camera does not
        // drop a newer camera's registration.
        if (gMovie == this)
        {
            gMovie = null;
        }
    }

    //清除播放留下的效果，镜头回到开始位置
    public void Reset()
    {
        if (animation != null)
        {
            animation.Stop();
        }
        transform.localPosition = mStartPos;
        transform.localRotation = mStartRot;
        stopUpdate = false;
        ClearUI();
    }

    public static void stopMovie()
    {
        if (gMovie != null && gMovie.animation != null)
        {
            gMovie.animation.Stop();
        }
        stopUpdate = false;
        ClearUI();
    }

    static void ClearUI()
    {
        if (moveUI != null)
        {
            Destroy(moveUI);
            moveUI = null;
        }
    }
}
