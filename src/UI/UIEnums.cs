// UIResMgr's atlas index: 0 LoginAtlas (frames, buttons), 1 Atlas (item icons)
public enum AltasType
{
	Basic = 0,
	Item = 1,
}

// pet screen's pages
public enum PageChoiceEnum
{
	Manage = 1,
	FeedPet = 2,
	Evolution = 3,
}

// pet screen's slot buying options: BuySlotObj1..BuySlotObj3
public enum BuyPetSlotOptionEnum
{
	All66 = 2,
}

// Deck: the position of the pet food items; PetMaterial: the item type of the pet evolution materials
public enum ItemKindEnum
{
	Deck = 6,
	PetMaterial = 7,
}

// guide ids (GuideCfg.id)
public enum UIGuideEnum
{
	ClickPetSystem = 9,
}

// ChampionInfo.state: 0 not started, 1 going, 2 over
public enum EArenaState
{
	ARENA_CLOSE = 0,
}

// pet screen's strings (indices of the strings table, StringImport.GetText); Fire, PetPageString, BuyPetSlot01, FullPetCannotFeed are each the first of three
public enum StringLocationEnum
{
	Pet_Manager = 3400,
	HP = 3401,
	Power = 3402,
	Fire = 3403,
	ReleaseLabel = 3406,
	FeedPet = 3407,
	PetEvolution = 3408,
	PetPageString = 3409,
	BuyPetSlot = 3412,
	BuyPetSlot01 = 3413,
	FullPetLvlCannotFeed = 3416,
	FullPetCannotFeed = 3417,
	LackFoodLvlUp = 3420,
	CheckRelease = 3421,
	ReleaseTitle = 3422,
	PetEvoSuccessTip = 3423,
}

// charge gift screen's strings (indices of the strings table); Charge_RankTitle is the first of three (rank bonus type 1..3)
public enum GameNoticeID
{
	Charge_AccuTime = 3450,
	Charge_RankFinishTime = 3451,
	Charge_DailyTitle = 3452,
	Recharge_Per = 3453,
	Recharge_HeroCount = 3454,
	Recharge_Will = 3455,
	Recharge_Next = 3456,
	Recharge_Recieve = 3457,
	Month_Buy = 3458,
	Month_DayBase = 3459,
	Month_LimitDay = 3460,
	Month_Will = 3461,
	Month_bonus2 = 3462,
	Month_Remain = 3463,
	Charge_LevelTitle = 3464,
	Charge_LevelBonus = 3465,
	Charge_AccuValue = 3466,
	Charge_RankTitle = 3467,
	Charge_Rank = 3470,
	Charge_ExchangeTitle = 3471,
	Charge_ExchangeInput = 3472,
	Charge_ExchangeTip = 3473,
	Charge_ExchangeWait = 3474,
}
