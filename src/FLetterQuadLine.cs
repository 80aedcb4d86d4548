/*
 * Groups one text line's letter quads with its bounds and letter count.
 */
using UnityEngine;
public struct FLetterQuadLine
{
	public Rect bounds;
	public int letterCount;
	public FLetterQuad[] quads;
}
