/*
 * Removes a box when it dies, after an optional delay, spawning an effect and playing a death clip
 * first. A box whose first trigger code starts with "usedSkill" stays in the scene with the
 * BangBox tag. Such a box is removed only through OnBang.
 */
using UnityEngine;

public class Box : MonoBehaviour {
	public int ActivedRange=25;
	public float dathDelayTime;

	public bool IsAlive=true;
	public GameObject deathEffect;
	public AnimationClip deathAnim;

	private GameObject EffectUnit;


    // Use this for initialization
    void Start () {
	
	}
	/// <summary>
	/// IsAlive is cleared first, so a second call during the delay or the animation is ignored.
	/// </summary>
	private void Dath(){
        if (!IsAlive)
        {
            return;
        }

        IsAlive = false;
        if (dathDelayTime > 0)
        {
            BaseDelayRun.Create(gameObject, dathDelayTime, DealyDathAnim);
        }
        else
        {
            DathAnim();
        }
	}
	private void DealyDathAnim(){
		DathAnim ();

        
	}
	private void DathAnim(){
		
		if (deathEffect!=null) {
			EffectUnit = (GameObject)Instantiate(deathEffect);
			EffectUnit.transform.position = transform.position;
			EffectUnit.SetActive (true);
		}
		if (deathAnim) {
			animation.Play(deathAnim.name);
           TriggerSystem triSys = GetComponent<TriggerSystem>();
            if (triSys)
            {
                if (null != triSys.code && triSys.code.Length > 0)
                {
                    // Only the part before the first comma of the first code entry is checked.
                    string symbol = triSys.code[0];
                    string[] vals = symbol.Split(',');
                    if (vals[0] == "usedSkill")
                    {
                        gameObject.tag = "BangBox";
                        return;
                    }
                }
            }

			// Destruction waits for the clip's length so the animation can finish.
			BaseDelayRun.Create(gameObject,deathAnim.length,waitDath);

			
		}else{
			Destroy(gameObject);
			Destroy(this);
		}
	}
	private void OnBang(){
		Destroy(gameObject);
		Destroy(this);
	}
	private void waitDath()
    {
         Destroy(gameObject);
         Destroy(this);
       
		
    }

}
