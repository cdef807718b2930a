/*
 * Plays a feed or level-up clip once, then switches back to the idle clip after that clip's
 * length; enabling the object starts idle.
 */
using UnityEngine;

//宠物模型的动作控制
public class PetAnimMgr : MonoBehaviour
{
	public AnimationClip Anim_Idel;
	public AnimationClip Anim_Feed;
	public AnimationClip Anim_LvlUp;

	void OnEnable()
	{
		PlayIdel();
	}

	public void PlayPetFeed()
	{
		PlayOnce(Anim_Feed);
	}

	public void PlayPetLvlUp()
	{
		PlayOnce(Anim_LvlUp);
	}

	void PlayOnce(AnimationClip clip)
	{
		if (!enabled || animation == null || clip == null)
		{
			return;
		}
		// Dropping the pending idle call stops an earlier clip's timer from cutting this clip
		// short.
		CancelInvoke("PlayIdel");
		animation.Play(clip.name);
		Invoke("PlayIdel", clip.length);
	}

	void PlayIdel()
	{
		if (animation != null && Anim_Idel != null)
		{
			animation.Play(Anim_Idel.name);
		}
	}
}
