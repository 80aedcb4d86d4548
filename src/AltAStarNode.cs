/*
 * Vector2 counterpart of AStarNode: the Manhattan distance is truncated to int before the multiply
 * by 26, so 2.7 gives 52, and arrayPos keeps the caller's array rather than a copy.
 */
using UnityEngine;

public class AltAStarNode {

    public Vector2 position;
    public int f, g, h;
    public int heightLevel;
    public int[] arrayPos;
    public AltAStarNode parent;



    public void addParent(AltAStarNode t)
    {
        parent = t;
        g += t.g;
        f = g + h;


    }
    
    public void reAssignNode(Vector2 pos, Vector2 goal, int[] aPos)
	{
		h = 0;
		f = 0;
		g = 0;
		
		int mathnum = (int)(Mathf.Abs(pos.x - goal.x) + Mathf.Abs(pos.y - goal.y));
		h = mathnum * 26;
		position = pos;
		arrayPos = aPos;
	}

	public AltAStarNode(Vector2 pos, Vector2 goal, int [] aPos)
    {
		h = 0;
		f = 0;
		g = 0;
		int mathnum = (int)(Mathf.Abs(pos.x - goal.x) + Mathf.Abs(pos.y - goal.y));
		h = mathnum * 26;
		position = pos;
		arrayPos = aPos;
	}

	
}
