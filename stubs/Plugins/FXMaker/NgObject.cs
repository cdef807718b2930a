// Stand-in for FXMaker (outside plugin): NgObject — a small working replacement, not FXMaker's code.
using UnityEngine;

public static class NgObject
{
	public static bool IsActive(GameObject target)
	{
		return target != null && target.activeInHierarchy;
	}

	// Removes every child of parent, at once (bImmediate) or at the end of the frame.
	public static void RemoveAllChildObject(GameObject parent, bool bImmediate)
	{
		if (parent == null) return;
		Transform t = parent.transform;
		for (int n = t.childCount - 1; n >= 0; --n)
		{
			GameObject child = t.GetChild(n).gameObject;
			if (bImmediate) Object.DestroyImmediate(child);
			else Object.Destroy(child);
		}
	}
}
