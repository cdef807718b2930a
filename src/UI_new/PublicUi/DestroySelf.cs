/*
 * Destroys its GameObject afterTime seconds after Start, through a delayed Invoke.
 */
using UnityEngine;

/// <summary>
/// 限时原子类（指定时间后自动销毁）
/// </summary>
public class DestroySelf : MonoBehaviour {

	public float afterTime = 1f;

	void Start () {
		
		Invoke("DestroySelfFun", afterTime);
	}

	void Update () {
	
	}

	private void DestroySelfFun()
	{
		Destroy(gameObject);
	}
}
