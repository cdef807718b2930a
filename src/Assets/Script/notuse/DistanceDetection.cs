/*
 * Picks an attack target for the actor it is attached to. Start caches PlayerDB, ActionMaker and
 * inputAnswer and reads the attack angle and range from PlayerDB. The shorter OnChooseMonster
 * overloads default needCheckBox and checkNear to true and collect Monster-tagged objects, plus
 * Player-tagged ones in PvP. The array overload drops friendly, same-side, dead and sheltered
 * actors and returns the nearest remaining one within reach and inside an angle around the
 * direction to a check point. OnChooseMonsterEx is a separate Monster-only search ranked by angle,
 * and OnClicCheck derives the check point from a navigation path.
 */
using UnityEngine;

//================================================================================
/// <summary>
/// 距离探测器
/// </summary>
public class DistanceDetection : MonoBehaviour
{
    public float m_attackAngle = 90;
    public float m_attackRange = 3;
    GameObject TarGetObj;

    const float FixedRange = 1;
    public float chatTime = 0.4f;
    const float serchTime = 1;
    const float chatTime_Const = 0.4f;
    const float NearDir = 1;
    const float defaultBoxDis = 0.25f;
    const float AttackDx = 0.1f;
    const float checkAddDis = 2.0f;
    const float dushu2 = 20.0f;

    private PlayerDB playerInfo;
    private ActionMaker m_maker;
    private inputAnswer m_Answer;

    /// <summary>
    /// playerInfo must be present: it is read here, and its PVP flag is compared against each
    /// ActorDB candidate in OnChooseMonster.
    /// </summary>
    void Start()
    {
        m_maker = GetComponent<ActionMaker>();
        playerInfo = GetComponent<PlayerDB>();
        m_Answer = GetComponent<inputAnswer>();
        m_attackAngle = playerInfo.MaxAttackAnlge();
        m_attackRange = playerInfo.MaxAttackDistance();
    }

    /// <summary>
    /// Hit test in the x/y plane, while the target searches use x/z. It returns true when
    /// CheckPoint lies strictly within half the BoxCollider width, scaled by localScale.x, of obj's
    /// position, or within 0.25 without a BoxCollider. Example: size.x 2 and scale 1.5 give a
    /// radius of 1.5.
    /// </summary>
    public bool InPostion(Vector3 CheckPoint , GameObject obj){
        float czDis = defaultBoxDis;
        BoxCollider bCollide = obj.GetComponent<BoxCollider>();
        if (bCollide)
        {
            czDis = bCollide.size.x * obj.transform.localScale.x / 2;
        }

        float s_x = CheckPoint.x - obj.transform.position.x;
        float s_y = CheckPoint.y - obj.transform.position.y;
        if ( (s_x * s_x +s_y*s_y) < czDis * czDis) {
            return true;
        }
        return false;
    }

    public GameObject OnChooseMonster(Vector3 CheckPoint, float Range){
        return OnChooseMonster(CheckPoint, Range, true);
    }

    //选择目标
    public GameObject OnChooseMonster(Vector3 CheckPoint , float Range , bool needCheckBox){
        return OnChooseMonster(CheckPoint, Range, needCheckBox, true);
    }

    //选择目标
    public GameObject OnChooseMonster(Vector3 CheckPoint , float Range , bool needCheckBox , bool checkNear )
    {
        // Player-tagged objects are candidates only while Message.Client.PVPflag is above zero;
        // otherwise Monsters stays null and only the Monster list is searched.
        GameObject[] WolfGroup = GameObject.FindGameObjectsWithTag("Monster");
        GameObject[] Monsters = null;
        if (Message.Client.PVPflag > 0)
        {
            Monsters = GameObject.FindGameObjectsWithTag("Player");
        }

        if (WolfGroup == null && Monsters == null)
            return null;

        GameObject[] AllList;
        if (WolfGroup == null)
        {
            AllList = Monsters;
        }
        else if (Monsters == null)
        {
            AllList = WolfGroup;
        }
        else
        {
            // With both lists present they are joined monsters first, which matters because a
            // later candidate wins a distance tie.
            AllList = new GameObject[WolfGroup.Length + Monsters.Length];
            WolfGroup.CopyTo(AllList, 0);
            Monsters.CopyTo(AllList, WolfGroup.Length);
        }

        return OnChooseMonster(AllList, CheckPoint, Range, needCheckBox, checkNear);
    }

