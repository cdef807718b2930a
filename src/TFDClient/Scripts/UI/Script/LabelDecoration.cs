/*
 * Adds two sprites as siblings of this UILabel and sizes them to the label's height plus 8. Each
 * frame, it places them on either side of the label's measured bounds, according to the label's
 * pivot.
 */
using UnityEngine; 

public class LabelDecoration : MonoBehaviour
{
	private UILabel label;
	private UISprite leftSprite;
	private UISprite rightSprite;
	private float leftSpriteW;
	private float rightSpriteW;
	public string leftName = string.Empty;
	public string rightName = string.Empty;
	public float leftSpace = 5f;
	public float rightSpace = 7f;
	
	private void Start()
	{
		label = transform.GetComponent<UILabel>();
		leftSprite = NGUITools.AddSprite(transform.parent.gameObject, null, leftName);
		rightSprite = NGUITools.AddSprite(transform.parent.gameObject, null, rightName);
		// The sprites are created with no atlas and only get their sprite here, before
		// MakePixelPerfect sets their native size.
		K17Tools.SetSprite(leftSprite.transform, leftName, 0);
		K17Tools.SetSprite(rightSprite.transform, rightName, 0);
		leftSprite.MakePixelPerfect();
		rightSprite.MakePixelPerfect();
		// Each sprite is scaled uniformly so its height equals tarH, which keeps its aspect; for a
		// label with scale y 20, tarH is 28, and a 10x14 sprite becomes 20x28, storing a width of
		// 20.
		float tarH = transform.localScale.y + 8f;
		float premiterlrat = tarH / leftSprite.transform.localScale.y;
		float premiterrrat = tarH / rightSprite.transform.localScale.y;
		leftSprite.transform.localScale *= premiterlrat;
		rightSprite.transform.localScale *= premiterrrat;
		leftSpriteW = leftSprite.transform.localScale.x;
		rightSpriteW = rightSprite.transform.localScale.x;
	}

	private void Update()
	{
		CalDecorationPos();
	}

	private void CalDecorationPos()
	{
		if (null != label)
		{
			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transform.parent, transform);
			// For a left pivot the label extends right from its position, so the right sprite
			// clears the full text width; with width 120, rightSpace 7 and a sprite width of 20,
			// it sits at x + 137. Half the sprite width is added so that a centered sprite's edge
			// sits at the given spacing. Top and Bottom pivots match no branch, so the sprites
			// keep their last positions.
			if (label.pivot == UIWidget.Pivot.Left || label.pivot == UIWidget.Pivot.TopLeft || label.pivot == UIWidget.Pivot.BottomLeft)
			{
				leftSprite.transform.localPosition = transform.localPosition + new Vector3(-leftSpace - leftSpriteW / 2, 0f, 0f);
				rightSprite.transform.localPosition = transform.localPosition + new Vector3(bounds.size.x + rightSpace + rightSpriteW / 2, 0f, 0f);
			}
			else if (label.pivot == UIWidget.Pivot.Center)
			{
				leftSprite.transform.localPosition = transform.localPosition + new Vector3(-(bounds.size.x / 2 + leftSpace + leftSpriteW / 2), 0f, 0f);
				rightSprite.transform.localPosition = transform.localPosition + new Vector3(bounds.size.x / 2 + rightSpace + rightSpriteW / 2, 0f, 0f);
			}
			else if (label.pivot == UIWidget.Pivot.BottomRight || label.pivot == UIWidget.Pivot.Right || label.pivot == UIWidget.Pivot.TopRight)
			{
				leftSprite.transform.localPosition = transform.localPosition + new Vector3(-(bounds.size.x + leftSpace + leftSpriteW / 2), 0f, 0f);
				rightSprite.transform.localPosition = transform.localPosition + new Vector3(rightSpace + rightSpriteW / 2, 0f, 0f);
			}
		}
	}
}
