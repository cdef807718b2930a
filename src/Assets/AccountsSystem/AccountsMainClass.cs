/*
 * Runs a reward screen where four coins fly out, players pick them and their prizes are revealed.
 * OpenLottery creates or reuses the screen under the UI root and calls InitAnime. The unfold tween
 * in InitAnime ends by calling perparWord, which shows the prompt, starts the countdown that
 * Update reads, and calls perparCoin to spawn the coins. setPlayer then flips a picked coin and
 * slides in a name tag, and OpenCard reveals the remaining cards. The static s_self holds the live
 * instance from its creation until CloseLottery destroys it.
 */
using UnityEngine;
using System.Collections.Generic;
public class AccountsMainClass  : MonoBehaviour
{
	public const string coinObjectNAME     = "modUI" ;
	public const string VictoryPoint       = "VictroryPoint" ;
	public const string BGSprite           = "BGSprite" ;
	public const string MainPanel          = "Panel_AccountSystem" ;
	public const string CountDownSystemName  = "CountDownSystem" ;
	public const string MainText_PickCoinName = "MainText_PickCoin" ;
	public const string CoinInitPointName    = "CoinInitPoint" ;
	public const string PlayerInfoPerabName  = "AccountsPlayerInfo" ;

	public  const int   MaxCoinNumber      = 4 ; // 玩家个数
	public const int PlayerInfoYoffset = 300 ;

	/// <summary>
	/// Needs at least four entries, because perparCoin moves coin i to CoinsPoint[i] for i from 0
	/// to 3.
	/// </summary>
	public GameObject[] CoinsPoint ; // 四个金币位置
	/// <summary>
	/// Indexed by the coin's position in Coins: setPlayer starts a name tag at
	/// PlayerInfoStartPoint[i] and tweens it to PlayerInfoPoint[i].
	/// </summary>
	public GameObject[] PlayerInfoPoint ; // 玩家信息位置
	public GameObject[] PlayerInfoStartPoint ; // 玩家信息起始位置
	public List<CoinClass> Coins = new List<CoinClass>() ; // 四个已经创建的金币

	/// <summary>
	/// Set by perparWord; while it is true, Update redraws or hides the countdown every frame.
	/// </summary>
	private bool BegingToCount = false ;
	private float StartCountTime = 0 ;
	/// <summary>
	/// Countdown length in seconds. It is measured from StartCountTime with realtimeSinceStartup,
	/// so Time.timeScale does not slow it.
	/// </summary>
	private float DlayTime       = 5 ;
	private UILabel ContDownNumberLable = null ;

	/// <summary>
	/// Assigned only when OpenLottery instantiates the screen, and set to null by CloseLottery.
	/// </summary>
	public static AccountsMainClass s_self;

	void Start ()
	{

	}

	/// <summary>
	/// Looks for the coin whose coinID equals CoinID. perparCoin gives coin i the ID i, so the list
	/// index i also picks the tag positions. A matching coin gets its owner and item and starts its
	/// flip, and a name tag prefab is parented to the main panel and springs from its start point
	/// to its end point in 0.5 s. If no coin matches, nothing happens.
	/// </summary>
	public void setPlayer(int playerID ,string PlayerIcon ,string PlayerName ,int CoinID ,int ItemID ,int ItemNumber )
	{
		for(int i =0 ;i< Coins.Count ;i ++)
		{

			if(Coins[i].coinID == CoinID)
			{
				Coins[i].PlayerPickCoin(playerID,PlayerName,PlayerIcon,ItemID,ItemNumber)  ;
				GameObject newplayerInfo = K17Tools.NewResObj( "Effect/Other/" ,PlayerInfoPerabName) ;
				newplayerInfo.transform.parent = GameObject.Find(MainPanel).transform ;
				// Reset after reparenting so the tag keeps the prefab's own size under the panel.
				newplayerInfo.transform.localScale = new Vector3(1,1,1) ;
				K17Tools.SetSprite(newplayerInfo.transform.FindChild("PlayerIcon"),PlayerIcon,1) ;
				GameObject lb = newplayerInfo.transform.FindChild("PlayerName").gameObject ;
				UILabel NameLb = lb.GetComponent<UILabel>() ;
				NameLb.text = PlayerName ;  
				newplayerInfo.transform.position = PlayerInfoStartPoint[i].transform.position ;  
				iTween.MoveTo(newplayerInfo ,iTween.Hash("position", PlayerInfoPoint[i].transform.position,"easeType", iTween.EaseType.spring, "Time", 0.5f)) ;
			}
		}
	}

