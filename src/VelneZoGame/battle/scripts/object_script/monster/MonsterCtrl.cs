/// <summary>
/// Monster appearance modes: default, one by one, random, promptly or manual.
/// </summary>
public enum monsterShowUpType
{
	default_,
	oneByone,
	random,
	ByPromptly,
	ByManual
}
