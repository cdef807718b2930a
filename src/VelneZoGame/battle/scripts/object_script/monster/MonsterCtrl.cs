public enum monsterShowUpType
{
	default_,
	oneByone,
	random
}
