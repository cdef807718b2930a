// Stand-in for NGUI (outside plugin): NGUITools — a small working replacement, not NGUI's code.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		GameObject child = AddChild(go);
		child.name = typeof(T).Name;
		// No depth is set here, unlike NGUI, which gives the new widget the next depth under go.
		return child.AddComponent<T>();
	}

	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		UISprite sprite = AddWidget<UISprite>(go);
		sprite.name = "Sprite";
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}
}
