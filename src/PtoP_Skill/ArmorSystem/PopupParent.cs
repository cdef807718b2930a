/// <summary>
/// Ordered popup child steps, valued 0 to 3.
/// </summary>
public enum PopupChildStep
{
	on_ComPos,
	on_Stp_1,
	on_Stp_2,
	on_Gopos
}
