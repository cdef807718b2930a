using UnityEngine;

/// <summary>
/// 物体是否可见的设置
/// </summary>
public class ObjIsDisplay : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// 设置显示
	/// </summary>
	private void DisPlayObject()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 设置隐藏
	/// </summary>
	private void HideObject()
	{
		// Deactivating also stops this script's Update until reactivated.
		gameObject.SetActive(false);
	}
}
