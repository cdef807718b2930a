/// <summary>
/// Sound animation modes: none, close, open, loop and normal.
/// </summary>
public enum SoundAnimType
{
	none,
	close,
	open,
	loop,
	normal
}
