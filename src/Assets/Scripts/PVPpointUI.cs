/*
 * Shows and updates a two-team PVP score bar built from a prefab under the UI root. ShowPVPPointUI
 * creates it, sets both labels to MaxPoint and both sliders to full, slides it into place and
 * starts its countdown. UPdatePoint later looks the bar up by name and writes new scores, so it
 * does nothing until ShowPVPPointUI has created that object.
 */
using UnityEngine;
public class PVPpointUI : MonoBehaviour {
	public const string PVPPointUIName = "PVP_PointUI";
	public const string PointComName = "Panel/PanelFrame/Anchor-Top/offset/PVPpoint_ComPos";
	public const string PointUIPos = "Panel/PanelFrame/Anchor-Top/offset/PVPpoint_P";
	public const string RTeamObj_Name = "BlueTeamProgress";
	public const string BTeamObj_Name = "ReadTeamProgress";
	public const string RTeamText_Name = "RTeamPoint";
	public const string BTeamText_Name = "BTeamPoint";

	public static void PVPgetDailyPKP(int PKPpoint)
	{
	}

	public static void ShowPVPPointUI(int CountDownTime, int MaxPoint)
	{
		GameObject pointCom = Message.Client.s_uiRoot.transform.FindChild(PointComName).gameObject;
		GameObject pointPos = Message.Client.s_uiRoot.transform.FindChild(PointUIPos).gameObject;
		if(pointCom && pointPos)
		{
			GameObject pointUI = K17Tools.NewResObj("Effect/Other/", PVPPointUIName);
			GameObject rTeamObj = pointUI.transform.FindChild(RTeamObj_Name).gameObject;
			GameObject bTeamObj = pointUI.transform.FindChild(BTeamObj_Name).gameObject;
			GameObject rTeamText = pointUI.transform.FindChild(RTeamText_Name).gameObject;
			GameObject bTeamText = pointUI.transform.FindChild(BTeamText_Name).gameObject;
			UISlider rTeamSlider = rTeamObj.GetComponent<UISlider>();
			UISlider bTeamSlider = bTeamObj.GetComponent<UISlider>();
			UILabel rTeamLabel = rTeamText.GetComponent<UILabel>();
			UILabel bTeamLabel = bTeamText.GetComponent<UILabel>();
			rTeamLabel.text = "" + MaxPoint;
			bTeamLabel.text = "" + MaxPoint;
			rTeamSlider.sliderValue = 1f;
			bTeamSlider.sliderValue = 1f;
			// The bar is parented under the target anchor but placed at the start anchor's world
			// position, so the tween that follows carries it from one anchor to the other.
			pointUI.transform.parent = pointPos.transform;
			pointUI.transform.position = pointCom.transform.position;
			pointUI.transform.localScale = Vector3.one;
			// This fixed name is what lets UPdatePoint find the object with GameObject.Find.
			pointUI.name = PVPPointUIName;
			iTween.MoveTo(pointUI, iTween.Hash("position", pointPos.transform.position, "easeType", iTween.EaseType.spring, "Time", 0.5f));
			PVPCountDown countDown = pointUI.GetComponent<PVPCountDown>();
			countDown.SetCountDownTime(CountDownTime);
		}
	}

	public static void UPdatePoint(int BlueTeam, int ReadTeam, int MaxPoint)
	{
		GameObject pointUI = GameObject.Find(PVPPointUIName);
		if(pointUI != null)
		{
			GameObject rTeamObj = pointUI.transform.FindChild(RTeamObj_Name).gameObject;
			GameObject bTeamObj = pointUI.transform.FindChild(BTeamObj_Name).gameObject;
			GameObject rTeamText = pointUI.transform.FindChild(RTeamText_Name).gameObject;
			GameObject bTeamText = pointUI.transform.FindChild(BTeamText_Name).gameObject;
			UILabel rTeamLabel = rTeamText.GetComponent<UILabel>();
			UILabel bTeamLabel = bTeamText.GetComponent<UILabel>();
			// Labels show a negative score as 0, while the sliders below still use the raw values.
			if(ReadTeam >= 0)
			{
				rTeamLabel.text = "" + ReadTeam;
			}
			else
			{
				rTeamLabel.text = "" + 0;
			}
			if(BlueTeam >= 0)
			{
				bTeamLabel.text = "" + BlueTeam;
			}
			else
			{
				bTeamLabel.text = "" + 0;
			}
			UISlider rTeamSlider = rTeamObj.GetComponent<UISlider>();
			UISlider bTeamSlider = bTeamObj.GetComponent<UISlider>();
			// Slider fill is score over MaxPoint, so 30 of 100 gives 0.3; this slider takes the
			// BlueTeam score and the next one takes ReadTeam.
			rTeamSlider.sliderValue = (float)BlueTeam / (float)MaxPoint;
			bTeamSlider.sliderValue = (float)ReadTeam / (float)MaxPoint;
		}
	}
}