    public GameObject OnChooseMonster(GameObject[] AllList, Vector3 CheckPoint, float Range, bool needCheckBox, bool checkNear)
    {
        // Half-width of the accepted angle around the aim direction: 45 degrees, narrowed to
        // dushu2 (20) when Range exceeds 4.
        float MAX_CHECK_ANGLE = 45;
        if (Range > 4) {
            MAX_CHECK_ANGLE = dushu2;
        }

        Vector3 pos = transform.position;
        Vector3 dir3 = CheckPoint - pos;
        Vector2 dir2 = new Vector2(dir3.x, dir3.z);
        float magnitude = dir2.magnitude;
        GameObject CheckTar = null;
        // Squared distance of the best pick so far; it starts high so the first accepted candidate
        // sets it.
        float maxSqrDis = 10000.0f;
        // dir2 and magnitude are the x/z aim direction and its length, used for projection and
        // angle; m_magnitude is the full 3D distance to CheckPoint and bounds how far along that
        // direction a target may lie.
        float m_magnitude = dir3.magnitude;
        for (int i = 0; i < AllList.Length; i++)
        {
            ActorDB actor = AllList[i].GetComponent<ActorDB>();
            float CheckAngle = MAX_CHECK_ANGLE;
            // Objects without ActorDB are skipped when needCheckBox is false; otherwise they stay
            // in with the narrower 20-degree angle.
            if (actor == null)
            {
                if (!needCheckBox)
                    continue; // 该目标为空时，会穿墙攻击，所以为了安全，要做判定
                else
                    CheckAngle = dushu2;
            }
            else
            {
                if (actor.IsFriendly)
                    continue;

                // The actor's PVPTeamFlag, and for players also their PlayerDB flag, are each
                // compared with this player's flag; a match means the same side and the candidate
                // is skipped.
                if (actor.PVPTeamFlag == playerInfo.GetPlayerPVPFlag())
                    continue;

                if (!actor.IsAlive)
                    continue;

                if ((actor.m_flag & (int)ActorDB.AIFlag.Shelter) != 0)
                    continue;

                PlayerDB playerInfo2 = AllList[i].GetComponent<PlayerDB>();
                if (playerInfo2 != null)
                {
                    if (playerInfo.GetPlayerPVPFlag() == playerInfo2.GetPlayerPVPFlag())
                        continue;
                }
            }

            float czDis = defaultBoxDis;
            BoxCollider bCollide = AllList[i].GetComponent<BoxCollider>();
            if (bCollide)
            {
                czDis = bCollide.size.x * AllList[i].transform.localScale.x / 2;
            }

            // Reach grows by the target's half box width minus AttackDx. Example: Range 3, size.x
            // 1, scale 1 gives czDis 0.5 - 0.1 = 0.4, reach 3.4, squared 11.56, so a target at x/z
            // distance 3.5 (12.25) is skipped.
            czDis -= AttackDx;

            float RangeChangdu = Range + czDis;
            float sqrRange = RangeChangdu * RangeChangdu;
            Vector3 curObjPos = AllList[i].transform.position - pos;
            Vector2 curObjPos2 = new Vector2(curObjPos.x, curObjPos.z);
            float curSqrLen = curObjPos2.sqrMagnitude;
            if (curSqrLen > sqrRange)
                continue;

            // Rejects only candidates farther than the current best, so an equal or nearer later
            // one replaces it and the result is the nearest accepted candidate.
            if (curSqrLen > maxSqrDis)
                continue;

            // A squared length below 1 means distance under 1; with checkNear set such a target is
            // taken regardless of angle.
            if (checkNear && curSqrLen < FixedRange)
            {
                CheckTar = AllList[i];
                maxSqrDis = curSqrLen;
            }
            else
            {
                // dx2 is the candidate's distance along the aim direction; candidates more than 2
                // units plus half box width past the check point are dropped.
                float dx2 = Vector2.Dot(curObjPos2, dir2) / magnitude;
                if (dx2 > (m_magnitude + czDis + checkAddDis))
                    continue;

                // A projection under 1 plus half box width resets the angle to 45 degrees, even
                // when it had been narrowed to 20.
                if (dx2 < FixedRange + czDis)
                {
                    CheckAngle = 45; // 检测是否是正后方
                }

                // Accepted when the angle between the candidate's x/z offset and the aim direction
                // is below CheckAngle.
                float angle = Vector2.Angle(curObjPos2, dir2);
                if (-CheckAngle < angle && angle < CheckAngle)
                {	// 检测是否是正后方
                    CheckTar = AllList[i];
                    maxSqrDis = curSqrLen;
                }
            }
        }

        return CheckTar;
    }

