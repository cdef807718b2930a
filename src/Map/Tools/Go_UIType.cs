/// <summary>
/// Two UI kinds, MainUI and MapUI, valued 0 and 1.
/// </summary>
public enum UIType
{
	MainUI,
	MapUI
}
