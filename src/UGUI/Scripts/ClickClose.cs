/*
 * Closes a window on click by destroying UIROOT when it is set, or otherwise through
 * K17Tools.DestoryUI on this transform.
 */
using UnityEngine;
using Config;

/// <summary>
/// 关闭反弹窗口
/// </summary>
public class ClickClose : MonoBehaviour 
{	
	public GameObject UIROOT = null;
	
	private void Start() 
	{
	}
	private void Update() 
	{
	}
	
	private void OnClick() 
	{
		// Unity's bool test also treats a destroyed UIROOT as unset.
		if(UIROOT)
		{
			Destroy(UIROOT);
		}
		else
		{
			K17Tools.DestoryUI(transform);
		}
	}
} 
