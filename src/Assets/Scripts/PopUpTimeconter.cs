/*
 * Destroys its GameObject once more than AliveTime seconds of Time.time have passed since init; it
 * never expires before init, and DisSelf destroys it immediately.
 */
using UnityEngine;

public class PopUpTimeconter : MonoBehaviour
{
    private float m_AliveTime;
    private bool m_start;
    private float m_StartTime;

    public void init(float AliveTime)
    {
        this.m_AliveTime = AliveTime;
        this.m_StartTime = Time.time;
        this.m_start = true;
    }

    private void OnDelete()
    {
        Destroy(base.gameObject);
    }

    private void Update()
    {
        if (this.m_start)
        {
            float f = Time.time - this.m_StartTime;
            if (f > this.m_AliveTime)
            {
                this.DisSelf();
            }
        }
    }

    public void DisSelf()
    {
        Destroy(base.gameObject);
    }
}
