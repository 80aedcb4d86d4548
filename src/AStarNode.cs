/*
 * Search node for the int-grid pathfinder: a copied position, a parent link and costs, where h is
 * 26 per Manhattan step to the goal (3 across and 1 down gives 104) and addParent sets f = g + h.
 */
using UnityEngine;

public class AStarNode {

    public int[] position;
    public int f, g, h;
    public AStarNode parent;



    public void addParent(AStarNode t)
    {
        parent = t;
        g += t.g;
        f = g + h;


    }

    public void reAssignNode(int[] pos, int[] goal)
	{
		h = 0;
		f = 0;
		g = 0;
		
		int mathnum = Mathf.Abs(pos[0] - goal[0]) + Mathf.Abs(pos[1] - goal[1]);
		h = mathnum * 26;
		position = new int[2];
		position[0] = pos[0];
		position[1] = pos[1];
	}

	public AStarNode(int [] pos, int[] goal)
    {
		position = new int[2];
		position[0] = pos[0];
		position[1] = pos[1];
		int mathnum = Mathf.Abs(pos[0] - goal[0]) + Mathf.Abs(pos[1] - goal[1]);
		h = mathnum * 26;
	}

	
}
