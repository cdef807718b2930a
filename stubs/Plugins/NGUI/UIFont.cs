// Stand-in for NGUI (outside plugin): UIFont — a small working replacement, not NGUI's code.
using System.Text;
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle
	{
		None,
		Uncolored,
		Colored,
	}

	public Font dynamicFont;

	// Line height in pixels; a Latin glyph is taken as half as wide, a CJK glyph as wide as it.
	public int size = 20;

	/// <summary>
	/// This stub guesses every glyph's width from size alone, unlike NGUI, which reads each glyph's
	/// advance from the font's data.
	/// </summary>
	internal float GetCharWidth(char c)
	{
		return c < 0x2E80 ? size * 0.5f : size;
	}

	// Length of a colour code such as [ff0000] or [-] starting at i, or 0.
	internal static int ParseSymbol(string text, int i)
	{
		if (text[i] != '[') return 0;
		if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']') return 3;
		if (i + 7 < text.Length && text[i + 7] == ']')
		{
			for (int k = 1; k < 7; ++k)
				if (!System.Uri.IsHexDigit(text[i + k])) return 0;
			return 8;
		}
		return 0;
	}

	/// <summary>
	/// symbolStyle is ignored here and in WrapText, while NGUI uses it to match and size the font's
	/// sprite symbols.
	/// </summary>
	internal Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		float width = 0f, x = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; ++i)
		{
			if (encoding)
			{
				int n = ParseSymbol(text, i);
				if (n > 0) { i += n - 1; continue; }
			}
			char c = text[i];
			if (c == '\n') { ++lines; x = 0f; continue; }
			x += GetCharWidth(c);
			if (x > width) width = x;
		}
		return new Vector2(width, lines * size);
	}

	public string WrapText(string text, float maxWidth, int maxLineCount, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text)) return "";
		if (maxWidth <= 0f) maxWidth = float.MaxValue;
		StringBuilder sb = new StringBuilder();
		int lines = 1;
		int lastSpace = -1;
		float x = 0f;
		for (int i = 0; i < text.Length; ++i)
		{
			if (encoding)
			{
				int n = ParseSymbol(text, i);
				if (n > 0) { sb.Append(text, i, n); i += n - 1; continue; }
			}
			char c = text[i];
			if (c == '\n')
			{
				if (maxLineCount > 0 && lines == maxLineCount) break;
				sb.Append(c);
				++lines;
				x = 0f;
				lastSpace = -1;
				continue;
			}
			float w = GetCharWidth(c);
			if (x > 0f && x + w > maxWidth)
			{
				if (maxLineCount > 0 && lines == maxLineCount)
				{
					while (sb.Length > 0 && sb[sb.Length - 1] == ' ') sb.Length--;
					break;
				}
				++lines;
				if (lastSpace >= 0)
				{
					sb[lastSpace] = '\n';
					x = CalculatePrintedSize(sb.ToString(lastSpace + 1, sb.Length - lastSpace - 1), encoding, symbolStyle).x;
				}
				else
				{
					sb.Append('\n');
					x = 0f;
				}
				lastSpace = -1;
				if (c == ' ') continue;
			}
			if (c == ' ') lastSpace = sb.Length;
			sb.Append(c);
			x += w;
		}
		return sb.ToString();
	}
}
