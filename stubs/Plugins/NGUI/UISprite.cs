// Stand-in for NGUI (outside plugin): UISprite — a small working replacement, not NGUI's code.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;

	string mSpriteName = "";
	float mFillAmount = 1f;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
