/*
 * Runs the rush mode's battle screen: one instance, reached through gRushGame, tells the server in
 * Start that the scene is loaded and shows the wave and the score. Server handlers call the static
 * methods: ShowNextWave sets the wave and score and shows a wave tip after a delay, AddScore flies
 * a score effect from the player before AddRealScore counts it, and RunGameEnd shows the result
 * and rewards and marks the game as ended. Once clickEnd is set, Update returns to the main scene
 * when the end arrives or five seconds pass.
 */
using UnityEngine;
using Message;
using Config;
using MessageBoxSpace;

//闯关(Rush)模式战场：波次、积分、结算
public class RushGame : MonoBehaviour
{
	public static RushGame gRushGame = null;
	const float EndWaitTime = 5f;

	public Transform scorePoint;        //加分特效飞向的位置
	public UILabel scoreLabel;
	public UILabel waveLabel;

	[HideInInspector]
	public bool clickEnd = false;       //玩家点了结束
	[HideInInspector]
	public int mWave = 0;
	int mScore = 0;
	bool mEnd = false;
	float mClickEndTime = 0;

	void Awake()
	{
		gRushGame = this;
	}

	void Start()
	{
		Server.RushGameLoadOk();
		RefreshLabel();
	}

	void OnDestroy()
	{
		if (gRushGame == this)
		{
			gRushGame = null;
		}
	}

	void Update()
	{
		if (!clickEnd)
		{
			return;
		}
		// Real time is used, so the wait holds whatever the time scale; zero marks a wait that
		// hasn't started yet.
		if (mClickEndTime == 0)
		{
			mClickEndTime = Time.realtimeSinceStartup;
		}
		//等服务器结算后(或超时)回城
		if (mEnd || Time.realtimeSinceStartup - mClickEndTime > EndWaitTime)
		{
			clickEnd = false;
			Client.Clear();
			Net.LoadMain();
		}
	}

	public Vector3 pt()
	{
		if (scorePoint != null)
		{
			return scorePoint.position;
		}
		return transform.position;
	}

	void RefreshLabel()
	{
		if (scoreLabel != null)
		{
			scoreLabel.text = "" + mScore;
		}
		if (waveLabel != null)
		{
			waveLabel.text = "" + mWave;
		}
	}

	public static void ShowNextWave(float delay, int wave, int subWave, int score)
	{
		if (gRushGame == null)
		{
			return;
		}
		gRushGame.mWave = wave;
		gRushGame.mScore = score;
		gRushGame.RefreshLabel();
		gRushGame.Invoke("ShowWaveTip", delay);
	}

	void ShowWaveTip()
	{
		InfoBox.CreateTemporaryInfoBox("Wave " + mWave);
	}

	//服务器加分：从自己头上飞一个分数到积分处
	public static void AddScore(int score)
	{
		GameObject obj = null;
		Object res = K17Tools.Load("Effect/Other/AddPoint");
		if (res != null && Client.s_self != null)
		{
			obj = (GameObject)Instantiate(res, Client.s_self.transform.position, Quaternion.identity);
		}
		AddPoint point = (obj != null) ? obj.GetComponent<AddPoint>() : null;
		if (point == null)
		{
			// Without the effect prefab, its AddPoint component or the player's object, the score
			// is counted at once.
			AddRealScore(score);
			return;
		}
		point.SetReal(score);
	}

	//分数飞到后计入
	public static void AddRealScore(int score)
	{
		if (gRushGame == null)
		{
			return;
		}
		gRushGame.mScore += score;
		gRushGame.RefreshLabel();
	}

	public static void RunGameEnd(int oldScore, int score, EndBonus[] bonus)
	{
		Client.setResult(1);
		InfoBox.CreateTemporaryInfoBox(string.Format("Score {0}  (Best {1})", score, oldScore > score ? oldScore : score));
		if (bonus != null && bonus.Length > 0 && RootFunction.self != null)
		{
			ItemUnit[] items = new ItemUnit[bonus.Length];
			for (int i = 0; i < bonus.Length; i++)
			{
				items[i] = new ItemUnit();
				items[i].itemID = bonus[i].id;
				items[i].itemCount = bonus[i].count;
			}
			RootFunction.self.PopGetItems(items);
		}
		if (gRushGame != null)
		{
			gRushGame.mScore = score;
			gRushGame.mEnd = true;
			gRushGame.RefreshLabel();
		}
	}
}
