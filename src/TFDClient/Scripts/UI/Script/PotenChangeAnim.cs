/*
 * Animates a bar's x scale and a potential-value label from start to end over animTime. Init fixes
 * the per-second rates for width and value and then sets isPlay; calls made during playback are
 * ignored. Each frame, UpdateAnim moves the bar, writes a whole-number percentage of maxW, and
 * counts the value, holding it once it passes its end.
 */
using Config; 
using UnityEngine; 

public class PotenChangeAnim : MonoBehaviour
{
	public UILabel labelPotenValue;
	public UILabel labelCurPer;
	private float maxW = 100f;
	private float endW;
	private bool isPlay;
	private float speed;
	private float animTime = 2f;
	private int endPotenValue;
	private float startPotenValue;
	private int maxExpValue;
	private float potenValueSpeed;
	private string potenWord;

	private void Start()
	{
		potenWord = Config.StringImport.GetText(3169) + ":";
	}

	private void Update()
	{
		UpdateAnim();
	}

	private void OnDestroy()
	{
		isPlay = false;
	}

	public void Init(float maxWidth, float endWidth, int startPotentialValue, int endPotentialValue, float animTimes)
	{
		if (isPlay)
		{
			return;
		}
		animTime = animTimes;
		maxW = maxWidth;
		endW = endWidth;
		startPotenValue = (float)startPotentialValue;
		endPotenValue = endPotentialValue;
		// Starting from a scale of 20 with endW 80 and animTime 2, the width changes by 30 per
		// second; values going from 100 to 400 change by 150 per second.
		speed = (endW - transform.localScale.x) / animTime;
		potenValueSpeed = (float)(endPotenValue - startPotentialValue) / animTime;
		isPlay = true;
	}

	private void UnInit()
	{
	}

	private void UpdateAnim()
	{
		if (isPlay)
		{
			if (animTime > 0f)
			{
				float curW = transform.localScale.x + speed * Time.deltaTime;
				// The "0" format rounds to a whole percentage, so 79.6 shows as "80%".
				labelCurPer.text = (curW * 100f / maxW).ToString("0") + "%";
				// A growing bar is capped at maxW rather than endW. A shrinking bar stops at endW.
				// A speed of zero also takes the shrinking path, where curW is not above endW, so
				// the bar snaps straight to endW and the label to the end value.
				if (speed > 0f)
				{
					if (curW < maxW)
					{
						transform.localScale = new Vector3(curW, transform.localScale.y, transform.localScale.z);
						if (startPotenValue >= (float)endPotenValue)
						{
							startPotenValue = (float)endPotenValue;
						}
						else
						{
							startPotenValue += potenValueSpeed * Time.deltaTime;
						}
						labelPotenValue.text = potenWord + (int)startPotenValue;
					}
					else
					{
						transform.localScale = new Vector3(maxW, transform.localScale.y, transform.localScale.z);
						labelPotenValue.text = potenWord + (int)endPotenValue;
					}
				}
				else if (curW > endW)
				{
					transform.localScale = new Vector3(curW, transform.localScale.y, transform.localScale.z);
					if (startPotenValue <= (float)endPotenValue)
					{
						startPotenValue = (float)endPotenValue;
					}
					else
					{
						startPotenValue += potenValueSpeed * Time.deltaTime;
					}
					labelPotenValue.text = potenWord + (int)startPotenValue;
				}
				else
				{
					transform.localScale = new Vector3(endW, transform.localScale.y, transform.localScale.z);
					labelPotenValue.text = potenWord + (int)endPotenValue;
				}
				animTime = animTime - Time.deltaTime;
			}
			else
			{
				isPlay = false;
			}
		}
	}
}
