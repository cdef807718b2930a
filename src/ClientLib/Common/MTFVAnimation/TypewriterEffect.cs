using UnityEngine;

/// <summary>
/// Attaching this script to a label will make it act like an old-school typewriter.
/// </summary>

[RequireComponent(typeof(UILabel))]
[AddComponentMenu("NGUI/Examples/Typewriter Effect")]
public class TypewriterEffect : MonoBehaviour
{
	UILabel mLabel;
	string mText;
	int mOffset = 0;
	float mNextChar = 0f;

	/// <summary>
	/// How many characters will be shown per second.
	/// </summary>

	public int charsPerSecond = 40;

    void Start()
    {
    }

	void Update ()
	{
		// Fill in the mText on the first update call
		if (mLabel == null)
		{
			mLabel = GetComponent<UILabel>();
			mLabel.supportEncoding = false;
			mLabel.symbolStyle = UIFont.SymbolStyle.None;
			// The text is captured and wrapped only once, with lineWidth divided by the x scale;
			// later changes to the label text are ignored until Init.
			mText = mLabel.font.WrapText(mLabel.text, mLabel.lineWidth / mLabel.cachedTransform.localScale.x,
				mLabel.maxLineCount, false, UIFont.SymbolStyle.None);
		}

		// If it's time to show a new character
		if (mOffset < mText.Length && mNextChar <= Time.time)
		{

			// Kept at 1 or more so the delay division never divides by zero.
			charsPerSecond = Mathf.Max(1, charsPerSecond);

			// Delay until the next time
			float delay = 1f / charsPerSecond;

			// Automatically delay longer if there is a period, exclamation mark or a question mark
			char c = mText[mOffset];
			// At 40 characters per second the delay is 0.025 s, or 0.1 s after these characters.
			if (c == '.' || c == '\n' || c == '!' || c == '?') delay *= 4f;

			mNextChar = Time.time + delay;
			mLabel.text = mText.Substring(0, ++mOffset);
		}
	}

	/// <summary>
	/// Reset the typewriter state.
	/// </summary>

	public void Init ()
	{
		mLabel = null;
		mText = string.Empty;
        mOffset = 0;
        mNextChar = 0.0f;
	}
}
