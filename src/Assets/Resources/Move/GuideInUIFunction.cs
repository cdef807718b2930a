/*
 * Shows only the child Step(step + 1) of a panel guide; when that child is missing, the guide
 * object destroys itself.
 */
using UnityEngine;

//界面内的分步引导，只显示当前一步(子节点 Step1、Step2 ...)
public class GuideInUIFunction : MonoBehaviour
{
	public void RefreshGuideDisplay(int step)
	{
		int next = step + 1;
		if (transform.FindChild("Step" + next) == null)
		{
			Destroy(gameObject);
			return;
		}
		for (int i = 1; i < transform.childCount + 1; i++)
		{
			K17Tools.SetChildActive(transform, "Step" + i, i == next);
		}
	}
}
