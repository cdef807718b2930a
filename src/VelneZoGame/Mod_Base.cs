public enum ModUseFor
{
	UseEffect,//影響自己的技能
	FlyEffect,//飛行中的技能
	ExplodeEffect,//爆破時爆出來的技能
	HitEffect,//打到人時要發的技能
	/// <summary>
	/// Set to 100, well apart from the 0 to 3 range above.
	/// </summary>
	NONE=100,
}
