/*
 * Shows short tips in a two-stop queue under a scene object named by popUpBasepoint, which needs
 * children for the entry point, the exit point, Step1 and Step2. AddNewPopUPtips places each new
 * tip, built from a prefab by CeatTips or passed in, at the entry point and moves it to Step1
 * through SetPopUpObject. The tip already at Step1 moves on to Step2, and the one at Step2 is
 * detached and sent to the exit point. Which stop a tip is at is read from its parent, so the stop
 * objects hold the queue's state.
 */
using UnityEngine;

/// <summary>
/// PopUP Tips system
/// </summary>
public class PopupSysteam : MonoBehaviour
{	
	#region GameObject Name
	public const string popUpBasepoint="popUpSystem_BasePoint";
	public const string popUpComPos="PupUpComPos";
	public const string popUpGoPos="PupUpGopos";
	public const string popUpStp_1="Step1";
	public const string popUpStp_2="Step2";
	#endregion


	/// <summary>
	/// Name of the UILabel child inside each tip prefab.
	/// </summary>
	public const string LableName="Label";
	
	/// <summary>
	/// Prefab names loaded from Effect/OtherEffect/ by CeatTips.
	/// </summary>
	public const string Tips_anger="PPSystem_AngerFual";//Chakra is fullfill
	public const string Tips_Skill="PPSystem_UseSkill"; //use skill
	public const string Tips_DoorOpen="PPSystem_DoorOpen";//door being open
	
	/// <summary>
	/// Seconds passed to the PopUpTimeconter that SetPopUpObject adds to each tip.
	/// </summary>
	public const float TipsEndTime=2f;//tips end time

