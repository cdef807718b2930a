using UnityEngine;

public enum ClientTrigerPre
{
    Position = 0,   //人物跑到这
    Death,          //人物的小怪死亡, 当没有指明小怪的时候，代表触发任务前所有小怪死亡
	UsedSkill,      //用了技能
	Dash,           //人物冲刺
	Revive,         //复活
	FullAnger,		//怒气满了
    /// <summary>
    /// None is 6, not 0; an unset field means Position instead.
    /// </summary>
    None,           //指代前置条件没有，直接触发后置
	ByTriggerSystem, //包含返回首页
	Money,			//商店事件触发
	CloseUI,		//关闭ui事件触发
	UsedAngerSkill,	//使用怒气技能
};
