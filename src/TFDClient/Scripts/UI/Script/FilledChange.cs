/*
 * After an initial delay, raises a UISprite's fillAmount toward 1 at 1/continueTime per second;
 * for example, continueTime 2 gives 0.5 per second. Type_Once holds at 1 by setting dir to 0,
 * which zeroes every later step. Type_Loop resets the fill to 0 and waits through the delay again.
 */
using UnityEngine; 

public class FilledChange : MonoBehaviour
{
	public enum EPlayType
	{
		Type_Once = 1,
		Type_Loop,
		Type_Pingpong
	}
	public FilledChange.EPlayType playType = FilledChange.EPlayType.Type_Loop;
	public float delay;
	public float continueTime;
	private float speed;
	private UISprite changedSprite;
	private byte dir;
	private float accountDelay;
	
	private void Start()
	{
		speed = 1f / continueTime;
		accountDelay = delay;
		changedSprite = base.transform.GetComponent<UISprite>();
		dir = 1;
	}

	private void Update()
	{
		ChangeFillAmount();
	}

	private void ChangeFillAmount()
	{
		if (null == changedSprite)
		{
			return;
		}
		if (accountDelay > 0f)
		{
			accountDelay -= Time.deltaTime;
			return;
		}
		float curF = changedSprite.fillAmount + speed * Time.deltaTime * (float)dir;
		if (playType == FilledChange.EPlayType.Type_Once)
		{
			if (curF >= 1f)
			{
				dir = 0;
				changedSprite.fillAmount = 1f;
			}
			else
			{
				changedSprite.fillAmount = curF;
			}
		}
		else if (playType == FilledChange.EPlayType.Type_Loop)
		{
			if (curF >= 1f)
			{
				changedSprite.fillAmount = 0f;
				accountDelay = delay;
			}
			else
			{
				changedSprite.fillAmount = curF;
			}
		}
	}
	
}