    /// <summary>
    /// Monster-only search with no friendly or PvP filtering. Any live monster within distance 1 is
    /// returned at once. Otherwise the first in-reach hit stores Range in miniSqrRange. After that,
    /// out-of-reach candidates are skipped, and in-reach ones replace the pick only with a smaller
    /// angle.
    /// </summary>
    public GameObject OnChooseMonsterEx(Vector3 CheckPoint, float Range)
    {
        Vector3 pos = transform.position;
        Vector3 dir3 = CheckPoint - pos;
        Vector2 dir2 = new Vector2(dir3.x, dir3.z);
        GameObject[] AllList = GameObject.FindGameObjectsWithTag("Monster");
        GameObject CheckTar = null;
        float miniSqrRange = 1000.0f;
        float angle = 0;
        float dx2 = 1000.0f;
        for (int i = 0; i < AllList.Length; i++)
        {
            ActorDB obj = AllList[i].GetComponent<ActorDB>();
            if (obj == null)
                continue;

            if (!obj.IsAlive)
                continue;

            float czDis = defaultBoxDis;
            BoxCollider bCollide = AllList[i].GetComponent<BoxCollider>();
            if (bCollide)
            {
                czDis = bCollide.size.x * AllList[i].transform.localScale.x / 2;
            }

            czDis -= AttackDx;

            float RangeChangdu = Range + czDis;
            float sqrRange2 = RangeChangdu * RangeChangdu;
            Vector3 curObjPos = AllList[i].transform.position - pos;
            Vector2 curObjPos2 = new Vector2(curObjPos.x, curObjPos.z);
            float curSqrLen = curObjPos2.sqrMagnitude;

            // 距离小于1时，此时无论如何都攻击
            if (curSqrLen < FixedRange)
            {
                CheckTar = AllList[i];
                break;
            }

            angle = Vector2.Angle(curObjPos2, dir2);
            angle = Mathf.Abs(angle);

            if (curSqrLen > sqrRange2) // 超出该目标小盒子
            {
                if (miniSqrRange <= Range)
                    continue;

                // Out-of-reach candidates are scored by angle plus twice (squared distance minus
                // Range), and the lower score wins. Example with Range 3: angle 10 and squared
                // distance 16 score 10 + 26 = 36, beating the starting 1000 + 1994.
                if (angle + (curSqrLen - Range) * 2 < dx2 + (miniSqrRange - Range) * 2)
                {
                    miniSqrRange = curSqrLen;
                    dx2 = angle;
                    CheckTar = AllList[i];
                }
            }
            else
            {
                // An in-reach target replaces an out-of-reach pick outright and stores Range as
                // its distance value.
                if (miniSqrRange > Range)
                {
                    miniSqrRange = Range;
                    dx2 = angle;
                    CheckTar = AllList[i];
                }
                else
                {
                    if (angle < dx2)
                    {
                        dx2 = angle;
                        CheckTar = AllList[i];
                    }
                }
            }
        }
        return CheckTar;
    }

    /// ***************************************************************************************
    /// 方法名： OnClicCheck
    /// 描  述：判断点击目标是否正在攻击。
    /// 输入参数：UnityEngine.NavMeshPath  path
    /// 返回值： Boolean
    /// ***************************************************************************************
    public GameObject OnClicCheck(UnityEngine.NavMeshPath path, float dis)
    {
        // With fewer than two corners the aim point is one unit straight ahead, and the overload
        // with needCheckBox and checkNear both true is used.
        if (path.corners.Length < 2)
        {
            Vector3 tarPos = transform.position + transform.forward;
            return OnChooseMonster(tarPos, dis);
        }

        // corners[1] is the first point after the path start; the aim point lies toward it at a
        // distance clamped between AttackDx and dis. Example: a corner 5 units away with dis 3
        // gives a point 3 units toward it; checkNear is false here, so close targets must also
        // pass the angle test.
        Vector3 sliderDir = path.corners[1] - transform.position;
        float navDis = sliderDir.magnitude;
        if (navDis <= AttackDx)
        {
            navDis = AttackDx;
        }
        else if (navDis > dis)
        {
            navDis = dis;
        }

        Vector3 tarPos2 = transform.position + sliderDir.normalized * navDis;

        return OnChooseMonster(tarPos2, dis, true, false);
    }
}
