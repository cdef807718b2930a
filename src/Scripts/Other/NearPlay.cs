/*
 * Plays the sound clip once when Message.Client.s_self comes within dis of this object on the X-Z
 * plane, ignoring height, and rearms only after it moves beyond dis plus 5; with dis 10 it plays
 * inside 10 units and rearms beyond 15.
 */
using UnityEngine;

public class NearPlay : MonoBehaviour 
{
	public AudioClip sound;
	bool played=false;
	public float dis = 10;
	
	
	void Update () 
	{
		if(Message.Client.s_self != null)
		{			
			Vector3 dir = transform.position - Message.Client.s_self.transform.position;
			float sqr = dir.x * dir.x + dir.z * dir.z;
			
			if(played)
			{
				if(sqr > (dis+5)*(dis+5))
					played = false;
			}
			else
			{
				if(sqr < dis * dis)
				{
					AudioManager.PlayEffectClip(sound,1,1);
					played = true;
				}
			}
			
		}
	}
}