	public void InitAnime()
	{
		GameObject BG = GameObject.Find(BGSprite) ; // 找到背景图
		GameObject  VictoryPointObj = GameObject.Find(VictoryPoint) ; // 找到胜利点

		if(!BG)
		{
			Debug.Log("Erorro! AccountsMainClass InitAnime : The BGObj is NULL") ;
		}

		// The original scale is saved before the flattening so the tween can restore the full
		// height.
		Vector3 OldScle = BG.transform.localScale ;
		
		// Setting y to 0 and scaling back up makes the background unfold vertically over one
		// second.
		BG.transform.localScale = new Vector3(BG.transform.localScale.x , 0 , BG.transform.localScale.z) ;
			
		// iTween sends oncomplete as a message to oncompletetarget, which is how the private
		// perparWord gets called once the tween ends.
		iTween.ScaleTo(BG,iTween.Hash("y" ,OldScle.y ,"easeType", iTween.EaseType.spring, "Time", 1.0f, "oncompletetarget", gameObject, "oncomplete" , "perparWord")) ; // 水平展开的动画
	}

	private void perparWord()
	{
		GameObject MainPanelObj = GameObject.Find(MainPanel) ; // 找到最底的一层
		GameObject CountDownSys = MainPanelObj.transform.FindChild(CountDownSystemName).gameObject ; // 找到倒计时系统
		
		K17Tools.SetChildActive(MainPanelObj.transform ,MainText_PickCoinName ,true) ; // 开启（请点击开启你的宝盒）
		
		if(CountDownSys)  
		{
			K17Tools.SetIsVisible(CountDownSys ,true) ; // 开启倒计时系统
			GameObject CountDownLable = CountDownSys.transform.FindChild("CountDown").gameObject ;
			ContDownNumberLable = CountDownLable.GetComponent<UILabel>() ; // 获得倒计时的UILabel
			// The clock starts here, so the countdown begins when the unfold animation ends, not
			// when OpenLottery is called.
			StartCountTime = Time.realtimeSinceStartup ; // 开始计时
			BegingToCount = true ;
			// Coins are spawned only when the countdown object was found.
			perparCoin() ; // 生成金币的准备工作
		}

	}

	private void perparCoin()
	{
		float initDly = 0  ; // 初始化延时
		GameObject CoinInitPoint = GameObject.Find(CoinInitPointName) ; // 创建金币点
		List<GameObject> CreatedCoinList = new List<GameObject>() ; // 最先创建的金币列表
		// Coins from an earlier round are destroyed before the list is cleared, so reopening the
		// screen leaves no stale coins behind.
		for(int i = 0 ;i < Coins.Count ;i ++)
		{
			if(Coins[i])
				GameObject.Destroy(Coins[i].gameObject) ;
		}
		Coins.Clear() ;
		for(int i =0 ;i < 4 ;i ++)
		{
			GameObject coin= K17Tools.NewResObj("Effect/Other/" ,coinObjectNAME) ; // 创建金币
			coin.transform.parent= GameObject.Find(MainPanel).transform ; // 加它的父节点到场景
			coin.transform.localScale = new Vector3(2.4f,2.4f,2.4f) ; // 调整大小
			CoinClass coinScript = coin.GetComponent<CoinClass>()  ; // 获得这个金币的脚本
			coinScript.coinID = i ; // 设置金币ID
			// All four coins start stacked at CoinInitPoint; the tweens below spread them out.
			coin.transform.position = CoinInitPoint.transform.position ; // 群集出现
			this.Coins.Add(coinScript) ;
			CreatedCoinList.Add(coin) ;
		}

		for(int i =0 ;i < 4 ;i ++)
		{
			// The delay is increased before it is used, so the coins leave at 0.3, 0.6, 0.9 and
			// 1.2 seconds.
			initDly += 0.3f ;  // 间隔0.3秒
			
			// With no oncompletetarget, iTween sends OnStartShowy to the coin itself, which starts
			// CoinClass's idle bobbing after the coin lands.
			iTween.MoveTo(CreatedCoinList[i] ,iTween.Hash("position", CoinsPoint[i].transform.position,"easeType", iTween.EaseType.spring, 
			                                              "delay" , initDly ,"oncomplete" , "OnStartShowy"))  ;
		}
	}

