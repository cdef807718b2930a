// Stand-in for NGUI (outside plugin): UILabel — a small working replacement, not NGUI's code.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	string mText = "";

	public UIFont font;
	public int lineWidth = 0;
	public int maxLineCount = 0;
	/// <summary>
	/// The effect fields are only stored in this stub, while NGUI's label draws the shadow or
	/// outline as extra copies of its text.
	/// </summary>
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public bool supportEncoding = true;
	public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.Uncolored;

	public string text { get { return mText; } set { mText = value ?? ""; } }

	// The text as shown: wrapped to lineWidth and cut to maxLineCount.
	internal string processedText
	{
		get
		{
			if (font == null) return mText;
			float scale = cachedTransform.localScale.x;
			float width = (lineWidth > 0 && scale > 0f) ? lineWidth / scale : 0f;
			return font.WrapText(mText, width, maxLineCount, supportEncoding, symbolStyle);
		}
	}

	internal override Vector2 relativeSize
	{
		get
		{
			if (font == null || font.size <= 0) return Vector2.one;
			Vector2 s = font.CalculatePrintedSize(processedText, supportEncoding, symbolStyle);
			return new Vector2(Mathf.Max(s.x, 1f) / font.size, Mathf.Max(s.y, 1f) / font.size);
		}
	}

	public void setSize(int size)
	{
		cachedTransform.localScale = new Vector3(size, size, 1f);
	}

	public void LabelSetColor(int rgb)
	{
		color = FromRgb(rgb, color.a);
	}

	public void LabelSetColorWithOutLine(int rgb, int outlineRgb)
	{
		LabelSetColor(rgb);
		effectStyle = Effect.Outline;
		effectColor = FromRgb(outlineRgb, 1f);
	}

	public override void MakePixelPerfect()
	{
		if (font != null && font.size > 0)
		{
			Vector3 s = cachedTransform.localScale;
			cachedTransform.localScale = new Vector3(font.size, font.size, s.z);
		}
		Vector3 p = cachedTransform.localPosition;
		cachedTransform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}

	static Color FromRgb(int rgb, float a)
	{
		return new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f, a);
	}
}
