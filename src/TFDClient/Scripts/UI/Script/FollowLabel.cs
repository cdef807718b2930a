/*
 * Each frame places this object to the right of followLabel, at the label's local position plus
 * its measured width (relative to its parent) plus space.
 */
using UnityEngine; 

public class FollowLabel : MonoBehaviour
{
	public UILabel followLabel;
	public float space = 10f;
	
	private void Start()
	{
	}

	private void Update()
	{
		CalculatePos();
	}

	private void CalculatePos()
	{
		if (null != followLabel)
		{
			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(followLabel.transform.parent, followLabel.transform);
			transform.localPosition = followLabel.transform.localPosition + new Vector3(bounds.size.x + space, 0f, 0f);
		}
	}
	
}
