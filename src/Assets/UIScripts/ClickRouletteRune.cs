using UnityEngine;

/*
 * 右侧面板，符文信息界面上的符文点击脚本，
 * 用于点击符文从符文信息界面上去掉符文
 */
public class ClickRouletteRune : MonoBehaviour {

	public UIRuneUpdate runeUI;
	public int  whichFuse = 1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		if(!enabled)
		{
			return ;
		}
		// A fuse ID of 0 counts as an empty slot: clicking it does nothing, and clearing writes 0.
		if(runeUI.GetFuseRuneID(whichFuse) == 0)
			return ;
		
		runeUI.SetFuseRuneID(whichFuse, 0);
		runeUI.RefreshRune();
		
	}
}
