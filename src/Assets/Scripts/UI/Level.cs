/// <summary>
/// Holds the scene type enum, which defines only Hometown (1).
/// </summary>
public class Level
{
	public enum SceneType
	{
		Hometown = 1,
	}
}
