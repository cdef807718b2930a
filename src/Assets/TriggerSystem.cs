/*
 * Turns a server trigger call into a TriggerMessage and sends it to TriggerBeCall on this
 * GameObject's components, with no error if none receives it.
 */
using UnityEngine;

public class TriggerSystem : MonoBehaviour 
{
	//飞行或者指示出现之后触发事件
	public TriggerEventType[] Event_Type;
	//前置预设运行依托
	//改成GameObj 做容器
	public GameObject[] precondition;
	
	#region 逻辑结构域
	public Reaction Reaction_Type;
	public EventContent[] Event_Cast;
	#endregion
	//Prefabe输出设定
	public GameObject[] Event_PreFabObj;
	public GameObject[] strike;
	
	public string[] code;
	
	public void TriggerBeCall_Sever(int flag ,int flagOfSever)
	{
			bool Cacton = false;
			
			if(Reaction_Type == Reaction.Condition)
			{
				Cacton = true;
			}
			else
			{
				Cacton = false;
			}
			
			// The client flag starts true only for a Condition reaction and is inverted when flag
			// is 0, so Condition with flag 0 gives false.
			if(flag == 0)
			{
				Cacton = !Cacton;
			}
			
			TriggerMessage tMsg = new TriggerMessage(Cacton , flagOfSever);
			SendMessage("TriggerBeCall",tMsg,SendMessageOptions.DontRequireReceiver);
	}
}
