using UnityEngine;

public enum ClientTrigerType
{
    ApperObj = 0,   //出现一个物体
    DisapperObj,    //消失一个物体
    DisplayUI,      //显示UI
    DisplayHint,    //显示学习提示
    ActiveUI,       //激活UI
    DeactiveUI,     //禁用UI
    LockDash,       //禁用冲刺
    UnlockDash,     //解锁冲刺
	/// <summary>
	/// Members count up from 0; add new ones only at the end to keep existing numbers.
	/// </summary>
	ActiveMonsterCreater, //激活刷怪笼子
};
