/// <summary>
/// Draws a range marker that spins with a punch rotation while it scales out to the range over
/// `FlashTime` seconds. It then punches for three more seconds and destroys itself.
/// `InitRangSignage` attaches the marker to the local player, and a skill range of 0 or 1 removes
/// it immediately. `TestInit` places it at a given point.
/// </summary>
public class RangSignage : UnityEngine.MonoBehaviour
{
    public float FlashTime = 30f;

    public void InitRangSignage(string SkillName)
    {
        Skill m_RangSkill = K17Tools.GetSkillComByName(SkillName);
        if (m_RangSkill.m_Range == 1 || m_RangSkill.m_Range == 0)
        {
            UnityEngine.Object.Destroy(this.gameObject);
            return;
        }
        else
        {
            UnityEngine.GameObject m_SelfGame = Message.Client.GeSelf();
            transform.position = m_SelfGame.transform.position;
            transform.parent = m_SelfGame.transform;
            StartTo(m_RangSkill.m_Range);
        }
    }

    public void TestInit(float Range, UnityEngine.Vector3 Point)
    {
        transform.position = Point;
        StartTo(Range);
    }

    public void StartTo(float Range)
    {
        iTween.PunchRotation(this.gameObject, new UnityEngine.Vector3(0, 600, 0), FlashTime);
        // A y scale of 0 flattens the marker. The `oncomplete` names chain `OnScaleOver` and then
        // `OnOver`.
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new UnityEngine.Vector3(Range, 0, Range), "time", FlashTime, "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "OnScaleOver"));
    }

    void OnScaleOver()
    {
        iTween.PunchRotation(this.gameObject, iTween.Hash("amount", new UnityEngine.Vector3(0, 600, 0), "time", 3f, "oncomplete", "OnOver"));
    }

    void OnOver()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
};