	/// <summary>
	/// Returns true only when the base point is found and all four of its children are present.
	/// </summary>
	public static bool PopUpTest()
	{
		GameObject GameObj=GameObject.Find(popUpBasepoint);//PopUp_Systeam_BasePoint
		if (!GameObj) {
			return false;
		}   
		GameObject PopUpComPos=GameObj.transform.FindChild(popUpComPos).gameObject;//tips 初始出现位置
		GameObject PopUpGoPos=GameObj.transform.FindChild(popUpGoPos).gameObject;//Tips 消失位置
		GameObject Step_1=GameObj.transform.FindChild(popUpStp_1).gameObject; //第一站停留地点
		GameObject Step_2=GameObj.transform.FindChild(popUpStp_2).gameObject;// 第二站停留地点
		if (PopUpComPos && PopUpGoPos && Step_1 && Step_2) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// AddNews the popu ptips.
	/// </summary>
	/// <param name='Type'>
	/// Type popup tips type.
	/// </param>
	/// <param name='SkillName'>
	/// Skill name. if Is Use skill popUP you need to write whis
	/// </param>
	public static void AddNewPopUPtips(PopupSystem_PopupType Type,string SkillName = "",GameObject PopUpObject = null)
	{
		GameObject GameObj=GameObject.Find(popUpBasepoint);//PopUp_Systeam_BasePoint
		if (!GameObj ) {
			Debug.Log("popUpSystem_BasePointnot Find");
			return;
		}                           
		GameObject StepFirst=GameObj.transform.FindChild(popUpStp_1).gameObject; //第一站停留地点
		GameObject StepSecond=GameObj.transform.FindChild(popUpStp_2).gameObject;// 第二站停留地点
		GameObject PopUpComPos=GameObj.transform.FindChild(popUpComPos).gameObject;//tips 初始出现位置
		GameObject PopUpGoPos=GameObj.transform.FindChild(popUpGoPos).gameObject;//Tips 消失位置
		
		// Both checks run before the new tip is parented to Step1, so they describe the tips
		// already queued.
		bool HaveStepSecond=StepSecond.transform.childCount>0;
		bool HaveStepFirt=StepFirst.transform.childCount>0;
		if (!HaveStepFirt) //if Step_1 is no Child 
		{
			if (PopUpObject!=null) {
				SetPopUpObject(PopUpObject,PopUpComPos.transform.position,StepFirst.transform.position,StepFirst);
			}
			else
				CeatTips(Type,SkillName,PopUpComPos.transform.position,StepFirst.transform.position,StepFirst);
			return;
		}           
		// if Step_1is Have Children  
		GameObject CurTips=StepFirst.transform.GetChild(0).gameObject;
		// The old Step2 tip is taken before the Step1 tip is moved there, so it is the one sent
		// out.
		GameObject TipsIngoStepTwo=null;
		if (HaveStepSecond) {
			TipsIngoStepTwo=StepSecond.transform.GetChild(0).gameObject;
		}
		
		// A passed object is used as the tip as it is; otherwise one is built from Type.
		if (PopUpObject!=null) {
			SetPopUpObject(PopUpObject,PopUpComPos.transform.position,StepFirst.transform.position,StepFirst);
		}
		else
			CeatTips(Type,SkillName,PopUpComPos.transform.position,StepFirst.transform.position,StepFirst);
		if (CurTips!=null) {  //Step_1 is have a tips
			// Reparenting under Step2 lets the next call find this tip there as the one to send
			// out.
			CurTips.transform.parent=null; 
			CurTips.transform.parent=StepSecond.transform;
			iTween.MoveTo(CurTips,iTween.Hash("position",StepSecond.transform.position,"Time",0.4f,"easetype", iTween.EaseType.linear));
		}
		
		if (TipsIngoStepTwo!=null) { //Step_2 is have a tips
			// Detaching leaves Step2 holding only the tip just moved in; the tween's oncomplete
			// names OnDelete as the method to call when the move ends.
			TipsIngoStepTwo.transform.parent=null;
			iTween.MoveTo(TipsIngoStepTwo,iTween.Hash("position",PopUpGoPos.transform.position,"Time",0.4f,"easetype", iTween.EaseType.linear
			                                          ,"oncomplete","OnDelete"));
		}
	}
	
	/// <summary>
	/// Places the tip at StartPos, parents it under the stop so the queue sees it, adds a
	/// PopUpTimeconter set to TipsEndTime and spring-eases it to EndPos in 0.4 seconds.
	/// </summary>
	public static void SetPopUpObject(GameObject TipsObj,Vector3 StartPos,Vector3 EndPos,GameObject MotherObject)
	{		
		TipsObj.transform.position=StartPos;
		TipsObj.transform.parent=MotherObject.transform;
		PopUpTimeconter TimeCom=TipsObj.AddComponent<PopUpTimeconter>();
		TimeCom.init(TipsEndTime);
		iTween.MoveTo(TipsObj,iTween.Hash("position",EndPos,"Time",0.4f,"easetype", iTween.EaseType.spring)); //Tips Beguin Move
	}
	
	/// <summary>
	/// Only angerFull, doorOpen and SkillTips build a tip; any other type leaves NewTips null and
	/// nothing is shown.
	/// </summary>
	public static void CeatTips(PopupSystem_PopupType Type,string SkillName,Vector3 StartPos,Vector3 EndPos,GameObject MotherObject)
	{
		GameObject NewTips=null;
		if (Type==PopupSystem_PopupType.angerFull) {
			NewTips=K17Tools.NewResObj("Effect/OtherEffect/",Tips_anger);
			GameObject lab=NewTips.transform.FindChild(LableName).gameObject;
			if (lab!=null)
			{
				UILabel UiLab=lab.GetComponent<UILabel>();										
				UiLab.text=Config.StringImport.GetText(45);
			}
		}
		else if(Type==PopupSystem_PopupType.doorOpen)
		{
			NewTips=K17Tools.NewResObj("Effect/OtherEffect/",Tips_DoorOpen);
			GameObject lab=NewTips.transform.FindChild(LableName).gameObject;
			if (lab!=null)
			{
				UILabel UiLab=lab.GetComponent<UILabel>();
				UiLab.text=Config.StringImport.GetText(46);
			}
		}
		else if(Type==PopupSystem_PopupType.SkillTips)
		{
			NewTips=K17Tools.NewResObj("Effect/OtherEffect/",Tips_Skill);
			GameObject lab=NewTips.transform.FindChild(LableName).gameObject;
			string LabelStr=string.Empty;
			// The skill name is looked up as a text key; when that gives an empty string, the raw
			// SkillName is shown after the prefix text.
			string skillTes=Config.StringImport.GetText(SkillName);
			if (skillTes!=string.Empty) {
				LabelStr=Config.StringImport.GetText(679)+" "+skillTes; 			
			}
			else
			LabelStr=Config.StringImport.GetText(679)+" "+SkillName; 
			if (lab!=null)
			{
				UILabel UiLab=lab.GetComponent<UILabel>();
				UiLab.text=LabelStr;
			}
		}
		
		if (NewTips==null) {
			return;
		} 
		SetPopUpObject(NewTips,StartPos,EndPos,MotherObject); 	
	}
	
	
	public static void MoveTips(GameObject Tips,Vector3 StartPos,Vector3 EndPos)
	{
		
		
	}
		


/// <summary>
/// Ons the tips end.
/// </summary>
/// <param name='Tips'>
/// Tips.
/// </param>
	public static void OnTipsEnd(GameObject Tips)
	{
				
	}
}
