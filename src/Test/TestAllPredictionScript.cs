/// <summary>
/// Test animation kinds: normal, effect, bullet and on-self.
/// </summary>
public enum TestAnimType
{
	Normal,
	Effect,
	Bullet,
	OnSelf,
}
