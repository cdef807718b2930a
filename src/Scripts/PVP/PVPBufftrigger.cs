/*
 * Drives a PVP buff pickup point. RefarshBuff shows the named buff's model here, Occupying and
 * OccupyedBuff play the capture effects, and BreakOccpy clears those effects. While a buff model
 * is shown, Update checks each frame whether the local player from Message.Client.GeSelf stands
 * inside this object's collider bounds, and if so asks the server to occupy it through
 * Message.Server.pvpoccupyBuff. NextTime throttles those requests, and the external calls reset it
 * to 0 so that a new request can go out at once.
 */
using UnityEngine;

public class PVPBufftrigger : MonoBehaviour {
	
	private const float SendTime = 10;
	public float DelayTime;	
	
	public GameObject[] Buffappearance;
	public string[] BuffName;
	// 出现概率

	public float[] PerToShow;
	
	public float ReflashTime = 0;
	
	//占领时间
	public float GetTime = 0.0f;
	public GameObject m_RefashEffect;
	public GameObject m_OccupyEffect;
	public GameObject m_OccupyerEffect;
	public GameObject m_OccupyedEffect;
		
	GameObject m_Player;
	AnimStatePoser m_animeCom;
	Collider m_Collider;
	
	GameObject m_WhenTimeBuff = null;
	private int getPath(string BuffName_)
	{	
		for(int i = 0; i < BuffName.Length; i++)
		{
			if(BuffName_ == BuffName[i])
			{
				return i;
			}
		}
		// 999 marks a name that is not in BuffName; RefarshBuff then shows no model.
		return 999;	
	}
	
	//刷新时间
	float NextTime = 0;
	public void BreakOccpy(int buffID,int PlayerID)
	{
		NextTime = 0;
		if(occupyIngEffect_Self != null)
		{
			Destroy(occupyIngEffect_Self);	
		}
		if(occupyIngEffect_Player != null)
		{
			Destroy(occupyIngEffect_Player);	
		}
	}
	GameObject occupyIngEffect_Self;
	GameObject occupyIngEffect_Player;
	public void Occupying(int buffID, int PlayerID)
	{
		if(GetTime > 0)
		{
			if(m_OccupyEffect != null)
			{
				occupyIngEffect_Self =  (GameObject)Instantiate(m_OccupyEffect);
				// The capture effects are spawned one unit above this object.
				occupyIngEffect_Self.transform.position = new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y + 1 ,this.gameObject.transform.position.z);
			}
			
			if(m_OccupyerEffect != null)			
			{
				GameObject target = Message.Client.FindObj(PlayerID);
				if(target != null)
				{
					occupyIngEffect_Player = (GameObject)Instantiate(m_OccupyerEffect);
					occupyIngEffect_Player.transform.position = Vector3.zero;
					// The occupier effect follows the player because it is parented to the player
					// at the player's origin.
					occupyIngEffect_Player.transform.parent = target.transform;
					occupyIngEffect_Player.transform.localPosition = Vector3.zero;
				}
			}
		}
	}
	
	public void OccupyedBuff(int buffID,int PlayerID)
	{
		if(occupyIngEffect_Player != null)
		{
			Destroy(occupyIngEffect_Player);	
		}
		// The buff model is removed once the point is occupied, and this also stops Update from
		// sending requests.
		Destroy(m_WhenTimeBuff);
		if(m_OccupyedEffect != null)
		{
			GameObject occupyedEffect = (GameObject)Instantiate(m_OccupyedEffect);
			occupyedEffect.transform.position = new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y + 1 ,this.gameObject.transform.position.z);
		}
	}
	
	public void RefarshBuff(string BuffName)
	{
		NextTime = 0;
		int id = getPath(BuffName);
	
		if(m_RefashEffect != null)
		{
			GameObject instanceEffect = (GameObject)Instantiate(m_RefashEffect);
			instanceEffect.transform.position = new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y + 1 ,this.gameObject.transform.position.z);
		}
		
		if(m_WhenTimeBuff != null)
		{
			Destroy(m_WhenTimeBuff);
		}
		
		if(id != 999)
		{
			m_WhenTimeBuff = (GameObject)Instantiate(Buffappearance[id]);
			m_WhenTimeBuff.transform.position = this.gameObject.transform.position;
		}
	}
	
	void Update()
	{
		// With no buff model shown there is nothing to occupy, so none of the checks below run.
		if(m_WhenTimeBuff == null)
			return;
			
		if(m_Player == null)
		{
			m_Player = Message.Client.GeSelf();	
		}

		if(m_Player == null)
			return;
		
		if(m_Collider == null)
		{
			m_Collider = this.GetComponent<Collider>();
		}
		if(m_Collider == null)
			return;
		if(m_animeCom == null)
		{
			m_animeCom = m_Player.GetComponent<AnimStatePoser>();
		}
		if(m_animeCom == null)
			return;
		if(K17Tools.IsColl(m_Player.transform.position,m_Collider.bounds))
		{
			if(GetTime > 0)
			{
				// With a nonzero capture time, a request is sent only while the player's animation
				// state is SKILL.
				if(m_animeCom.m_WhenTimeState == StateType.SKILL && NextTime < Time.time)
				{
					int id = Message.Client.GetID(gameObject);
					if(id != 0)
					{
						Message.Server.pvpoccupyBuff(id);
					}
					// For example, with SendTime 10 and GetTime 3 at time 50, no new request goes
					// out until after 63.
					NextTime = Time.time + SendTime + GetTime;
				}
			}
			else
			if(NextTime < Time.time)
			{
				int id = Message.Client.GetID(gameObject);
				if(id != 0)
				{
					Message.Server.pvpoccupyBuff(id);
				}
				NextTime = Time.time + SendTime + GetTime;
			}
		}
	}
}
