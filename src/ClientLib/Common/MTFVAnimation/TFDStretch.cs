/*
 * Scales UI objects to the current screen against a 960x600 design resolution. The factor is the
 * smaller axis ratio, the larger one, one fixed axis, or the smaller one clamped to at most 1. The
 * instance applies its own style once on Start, the static overloads apply any style to another
 * object, and GetScale returns the same factor without touching a transform.
 */
using UnityEngine;

public class TFDStretch : MonoBehaviour {
	public enum SType{
		Type_Small = 1,
		Type_Big   = 2,
		Type_BaseW = 3,
		Type_BaseH = 4,
        Type_LowerOne = 5,
	}

	public SType style = SType.Type_Small;

    /// <summary>
    /// Design resolution; every rate is the screen size in pixels divided by these values.
    /// </summary>
    private static float BaseW = 960.0f;
    private static float BaseH = 600.0f;
	// Use this for initialization
	void Start () {
        ResetScale();
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Multiplies the current localScale rather than assigning it, so calls compound: calling twice
    /// on a 1920x1200 screen leaves the object at 4x its authored scale.
    /// </summary>
    public void ResetScale()
    {
        float widthRate = Screen.width / BaseW;
        float heightRate = Screen.height / BaseH;

        if (this.style == SType.Type_Small)
        {
            // Fits inside the screen: at 1920x1080 the rates are 2 and 1.8, so the factor is 1.8.
            if (widthRate < heightRate)
            {
                this.transform.localScale *= widthRate;
            }
            else
            {
                this.transform.localScale *= heightRate;
            }
        }
        if (this.style == SType.Type_Big)
        {
            // Fills the screen: at 1920x1080 the factor is 2; equal rates give the same value on
            // either branch.
            if (widthRate > heightRate)
            {
                this.transform.localScale *= widthRate;
            }
            else 
            {
                this.transform.localScale *= heightRate;
            }
        }
        else if (this.style == SType.Type_BaseH)
        {
            this.transform.localScale *= heightRate;
        }
        else if (this.style == SType.Type_BaseW)
        {
            this.transform.localScale *= widthRate;
        }
        else if (this.style == SType.Type_LowerOne)
        {
            // Shrinks but never enlarges: at 1920x1080 the smaller rate 1.8 clamps to 1, while at
            // 480x300 it stays 0.5.
            if (widthRate < heightRate)
            {
                this.transform.localScale *= widthRate > 1.0f ? 1.0f : widthRate;
            }
            else
            {
                this.transform.localScale *= heightRate > 1.0f ? 1.0f : heightRate;
            }
        }
    }

    /// <summary>
    /// Forwards to the GameObject overload, so a component can rescale its own object with any
    /// style.
    /// </summary>
    public static void ResetScale(SType style, MonoBehaviour self)
    {
        ResetScale(style, self.gameObject);
    }

    /// <summary>
    /// Computes the factor ResetScale would multiply by, using the screen size at call time; a
    /// style value outside the five members returns 1.
    /// </summary>
    public static float GetScale(SType style)
    {
        float widthRate = Screen.width / BaseW;
        float heightRate = Screen.height / BaseH;
        if (style == SType.Type_Small)
        {
            if (widthRate < heightRate)
            {
                return widthRate;
            }
            else
            {
                return heightRate;
            }
        }
        if (style == SType.Type_Big)
        {
            if (widthRate > heightRate)
            {
                return widthRate;
            }
            else
            {
                return heightRate;
            }
        }
        else if (style == SType.Type_BaseH)
        {
            return heightRate;
        }
        else if (style == SType.Type_BaseW)
        {
            return widthRate;
        }
        else if (style == SType.Type_LowerOne)
        {
            if (widthRate < heightRate)
            {
                return widthRate > 1.0f ? 1.0f : widthRate;
            }
            else
            {
                return heightRate > 1.0f ? 1.0f : heightRate;
            }
        }
        return 1.0f;
    }

    /// <summary>
    /// Same per-style rules as the instance method, applied to the given object's transform; an
    /// unlisted style leaves the scale untouched.
    /// </summary>
    public static void ResetScale(SType style, GameObject self) {
        float widthRate = Screen.width / BaseW;
        float heightRate = Screen.height / BaseH;

        if (style == SType.Type_Small)
        {
            if (widthRate < heightRate)
            {
                self.transform.localScale *= widthRate;
            }
            else
            {
                self.transform.localScale *= heightRate;
            }
        }
        if (style == SType.Type_Big)
        {
            if (widthRate > heightRate)
            {
                self.transform.localScale *= widthRate;
            }
            else
            {
                self.transform.localScale *= heightRate;
            }
        }
        else if (style == SType.Type_BaseH)
        {
            self.transform.localScale *= heightRate;
        }
        else if (style == SType.Type_BaseW)
        {
            self.transform.localScale *= widthRate;
        }
        else if (style == SType.Type_LowerOne)
        {
            if (widthRate < heightRate)
            {
                self.transform.localScale *= widthRate > 1.0f ? 1.0f : widthRate;
            }
            else
            {
                self.transform.localScale *= heightRate > 1.0f ? 1.0f : heightRate;
            }
        }
    }

    /// <summary>
    /// Raw per-axis rate without any style rule; 1.0 means the screen matches the design size on
    /// that axis.
    /// </summary>
    public static float GetWidthRate()
    {
        return Screen.width / BaseW;
    }

    public static float GetHeightRage()
    {
        return Screen.height / BaseH;
    }
}
