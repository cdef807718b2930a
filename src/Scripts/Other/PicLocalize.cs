/*
 * On Start, appends "Eng" to the UISprite's sprite name when Message.Client.languageFlag is 3, or
 * "HK" when it is 2, and then resizes the sprite to its pixel size if isPixelPerfect is set.
 */
using UnityEngine;

public class PicLocalize : MonoBehaviour 
{	
	public bool isPixelPerfect;
	
	void Start () 
	{
		if(Message.Client.languageFlag == 3)
		{
			UISprite sprite = GetComponent<UISprite>();
			sprite.spriteName += "Eng";
		}
		
		if(Message.Client.languageFlag == 2)
		{
			UISprite sprite = GetComponent<UISprite>();
			sprite.spriteName += "HK";
		}
		
		UISprite sprite2 = GetComponent<UISprite>();
		if(sprite2 != null && isPixelPerfect)
		{
			sprite2.MakePixelPerfect();
		}
	}
}
