/*
 * Once at start, shifts the object by offset.x when width/height is at most 1.4: 4:3 (1.33)
 * qualifies, but 16:9 (1.78) does not.
 */
using UnityEngine; 

public class FitScreen43 : MonoBehaviour
{
	public Vector2 offset;
	
	private void Start()
	{
		SetPosition();
	}

	private void Update()
	{
	}

	private void SetPosition()
	{
		float rat = (float)Screen.width / (float)Screen.height;
		if (rat <= 1.4f)
		{
			transform.localPosition = new Vector3(transform.localPosition.x + offset.x, transform.localPosition.y, transform.localPosition.z);
		}
	}
	
}
