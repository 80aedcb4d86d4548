/// <summary>
/// The end-cap shapes for drawn strokes, numbered from zero to four.
/// </summary>
public enum FTDrawingCapStyle
{
	NONE = 0,
	ROUND = 1,
	SQUARE = 2,
	TRIANGLE = 3,
	ARROW = 4
}
