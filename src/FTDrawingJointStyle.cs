/// <summary>
/// The ways drawn stroke segments can join: miter, round or bevel.
/// </summary>
public enum FTDrawingJointStyle
{
	MITER = 0,
	ROUND = 1,
	BEVEL = 2
}
