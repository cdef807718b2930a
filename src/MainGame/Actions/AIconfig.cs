/*
 * Forwards AI commands to this object's components: moves go to ObjectMove's network move,
 * position sets write the transform directly, and skill use plays the named attack animation once
 * before returning to idle.
 */
using UnityEngine;

public class AIconfig : MonoBehaviour
{
	Vector3 m_movePos;
	ObjectMove m_moveCom;
	SkillManager m_SkillManager;
	ObjectMove m_netMove;
	anim m_anim;
	Color fromColor;
	AnimationClip m_AIWenTimeAnim;
    void Awake()
    {
        m_moveCom = gameObject.GetComponent<ObjectMove>();
        m_SkillManager = gameObject.GetComponent<SkillManager>();
        m_netMove = gameObject.GetComponent<ObjectMove>();
        m_anim = gameObject.GetComponent<anim>();
    }
    public void OnAImove(Vector3 startPos, Vector3 movePos)
	{
		
		// ObjectMove is fetched again on every call, so one added after Awake is still found.
		m_netMove = gameObject.GetComponent<ObjectMove>();
		if(m_netMove)
		{
            m_netMove.NetObjectMoveTo(startPos, movePos);
		}
	}
	public void OnAIPosSet(Vector3 Pos) 
	{
		gameObject.transform.position = Pos;
		
				
	}
	public void OnAIuseSkill(string SkillName,int Index,bool WithWpEffect)
	{

        if (m_anim)
        {
            m_anim.PlayAttackAnimeByTypeOnceToIdel(SkillName, Index);
        }
		

	}
	void OnAIDath()
	{
		
	
	}
}
