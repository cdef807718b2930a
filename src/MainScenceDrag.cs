/*
 * Moves its object along a NavMesh path by hand in each physics step. SetDestination computes a
 * path into a shared static NavMeshPath and SetPath keeps its corners; in loaded level 1,
 * HightPath may insert one extra corner where a segment with a height change crosses x = cPosX.
 * FixedUpdate advances speed × fixedDeltaTime along the corners, plus a temporary change set by
 * setFlastTimeByDis or setSlowTimeByDis, and turns the object toward its horizontal direction of
 * travel. Stop and ResetPath drop the path.
 */
using UnityEngine;

public class MyNavMeshAgent : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances; cleared and refilled on each SetDestination.
    /// </summary>
    static NavMeshPath path = new NavMeshPath();

    public float speed = 5f;

    [HideInInspector]
    public int pathIndex = 0;

    const float minDis = 0.1f;
    const float minHight = 0.01f;

    /// <summary>
    /// Compared with squared height differences, so 0.01 means a change of more than 0.1 units.
    /// </summary>
    const float checkHight = 0.01f;
    /// <summary>
    /// X coordinate at which HightPath splits a segment that climbs or falls.
    /// </summary>
    const float cPosX = 4.5f;

    private Vector3[] pathCorners;

    public float flastTime = 0f;
    public float addSpeed = 0f;
    void Awake()
    {
    }

    /// <summary>
    /// Adds speed / 3 for long enough to cover dis extra units: speed 6 and dis 4 give addSpeed 2
    /// for 2 s. With speed zero or below, addSpeed is still set but flastTime is left unchanged.
    /// </summary>
    public void setFlastTimeByDis(float dis)
    {
        addSpeed = speed / 3;
        if (speed <= 0)
        {
            return;
        }
        flastTime = dis / addSpeed;
    }

    /// <summary>
    /// Same timing as setFlastTimeByDis with the sign flipped, so that distance is taken off over
    /// the same time.
    /// </summary>
    public void setSlowTimeByDis(float dis)
    {
        addSpeed = speed / 3;
        if (speed <= 0)
        {
            return;
        }
        flastTime = dis / addSpeed;
        addSpeed = -addSpeed;
    }
    public void SetDestination(Vector3 pos)
    {
        path.ClearCorners();
        NavMesh.CalculatePath(this.transform.position, pos, 16777215, path);
        SetPath(path);
    }

    public void Stop()
    {
        ResetPath();
    }

    public void ResetPath()
    {
        pathCorners = null;
    }

    /// <summary>
    /// Null or incomplete paths are ignored and the current path is kept.
    /// </summary>
    public void SetPath(NavMeshPath value)
    {
        if (value == null)
        {
            return;
        }
        if (value.status != NavMeshPathStatus.PathComplete)
        {
            return;
        }
        pathIndex = 1;
        pathCorners = value.corners;
        // Only in loaded level 1 do the corners get the height adjustment.
        if (PlatformAPI.loadedLevel == 1)
            HightPath();
    }

    /// <summary>
    /// Finds the first segment whose height changes by more than 0.1 and whose ends lie on opposite
    /// sides of x = cPosX, and inserts the crossing point raised to the higher end's y; at most one
    /// corner is added per call.
    /// </summary>
    void HightPath()
    {
        if (pathCorners == null)
            return;
        if (pathCorners.Length < 2)
            return;
        for (int i = 1; i < pathCorners.Length; i++)
        {
            float dy = pathCorners[i].y - pathCorners[i - 1].y;
            if (dy * dy > checkHight)
            {
                // Both ends on the same side, or on the line, means no crossing.
                if (pathCorners[i].x >= cPosX && pathCorners[i - 1].x >= cPosX)
                    continue;
                if (pathCorners[i].x <= cPosX && pathCorners[i - 1].x <= cPosX)
                    continue;
                float A = cPosX - pathCorners[i - 1].x;
                float B = pathCorners[i].x - cPosX;
                // A and B are the x distances of the two ends from cPosX, so weighting each end by
                // the other's distance gives the crossing: ends at x 3.5 and 6.5 give A = 1, B = 2
                // and p.x = (3.5·2 + 6.5·1) / 3 = 4.5.
                Vector3 p = (pathCorners[i - 1] * B + pathCorners[i] * A) / (A + B);
                p = new Vector3(p.x, Mathf.Max(pathCorners[i - 1].y, pathCorners[i].y), p.z);
                if (p != Vector3.zero)
                {
                    // The new corner goes at index i, between the segment's ends, and later
                    // corners shift up one place.
                    Vector3[] newCorners = new Vector3[pathCorners.Length + 1];
                    newCorners[i] = p;
                    for (int j = 0; j < i; j++)
                    {
                        newCorners[j] = pathCorners[j];
                    }
                    for (int j = i; j < pathCorners.Length; j++)
                    {
                        newCorners[j + 1] = pathCorners[j];
                    }
                    pathCorners = newCorners;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Starts at the end whose nearest NavMesh edge is higher and steps toward the other end in
    /// minDis steps while that height stays level, returning the stopping point with the starting
    /// end's y; returns zero when the ends are closer than minDis or the first step already changes
    /// height.
    /// </summary>
    Vector3 getNearCenterYPos(Vector3 v1, Vector3 v2)
    {
        Vector3 dx = v2 - v1;
        float l = dx.magnitude;
        if (l < minDis)
        {
            return Vector3.zero;
        }
        dx = dx.normalized;
        NavMeshHit minData;
        float nearY1 = v1.y;
        if (NavMesh.FindClosestEdge(v1, out minData, 65535))
        {
            nearY1 = minData.position.y;
        }
        float nearY2 = v2.y;
        if (NavMesh.FindClosestEdge(v2, out minData, 65535))
        {
            nearY2 = minData.position.y;
        }
        Vector3 firP;
        float nearY;
        // When starting from v2, dx is reversed so it still points toward the other end.
        if (nearY1 > nearY2)
        {
            firP = v1;
            nearY = nearY1;
        }
        else
        {
            firP = v2;
            dx = -dx;
            nearY = nearY2;
        }
        Vector3 p = firP + dx * minDis;
        float newnearY = firP.y;
        if (NavMesh.FindClosestEdge(p, out minData, 65535))
        {
            newnearY = minData.position.y;
        }
        float ndy = newnearY - nearY;
        if (ndy * ndy <= checkHight)
        {
            Vector3 r = getNearCenterYPos(p, dx, l - minDis, nearY);
            return new Vector3(r.x, firP.y, r.z);
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Recursive walk: moves minDis at a time while the nearest edge height stays within 0.1 of
    /// orgY, returning the first point where it does not, or the current point once less than
    /// minDis remains; a 1 unit run takes about 10 calls.
    /// </summary>
    Vector3 getNearCenterYPos(Vector3 org, Vector3 dx, float dis, float orgY)
    {
        if (dis < minDis)
        {
            return org;
        }
        Vector3 p = org + dx * minDis;
        float newnearY = p.y;
        NavMeshHit minData;
        if (NavMesh.FindClosestEdge(p, out minData, 65535))
        {
            newnearY = minData.position.y;
        }
        float ndy = newnearY - orgY;
        if (ndy * ndy <= checkHight)
        {
            return getNearCenterYPos(p, dx, dis - minDis, orgY);
        }
        return p;
    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        float deltaTime = Time.fixedDeltaTime;
        // Nothing moves without a path, and a path of a single corner is kept but never advanced.
        if (pathCorners == null)
        {
            return;
        }
        if (pathCorners.Length > 1)
        {
            Vector3 position = this.transform.position;
            Vector3 newForward = this.transform.forward;
            // Distance budget for this step: speed 5 and a 0.02 s step give 0.1 units.
            float d = speed * deltaTime;
            if (flastTime > 0f)
            {
                // When less than one step of the change remains, only that part is added and the
                // change ends.
                if (flastTime < deltaTime)
                {
                    d += addSpeed * flastTime;
                    flastTime = 0f;
                }
                else
                {
                    d += addSpeed * deltaTime;
                    flastTime -= deltaTime;
                }
            }
            // Spends the budget across as many corners as it reaches, so arriving at a short
            // segment does not waste the rest of the step.
            while (d > 0.00001f)
            {                
                Vector3 curPosition = this.transform.position;
                Vector3 nextPosition = pathCorners[pathIndex];
                Vector3 v = (nextPosition - curPosition);
                Vector3 v2 = new Vector3(v.x, 0, v.z);
                newForward = v2.normalized;
                float d2;
                // In level 1 the distance includes height; elsewhere only the horizontal distance
                // counts, while the move below still follows the full vector including y.
                if (PlatformAPI.loadedLevel == 1)
                {
                    d2 = UnityEngine.Vector3.Magnitude(v);
                }
                else
                {
                    d2 = UnityEngine.Vector3.Magnitude(v2);                
                }
                // Moves part way by the ratio d / d2: 0.1 left on a 0.4 segment covers a quarter
                // of it.
                if (d2 > d)
                {
                    float x = curPosition.x + v.x * d / d2;
                    float y = curPosition.y + v.y * d / d2;
                    float z = curPosition.z + v.z * d / d2;
                    this.transform.position = new Vector3(x, y, z);
                    break;
                }
                else
                {
                    this.transform.position = nextPosition;
                    d -= d2;
                    pathIndex++;

                    // Past the last corner the path is dropped, which ends movement.
                    if (pathIndex >= pathCorners.Length)
                    {
                        pathCorners = null;
                        break;
                    }
                }
            }
            // Slerp with minDis (0.1) as the factor turns a tenth of the way to the new heading
            // each step.
            this.transform.forward = Vector3.Slerp(this.transform.forward, newForward, minDis);
        }
    }
}
