/*
 * Plays the anim clips one after another, starting after delay[0]; each later clip starts once the
 * previous clip's length plus its own delay entry, if there is one, has passed.
 */
using UnityEngine;

public class PlayAnim : MonoBehaviour {

	public AnimationClip []anim;
	public float []delay;
	int id=0;
	
	void Start () 
	{
		if(delay == null || delay.Length == 0)
		{
			PlayNext();
		}
		else
		{
		    Invoke("PlayNext",delay[0]);
		}
	}
	
	void PlayNext()
	{
		animation.animation.Play(anim[id].name);
		id ++;
		if(id < anim.Length)
		{
			float t = anim[id-1].length;
			if(delay.Length > id)
			{
				t += delay[id];
			}
			Invoke("PlayNext",t);
		}
	}
}