	/// <summary>
	/// Linear search; returns null when no coin has the given ID.
	/// </summary>
	private CoinClass findByID(int ID)
	{
		for(int i = 0 ;i < Coins.Count ;i ++)
		{
			if(Coins[i].coinID == ID)
				return Coins[i] ;
		}
		return null ;
	}

	/// <summary>
	/// The three arrays are parallel. Card numbers start at 1 and coin IDs at 0, so card 1 opens
	/// coin 0. Numbers with no matching coin are skipped.
	/// </summary>
	public void OpenCard(int[] CardList ,int[] CardItemID ,int[] CardNumber)
	{
		for(int i = 0 ;i < CardList.Length;i ++)
		{
			CoinClass getCoin = findByID((int)CardList[i]-1) ;
			if(getCoin)
			{
				getCoin.OpenCard(CardItemID[i] ,CardNumber[i]) ;
			}
		}
	}

	void Update()
	{
		if(BegingToCount)
		{
			// Computes elapsed seconds and whole seconds left. For example, 1.3 s elapsed gives 5
			// - 1.3 = 3.7, which truncates to 3.
			float OldComTime = Time.realtimeSinceStartup-StartCountTime ;
			int comTime = (int)(DlayTime-OldComTime) ;
			// After the delay the countdown system is hidden. Before it, the label shows the
			// remaining seconds formatted through text template 3114.
			if(OldComTime > DlayTime )
			{
				GameObject MainPanelObj = GameObject.Find(MainPanel) ; // 找到最底的一层
				GameObject CountDownSys = MainPanelObj.transform.FindChild(CountDownSystemName).gameObject ; 
				K17Tools.SetIsVisible(CountDownSys ,false) ; // 隐藏
			}
			else
			{
				string countStr = string.Format(Config.StringImport.GetText(3114) , comTime) ; // 创建字符串
				ContDownNumberLable.text = countStr ;
			}
		}
	}

	
	public static void OpenLottery()
	{
		GameObject m_uiRoot = Message.Client.s_uiRoot ; // 获得根节点		
		Transform LotteryParent = m_uiRoot.transform.FindChild("AccountsSystem") ; // 获得你的发奖系统

		// The screen is built only if none exists under the UI root. An existing screen is reused
		// through the s_self set when it was created.
		if(LotteryParent == null)
		{
            GameObject obj = Instantiate(K17Tools.Load("Effect/Other/AccountsSystem")) as GameObject ;			
			K17Tools.AddChild(m_uiRoot, obj, Vector3.zero, Vector3.one, "AccountsSystem");
			LotteryParent = obj.transform ;

			s_self = LotteryParent.GetComponent<AccountsMainClass>() ;
		}
				
		s_self.InitAnime() ;
	}

	public static void CloseLottery()
	{
		Transform LotteryParent =  Message.Client.s_uiRoot.transform.FindChild("AccountsSystem") ; // 获得你的发奖系统
		
		if(LotteryParent != null)
		{
			GameObject.Destroy(LotteryParent.gameObject) ;
		}

		// s_self is cleared even when no screen was found.
		s_self = null ;
	}
}
