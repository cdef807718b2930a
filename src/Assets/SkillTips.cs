/*
 * Shows a skill tip label under the scene object named OffectSkillTips, then hides it three
 * seconds later through BaseDelayRun.
 */
using UnityEngine;

public class SkillTips : MonoBehaviour 
{
	public const string SkillTipsName = "OffectSkillTips";
	public const string SkillLabel = "Label";
	/// <summary>
	/// An empty Name or a missing OffectSkillTips root shows nothing. A visible panel is hidden
	/// first. The label gets text 679 followed by GetText(Name), or by the raw Name when that
	/// lookup yields an empty string, and then the panel is shown.
	/// </summary>
	public void PlayTips(string Name)
	{
		//+ no tips
		if(Name == string.Empty)
			return;
	
		GameObject TipsRoot = GameObject.Find(SkillTipsName);
		if(TipsRoot == null)
			return;
		
		GameObject uiSkillTips = TipsRoot.transform.FindChild("SkillTips").gameObject;
		if(TipsRoot != null && uiSkillTips.activeSelf == true)
		{
			K17Tools.SetIsVisible(uiSkillTips , false);
		}
		
		GameObject skillLable = uiSkillTips.transform.FindChild(SkillLabel).gameObject;
		UILabel SkillLable = skillLable.GetComponent<UILabel>();
		string SkillName = Config.StringImport.GetText(Name);
		if(SkillName != string.Empty)
			SkillLable.text = Config.StringImport.GetText(679)+SkillName;
		else
			SkillLable.text = Config.StringImport.GetText(679)+Name;
		
		if(TipsRoot != null && uiSkillTips.activeSelf == false)
		{
			K17Tools.SetIsVisible(uiSkillTips , true);
		}
		
		BaseDelayRun.Create(this.gameObject,3.0f,DisPlayTips);
	}
	
	/// <summary>
	/// Runs after the three-second delay and hides the panel if it is still visible.
	/// </summary>
	private void DisPlayTips()
	{
		GameObject TipsRoot = GameObject.Find(SkillTipsName);
		if(TipsRoot == null)
			return;
		GameObject uiSkillTips = TipsRoot.transform.FindChild("SkillTips").gameObject;
		if(TipsRoot != null && uiSkillTips.activeSelf == true)
		{
			K17Tools.SetIsVisible(uiSkillTips , false);
		}
	}
}
