/*
 * Fills Label_1 under ExplainItems with text 8 formatted with the day and hour, and Label_2 with
 * text 7 formatted with the level; endSelf destroys the whole object.
 */
using UnityEngine;

public class PVPRankPizePage : MonoBehaviour
{

	public void init(int Day,int Hour,int Level)
	{
		string Name = string.Format(Config.StringImport.GetText(8), Day,Hour);
		string Name2 = string.Format(Config.StringImport.GetText(7), Level);
		
		GameObject Temp = ((Transform)transform.FindChild("ExplainItems")).gameObject;
		
		K17Tools.SetLabel(Temp.transform.FindChild("Label_1"),Name);
		K17Tools.SetLabel(Temp.transform.FindChild("Label_2"),Name2);
		
	}
	
	void endSelf()
	{
		Object.Destroy(gameObject);
	}
}
