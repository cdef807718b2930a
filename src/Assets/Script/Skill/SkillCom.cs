/*
 * Moves a skill effect along a flat line at a fixed speed until it has covered a set distance.
 * Both init overloads pass to Launch, which drops the height of the direction, turns it by the
 * given angle about the vertical axis, puts the object at the start and arms Update. needlookAT
 * works before or during the flight: either way the object ends up facing the flight direction.
 */
using UnityEngine;

//技能飞行特效：从起点沿方向飞行一段距离
public class SkillCom : MonoBehaviour
{
    float mSpeed;
    Vector3 mDir;
    float mDistance;
    float mMoved = 0;
    bool mLookAt = false;
    bool mInit = false;

    //沿施法者朝向偏转angle度，飞行Range距离
    public void init(float Speed, GameObject User, Vector3 StartPos, float angle, float Range)
    {
        Vector3 forward = (User != null) ? User.transform.forward : transform.forward;
        Launch(Speed, StartPos, new Vector3(forward.x, 0, forward.z), angle, Range);
    }

    //朝目标点偏转angle度，飞到目标点的距离(没有距离时用Range)
    public void init(float Speed, Vector3 TagPos, Vector3 StartPos, float angle, float Range)
    {
        Vector3 dir = TagPos - StartPos;
        dir.y = 0;
        float dis = dir.magnitude;
        Launch(Speed, StartPos, dir, angle, dis > 0.01f ? dis : Range);
    }

    void Launch(float Speed, Vector3 StartPos, Vector3 dir, float angle, float Distance)
    {
        if (dir.sqrMagnitude < 0.0001f)
        {
            dir = Vector3.forward;
        }
        dir = dir.normalized;
        float a = angle * Mathf.PI / 180f;
        // Rotation about y: with dir (0,0,1) and angle 90, cos is 0 and sin is 1, so mDir becomes
        // (1,0,0).
        mDir = new Vector3(dir.x * Mathf.Cos(a) + dir.z * Mathf.Sin(a), 0, dir.z * Mathf.Cos(a) - dir.x * Mathf.Sin(a));
        mSpeed = Speed;
        mDistance = Distance;
        mMoved = 0;
        transform.position = StartPos;
        mInit = true;
        if (mLookAt)
        {
            transform.forward = mDir;
        }
    }

    public void needlookAT()
    {
        mLookAt = true;
        if (mInit)
        {
            transform.forward = mDir;
        }
    }

    void Update()
    {
        if (!mInit)
        {
            return;
        }
        float step = mSpeed * Time.deltaTime;
        // The last step is cut so the total moved equals mDistance exactly, and then movement
        // stops for good.
        if (mMoved + step >= mDistance)
        {
            step = mDistance - mMoved;
            mInit = false;
        }
        mMoved += step;
        transform.position += mDir * step;
    }
}
