/*
 * After delayTime seconds, lowers the attached Light's intensity toward end over lastTime seconds;
 * starting at 1 with end 0.2 and lastTime 2 gives 0.4 per second.
 */
using UnityEngine; 

public class LightChange : MonoBehaviour
{
	public float lastTime = 2f;
	public float delayTime = 1f;
	public float end;
	private float speed;
	private Light L;
	
	private void Start()
	{
		L = base.transform.GetComponent<Light>();
		if (null != L)
		{
			speed = (L.intensity - end) / lastTime;
		}
	}

	private void Update()
	{
		if (delayTime > 0f)
		{
			delayTime -= Time.deltaTime;
		}
		else if (lastTime > 0f)
		{
			lastTime -= Time.deltaTime;
			float alp = L.intensity - speed * Time.deltaTime;
			// A step that would leave the range 0 to 1 is skipped, so the intensity stays
			// unchanged for that frame.
			if (alp < 0f || alp > 1f)
			{
				return;
			}
			L.intensity = alp;
		}
	}
	
}
