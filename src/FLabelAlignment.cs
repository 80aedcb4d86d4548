/// <summary>
/// Specifies the way the text lines are aligned if there are multiple lines
/// </summary>
public enum FLabelAlignment
{
	/// <summary>
	/// Center is value 0, the default for an unassigned field.
	/// </summary>
	Center,
	Left,
	Right,
	Custom
}
