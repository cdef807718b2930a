/*
 * Animates an experience bar through zero or more level-ups by growing this object's x scale. Init
 * fixes per-second rates for width and experience from the whole distance to travel divided by
 * animTime, then sets isPlay. Update calls UpdateAnim every frame, which moves the bar and labels.
 * When the bar reaches maxW, UpdateAnim raises the level label and restarts the bar from zero
 * width, and it stops once animTime has counted down. Calls to Init while an animation is playing
 * are ignored.
 */
using Config; 
using UnityEngine; 

public class ExpIncreaseAnim : MonoBehaviour
{
	public UILabel labelLvl;
	public UILabel labelExpValue;
	public UILabel labelCurPer;
	private float maxW = 100f;
	private float endW;
	private bool isPlay;
	private float speed;
	private int increaseCount = 3;
	private float animTime = 2f;
	private int startLvl = 1;
	private float startExpValue;
	private int maxExpValue;
	private float expValueSpeed;
	private float endExpValue = 1000f;
	private string expWord;
	
	private void Start()
	{
		expWord = Config.StringImport.GetText(3170) + ":";
	}

	private void Update()
	{
		UpdateAnim();
	}

	private void OnDestroy()
	{
		isPlay = false;
	}

	public void Init(float maxWidth, float endWidth, int startLevel, int levelupNum, int startExpValue, int endExpValue, float animTimes)
	{
		if (isPlay)
		{
			return;
		}
		animTime = animTimes;
		maxW = maxWidth;
		increaseCount = levelupNum;
		endW = endWidth;
		startLvl = startLevel;
		this.startExpValue = startExpValue;
		this.endExpValue = endExpValue;
		// The total width is the rest of the current bar, a full bar for each middle level-up, and
		// endW on the last bar; with maxW 100, scale 40, two level-ups and endW 30, that is (60 +
		// 100 + 30) / 2 s = 95 per second.
		speed = (maxW - transform.localScale.x + maxW * (increaseCount - 1) + endW) / animTime;
		int expTotal = 0;
		int i = 0;
		// Adds up the experience to animate: what is left of the first level, then each later
		// level's full requirement, plus endExpValue on the last pass; with start 200, levels
		// needing 500 and 800, and end 100, the total is 300 + 800 + 100 = 1200.
		for (i = 0; i < increaseCount; i++)
		{
			LevelCfg levelInfo = LevelMgr.Instance().GetLevelCfg(startLvl + i);
			if (0 == i)
			{
				expTotal = levelInfo.exp - startExpValue;
			}
			else
			{
				expTotal += levelInfo.exp;
			}
			if (i == increaseCount - 1)
			{
				expTotal += endExpValue;
			}
		}
		// With no level-up the loop does not run, so the total is just the change within the
		// current level.
		if (0 == increaseCount)
		{
			expTotal = endExpValue - startExpValue;
		}
		expValueSpeed = expTotal / animTime;
		LevelCfg startLevelInfo = LevelMgr.Instance().GetLevelCfg(startLvl);
		if (null != startLevelInfo)
		{
			maxExpValue = startLevelInfo.exp;
		}
		isPlay = true;
	}

	private void UnInit()
	{
	}

	private void UpdateAnim()
	{
		if (isPlay)
		{
			if (animTime > 0)
			{
				float curW = transform.localScale.x + speed * Time.deltaTime;
				if ((null != labelCurPer))
				{
					labelCurPer.text = (curW * 100 / maxW).ToString("0.00") + "%";
				}
				startExpValue += expValueSpeed * Time.deltaTime;
				labelExpValue.text = expWord + (int)startExpValue;
				// When the bar fills, it wraps to zero width and the counter restarts at 0 for the
				// new level, while the remaining time keeps running.
				if (curW < maxW)
				{
					transform.localScale = new Vector3(curW, transform.localScale.y, transform.localScale.z);
				}
				else
				{
					startLvl++;
					labelLvl.text = string.Empty + startLvl;
					transform.localScale = new Vector3(0, transform.localScale.y, transform.localScale.z);
					startExpValue = 0f;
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
