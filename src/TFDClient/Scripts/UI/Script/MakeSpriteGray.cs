/*
 * Once at start, calls K17Tools.SetSpriteGray with true, passing the enum as an int: Type_Btn is 0
 * and Type_Icon is 1.
 */
using UnityEngine; 

public class MakeSpriteGray : MonoBehaviour
{
	public enum EAtlasType
	{
		Type_Btn,
		Type_Icon
	}
	public MakeSpriteGray.EAtlasType atlasIndex;
	
	private void Start()
	{
		K17Tools.SetSpriteGray(base.transform, (int)atlasIndex, true);
	}

	private void Update()
	{
	}
	
}
