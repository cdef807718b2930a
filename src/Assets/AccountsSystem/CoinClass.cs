/*
 * Controls one reward coin that flips over to show an item card. AccountsMainClass sets coinID,
 * and clicking the coin asks the server to pick it. The reply comes through PlayerPickCoin, which
 * stores the item and owner and spins the coin; MoveEnd then shows the card, name, count and
 * effects. OpenCard reveals a coin straight away with a shorter spin. setItem fills the item
 * fields from the storage item config, and both reveal paths read those fields.
 */
using UnityEngine;

public class CoinClass  : MonoBehaviour
{
	public const string chiled_Pic     = "PIC_2" ;
	public const string FackIconName   = "SpriteBonusUncommon" ;
	public const string NameLableName  = "NameLabel" ;
	public const string NumberLableName = "NumberLabel" ;

	/// <summary>
	/// -1 means no ID has been assigned yet; onClick ignores such coins.
	/// </summary>
	public int coinID = -1 ;
	[HideInInspector]public int ItemID = 0;
	[HideInInspector]public int ItemNumber = 0;
	/// <summary>
	/// 0 means the coin has no owner yet; onClick sends a pick request only while it is 0.
	/// </summary>
	[HideInInspector]public int ownerID = 0;
	[HideInInspector]public string ItemName = string.Empty ;
	[HideInInspector]public string ItemIconName = string.Empty ;
	/// <summary>
	/// Selects the card background: 2 for item types 2 and 3, 1 for all others.
	/// </summary>
	[HideInInspector]public int ItemQuality = 2 ;

	[HideInInspector]public string ownerName = string.Empty ;
	[HideInInspector]public string ownerIconName = string.Empty ;
	
	public bool PlayinEffect = false ;
	private Vector3 SelfPos = Vector3.zero ;
	
	public void PlayerPickCoin(int PlayerID , string Playername , string PlayerIconName ,int ItemID ,int ItemNumber)
	{
		setItem(ItemID,ItemNumber) ;
		ownerID = PlayerID ;
		ownerName = Playername ;
		ownerIconName = PlayerIconName;

		// 9180 degrees is 25 full turns plus 180, so after 1.5 s the coin rests at 180, as in
		// OpenCard. MoveEnd then shows the card face.
		iTween.RotateTo(gameObject , iTween.Hash("y" , 9180,"Time" , 1.5f ,"easeType" ,iTween.EaseType.easeInCirc , "oncomplete" , "MoveEnd")) ;
		AudioManager.PlayEffect(Config.EffectComm.effect_card);
	}

	public void OpenCard(int ItemID, int ItemNumber)
	{
		setItem(ItemID , ItemNumber) ;
		// The content is shown before the spin starts. PlayerPickCoin, by contrast, waits for its
		// rotation to finish.
		openEnd() ;
		iTween.RotateTo(gameObject , iTween.Hash("y" ,180,"Time" , 0.8f , "easeType" ,iTween.EaseType.spring)) ;
	}

	public void setItem(int mItemID , int mItemNumber)
	{

		
		ItemNumber = mItemNumber ; // 设置数量
		ItemID = mItemID ; // 设置id
		Config.StorageItem newItems = Config.StorageItemCfg.Instance().getStorageItem(mItemID) ;
		ItemName = newItems.GetName() ;
		ItemIconName = newItems.icon ;

		if(newItems.itemType==2||newItems.itemType==3)
		{
			ItemQuality = 2 ; // 设置品质颜色
		}
		else
		{
			ItemQuality = 1 ; // 设置品质颜色
		}
	}
	
	public void setOwner(int playerID , string PlayerName , string IconName)
	{
		ownerID = playerID ;
		ownerName = PlayerName ; 
		ownerIconName = IconName ;
	}
	void Start ()
	{
		// The card picture starts hidden until a reveal turns it on; the starting position is
		// saved in SelfPos.
		K17Tools.SetChildActive(transform ,chiled_Pic ,false) ; // 隐藏卡片
		SelfPos = transform.position ; // 获得自己的位置
	}

	void onClick()
	{
		if(ownerID==0 && coinID!=-1) // 发送包给服务器请求领取卡片
			Message.Server.pickCoin(Message.Client.s_selfId ,coinID) ;
	}

	private void openEnd()
	{
		K17Tools.SetChildActive(transform ,chiled_Pic ,true) ; // 显示卡片
		K17Tools.SetSprite(transform.FindChild(chiled_Pic),ItemIconName ,1) ; // 设置物品图标
		
		SetPockerBack(ItemQuality) ; // 设置背景

		GameObject lb = transform.FindChild(NameLableName).gameObject ;
		GameObject lb2 = transform.FindChild(NumberLableName).gameObject ;
		K17Tools.SetIsVisible(lb,true) ;
		K17Tools.SetIsVisible(lb2,true) ;
		UILabel NameLb =  lb.GetComponent<UILabel>() ;
		UILabel NumberLb = lb2.GetComponent<UILabel>() ;
		if(NameLb!=null && NumberLb != null)
		{
			NameLb.text = ItemName ;
			NumberLb.text = ("X" + ItemNumber);
		}
	}
	/// <summary>
	/// Runs as the oncomplete of the pick spin. It shows the same content as openEnd and also turns
	/// on Effect_1 and Effect_2.
	/// </summary>
	private void MoveEnd()
	{
		K17Tools.SetChildActive(transform ,chiled_Pic ,true) ; // 显示卡片
		K17Tools.SetSprite(transform.FindChild(chiled_Pic),ItemIconName ,1) ; // 设置物品图标
		
		SetPockerBack(ItemQuality) ; // 设置背景
			
		GameObject Effect_1 = transform.FindChild("Effect_1").gameObject ;
		GameObject Effect_2 = transform.FindChild("Effect_2").gameObject ;
		
		if(Effect_1&&Effect_2)
		{
			K17Tools.SetIsVisible(Effect_1 ,true) ;
			K17Tools.SetIsVisible(Effect_2 ,true) ;
			
		}

		GameObject lb = transform.FindChild(NameLableName).gameObject ;
		GameObject lb2 = transform.FindChild(NumberLableName).gameObject ;
		K17Tools.SetIsVisible(lb,true) ;
		K17Tools.SetIsVisible(lb2,true) ;
		UILabel NameLb =  lb.GetComponent<UILabel>() ;
		UILabel NumberLb = lb2.GetComponent<UILabel>() ;
		if(NameLb!=null && NumberLb != null)
		{
			NameLb.text = ItemName ;
			NumberLb.text = ("X" + ItemNumber);
		}
	}

	/// <summary>
	/// Activates whichever of MOD_1/quality1 and MOD_1/quality2 has the number equal to ItemQuality
	/// and deactivates the other. With ItemQuality 2, quality2 is shown.
	/// </summary>
	private void SetPockerBack(int quality) // 设置背景的函数
	{
		for(int j=1 ;j<=2 ;j ++)
		{
			K17Tools.SetChildActive(transform,"MOD_1/quality"+j, j == ItemQuality) ;
		}
	}

	/// <summary>
	/// Called when the fly-in tween from AccountsMainClass ends. After 0.1 s it starts an endless
	/// ping-pong bob of 0.009 on y.
	/// </summary>
	private void OnStartShowy()
	{
		iTween.MoveBy(gameObject ,iTween.Hash("y" ,0.009,"easeType" ,iTween.EaseType.linear, "loopType" , "pingPong" ,"delay" ,0.1)) ;
	}
}
