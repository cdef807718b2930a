/// <summary>
/// Internal network error codes, with None first at 0.
/// </summary>
internal enum NetError
{
	None,
	NetIsDown,
	NoFile,
	Other
}
