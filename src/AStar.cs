/*
 * Finds a four-way path across a TileData grid with an A*-style search, and keeps a static list of
 * actors waiting on paths. GenerateTileDataBasedPaths builds a 0/1 block map, takes neighbours
 * from the map-based getSurroundingPointOfTile, checks visited tiles by coordinates, and walks
 * AStarNode parent links back from the goal to form its result. A second set of helpers reads the
 * lastData, openNodes and closedNodes fields instead of arguments, while IsActorPathing and
 * ClearActorFromPathing share pendingPaths.
 */
using System.Collections.Generic;
using UnityEngine;

public class AStar : FNode
{

	int[] start;
	int[] end;
	/// <summary>
	/// Read by the three-argument getSurroundingPointOfTile, IsDataOutOfBounds and IsDataWall, each
	/// of which calls lastData.GetLength, so it has to be non-null before any of them run.
	/// </summary>
	TileData[,] lastData;
	
	AStarNode currentNode;
	AStarNode potentialNode;
	
	
	List<AStarNode> openNodes;
	List<AStarNode> closedNodes;
	
	
	/// <summary>
	/// Static, so one list is shared by every AStar; it may be null, and both readers check for
	/// that.
	/// </summary>
	static List<CRActor> pendingPaths;

	/// <summary>
	/// Returns the tiles after the start up to and including the end, in walking order. Returns
	/// null when start and end match, when the start has no open neighbour, or when 3000 search
	/// passes go by without reaching the end. Both arrays need at least two entries.
	/// </summary>
	public List<int[]> GenerateTileDataBasedPaths(int[] _start, int[] _end, TileData[,] data)
    {
		// Only the start is clamped, and it is clamped in the caller's own array: on a 10x10 grid
		// (-3, 12) becomes (0, 9). An end that is blocked or outside the grid is never reached and
		// ends in the time-out null.
		if (_start[0] < 0)
		{
			_start[0] = 0;
		}
		else if (_start[0] >= data.GetLength(0))
		{
			_start[0] = data.GetLength(0) - 1;
		}

		if (_start[1] < 0)
		{
			_start[1] = 0;
		}
		else if (_start[1] >= data.GetLength(1))
		{
			_start[1] = data.GetLength(1) - 1;
		}

		int[,] pathmap = new int[data.GetLength(0),data.GetLength(1)];
		for (int i = 0; i < pathmap.GetLength(0); i++)
		{
			for (int j = 0; j < pathmap.GetLength(1); j++)
			{
				
				
				
				// collide, locked and swap all map to 1, which IsNodeDataWall treats as
				// impassable; the lastData helpers below block only collide.
				if (data[i, j].collide || data[i,j].locked || data[i,j].swap)
				{
					pathmap[i, j] = 1;
				}
				else
				{
					pathmap[i, j] = 0;
				}
			}
		}
	
		// Tested after clamping, so a start outside the grid that clamps onto the end also gets
		// null, not an empty list.
		if (_start[0] == _end[0] && _start[1] == _end[1])
        {
			return null;
		}
		
		List<int[]> fullPath = new List<int[]>();

		int[] starterPoint = new int[2];
		starterPoint[0] = _start[0];
		starterPoint[1] = _start[1];
		AStarNode starterNode = new AStarNode(starterPoint, _end);
		starterNode.f = starterNode.f + 1;
		
		List<int[]> newPoints = new List<int[]>();
		
		getSurroundingPointOfTile(newPoints,starterPoint,false,pathmap);
		
		
		
		
		List<AStarNode> openNodes = new List<AStarNode>();
		List<AStarNode> closedNodes = new List<AStarNode>();
		
		
		// First-ring nodes get no 25 step cost: addParent copies the start's g of 0, so each
		// starts with f equal to its h.
		for (int i = 0; i < newPoints.Count; i++)
		{
			AStarNode node = new AStarNode(newPoints[i],_end);
			node.addParent(starterNode);
			openNodes.Add(node);
		}
		
		
		closedNodes.Add(starterNode);
		AStarNode currentNode = null;
		int lowestVal = 999999999;
		
		// Strict < keeps the first of equal f values, in neighbour order up, down, right, left.
		foreach (AStarNode n in openNodes)
		{
			
			
			if (n.f < lowestVal)
			{
				lowestVal = n.f;
				currentNode = n;


			}
		}
		
		openNodes.Remove(currentNode);
		closedNodes.Add(currentNode);
		newPoints.Clear();
		
		// Reached when the start has no unblocked neighbour in the grid, since the empty open list
		// left currentNode null.
		if (currentNode == null)
		{
			return null;
		}

		bool reachedEnd = false;
		
		
		// This g is a pass counter, unrelated to node costs; the g == 2999 test below caps the
		// search at 3000 passes.
		for (int g = 0; g < 999999999; g++)
		{
			
			
			
			
			
			if (currentNode == null || currentNode.position == null ||  _end == null)
            {
				Debug.Log(newPoints.Count + " Lost current node");
				return null;
			}
			
			newPoints.Clear();
			if (currentNode.position[0] == _end[0] && currentNode.position[1] == _end[1])
			{
				//reached end;
				reachedEnd = true;
				break;
			}else
			{
				
				

				if (reachedEnd == false)
				{
					newPoints.Clear();
					getSurroundingPointOfTile(newPoints, currentNode.position, false,pathmap);

					for (int i = 0; i < newPoints.Count; i++)
					{
						AStarNode potentialNode = new AStarNode(newPoints[i], _end);
						if (!TiledataAlreadyInClosedList(potentialNode, closedNodes))
                        {
							if (TiledataAlreadyInOpenList(potentialNode, openNodes) == false)
							{
								// g ends as the parent's g plus 25, so a tile two steps out gets
								// 25 and one three steps out gets 50; f is set inside addParent
								// before the 25 is added.
								potentialNode.addParent(currentNode);
								potentialNode.g += 25;
								openNodes.Add(potentialNode);

							}
							else
							{
								foreach (AStarNode node in openNodes)
								{
									if (node.position[0] == potentialNode.position[0] && node.position[1] == potentialNode.position[1])
									{
										AStarNode potentialReplacement = new AStarNode(node.position, _end);
										potentialReplacement.addParent(currentNode);
										potentialReplacement.g = potentialReplacement.g + 25;


										// Both f values were set in addParent before their 25, and
										// h is the same for one tile, so this compares
										// currentNode.g with the g of the node's present parent.
										if (potentialReplacement.f < node.f)
										{
											// reAssignNode clears f, g and h and recomputes h but
											// keeps parent, so the addParent that follows relinks
											// and reprices the node.
											node.reAssignNode(newPoints[i], _end);
											node.addParent(currentNode);
											node.g += 25;
										}
										


										break;
									}
								}
							}
						}
					}

					lowestVal = 999999999;
					AStarNode tempNode;
					tempNode = null;
					for (int i = 0; i < openNodes.Count; i++)
					{
						// <= lets the last of equal-f nodes win, unlike the strict < of the first
						// pick, so ties go to the most recently added tile.
						if (openNodes[i].f <= lowestVal)
						{
							lowestVal = openNodes[i].f;

							tempNode = openNodes[i];

						}
					}

					// With an empty open list currentNode stays the same, later passes find
					// nothing new, and the loop runs on to the time-out.
					if (tempNode != null)
					{
						currentNode = tempNode;

						openNodes.Remove(currentNode);
						closedNodes.Add(currentNode);
					}
				}
			}
				
				
				
			//rejects really bad paths
			if (g == 2999)
			{
				Debug.Log("time out");
				return null;
				
				
			}
			
		}
		
		if (reachedEnd)
		{
			// Walks back from the goal and stops before the start node. From (0,0) to (2,0) on
			// open ground: (2,0) goes in, then (1,0), whose parent is the start, giving
			// [(1,0),(2,0)]. Entries are the nodes' own position arrays.
			for (int g = 0; g < 9999; g++)
			{
				
				fullPath.Insert(0,currentNode.position);
				
				if (currentNode.parent == null)
				{
					break;
				}

				if (currentNode.parent.parent == null)
				{
					break;
				}
				
				currentNode = currentNode.parent;



			}

			return fullPath;

		}
		Debug.Log("somehow didn't sender the path null");
		return null;

	}

	/// <summary>
	/// Appends without clearing up to four in-grid, unblocked neighbours, in the order y+1, y-1,
	/// x+1, x-1, each as a new array. ignoreWalls skips the block test but not the bounds test. A
	/// null map adds nothing.
	/// </summary>
	public void getSurroundingPointOfTile(List<int[]> points, int[] point, bool ignoreWalls, int[,] data)
	{
		if (data == null)
        {
			return;
        }
		int[] up = new int[2];
		int[] down = new int[2];
		int[] right = new int[2];
		int[] left = new int[2];

		up[0] = point[0];
		up[1] = point[1] + 1;
		
		
		down[0] = point[0];
		down[1] = point[1] - 1;
		
		right[0] = point[0] + 1;
		right[1] = point[1];
		
		left[0] = point[0] - 1;
		left[1] = point[1];	

		if (up[0] >= 0 && up[1] >= 0 && up[0] < data.GetLength(0) && up[1] < data.GetLength(1) && (!IsNodeDataWall(up[0],up[1], data) || ignoreWalls))
		{
			points.Add(up);
		}


		if (down[0] >= 0 && down[1] >= 0 && down[0] < data.GetLength(0) && down[1] < data.GetLength(1) && (!IsNodeDataWall(down[0],down[1], data) || ignoreWalls))
		{
			points.Add(down);
		}


		if (right[0] >= 0 && right[1] >= 0 && right[0] < data.GetLength(0) && right[1] < data.GetLength(1) &&
		    (!IsNodeDataWall(right[0],right[1], data) || ignoreWalls))
		{
			points.Add(right);
		}


		if (left[0] >= 0 && left[1] >= 0 && left[0] < data.GetLength(0) && left[1] < data.GetLength(1) && (!IsNodeDataWall(left[0],left[1], data) || ignoreWalls))
		{
			points.Add(left);
		}
		
		

	}

	/// <summary>
	/// Matches by coordinates, not by reference, since every expansion builds fresh AStarNode
	/// objects for the same tiles.
	/// </summary>
	private static bool TiledataAlreadyInOpenList(AStarNode node, List<AStarNode> altopenNodes)
    {
		foreach (AStarNode n in altopenNodes)
		{
			if (n.position[0] == node.position[0] && n.position[1] == node.position[1])
			{
				return true;
			}
		}
		return false;
	}

	
	private static bool TiledataAlreadyInClosedList(AStarNode node, List<AStarNode> altclosedNodes)
    {
		foreach (AStarNode n in altclosedNodes)
		{
			if (n.position[0] == node.position[0] && n.position[1] == node.position[1])
			{
				return true;
			}
		}
		return false;
	}

	
	/// <summary>
	/// A cell equal to Vector2.zero counts as absent; the remaining in-grid neighbours come back in
	/// a new list in up, down, right, left order.
	/// </summary>
	static List<int[]> AltGetSurroundingPoints(int[] start, Vector2[,] points)
    {

		List<int[]> array = new List<int[]>();


		int[] up = new int[2];
		int[] down = new int[2];
		int[] right = new int[2];
		int[] left = new int[2];
		
		up[0] = start[0];
		up[1] = start[1] + 1;
		
		
		down[0] = start[0];
		down[1] = start[1] - 1;
		
		right[0] = start[0] + 1;
		right[1] = start[1];
		
		left[0] = start[0] - 1;
		left[1] = start[1];
        

        
		if (up[0] >= 0 && up[1] >= 0 && up[0] < points.GetLength(0) && up[1] < points.GetLength(1) && points[up[0],up[1] ] != Vector2.zero)
			array.Add(up);


		
		if (down[0] >= 0 && down[1] >= 0 && down[0] < points.GetLength(0) && down[1] < points.GetLength(1) && points[down[0],down[1] ] != Vector2.zero)
		
			array.Add(down);


		
		if (right[0] >= 0 && right[1] >= 0 && right[0] < points.GetLength(0) && right[1] < points.GetLength(1) && points[right[0],right[1] ] != Vector2.zero)
		
			array.Add(right);


		
		if (left[0] >= 0 && left[1] >= 0 && left[0] < points.GetLength(0) && left[1] < points.GetLength(1) && points[left[0],left[1] ] != Vector2.zero)
		
			array.Add(left);
		

		return array;
	}

	/// <summary>
	/// Linear scan for the index nearest starter; strict &lt; keeps the earliest tie in x-then-y
	/// order, and an empty grid returns [0,0].
	/// </summary>
	static int[] GetStarterpointPos(Vector2 v, Vector2[,] points, Vector2 starter)
	{
		int[] start = new int[2];
		for (int x = 0; x < points.GetLength(0); x++)
		{
			for (int y = 0; y < points.GetLength(1); y++)
			{
				if (Vector2.Distance(points[x, y],starter) < Vector2.Distance(points[start[0], start[1]],starter))
				{
					start[0] = x;
					start[1] = y;
					
				}
				
			}
		}
		return start;
	}

	/// <summary>
	/// Removes only the first match; thinking is set false even when the actor was never listed or
	/// the list is null.
	/// </summary>
	static void ClearActorFromPathing(CRActor a)
	{
		if (pendingPaths != null)
		{

			for (int i = 0; i < pendingPaths.Count; i++)
			{
				if (pendingPaths[i] == a)
				{
					pendingPaths.RemoveAt(i);
					break;
				}
			}
		}

		a.thinking = false;
	
	}
	
	
	public static bool IsActorPathing(CRActor a)
	{
		
		if (pendingPaths != null)
		{
			if (pendingPaths.Count > 0)
			{
				for (int i = 0; i < pendingPaths.Count; i++)
				{
					if (pendingPaths[i] == a)
					{
						return true;
					}
				}
			}
		}

		return false;
	}
	
	
	/// <summary>
	/// Unity's Vector2 == allows a small tolerance, so nearly equal positions count as a match.
	/// </summary>
	static bool altisAlreadyInOpenList(AltAStarNode node, List<AltAStarNode> altopenNodes)
    {
		foreach (AltAStarNode n in altopenNodes)
		{
			if (n.position == node.position)
			{
				return true;
			}
		}
		return false;
	}

	static bool altisAlreadyInClosedList(AltAStarNode node, List<AltAStarNode> altclosedNodes)
    {
		foreach (AltAStarNode n in altclosedNodes)
		{
			if (n.position == node.position)
			{
				return true;
			}
		}
		return false;
	}

	bool isAlreadyInOpenList(AStarNode node)
	{
		foreach (AStarNode n in openNodes)
		{
			if (n.position[0] == node.position[0] && n.position[1] == node.position[1])
			{
				return true;
			}
		}
		return false;
	}

	bool isAlreadyInClosedList(AStarNode node)
	{
		foreach (AStarNode n in closedNodes)
		{
			if (n.position[0] == node.position[0] && n.position[1] == node.position[1])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same walk as the map-based overload, but bounds and blocks come from lastData, where only
	/// collide blocks.
	/// </summary>
	public void getSurroundingPointOfTile(List<int[]> points, int[] point, bool ignoreWalls)
	{
		


		int[] up = new int[2];
		int[] down = new int[2];
		int[] right = new int[2];
		int[] left = new int[2];

		up[0] = point[0];
		up[1] = point[1] + 1;
		
		
		down[0] = point[0];
		down[1] = point[1] - 1;
		
		right[0] = point[0] + 1;
		right[1] = point[1];
		
		left[0] = point[0] - 1;
		left[1] = point[1];	

		if (up[0] >= 0 && up[1] >= 0 && up[0] < lastData.GetLength(0) && up[1] < lastData.GetLength(1) && (!IsDataWall(up[0],up[1]) || ignoreWalls))
		{
			points.Add(up);
		}


		if (down[0] >= 0 && down[1] >= 0 && down[0] < lastData.GetLength(0) && down[1] < lastData.GetLength(1) && (!IsDataWall(down[0],down[1]) || ignoreWalls))
		{
			points.Add(down);
		}


		if (right[0] >= 0 && right[1] >= 0 && right[0] < lastData.GetLength(0) && right[1] < lastData.GetLength(1) && (!IsDataWall(right[0],right[1]) || ignoreWalls))
		{
			points.Add(right);
		}


		if (left[0] >= 0 && left[1] >= 0 && left[0] < lastData.GetLength(0) && left[1] < lastData.GetLength(1) && (!IsDataWall(left[0],left[1]) || ignoreWalls))
		{
			points.Add(left);
		}
		
		

	}
	
	private bool IsNodeDataWall(int xx, int yy, int[,] data)
    {
		if (xx < 0 || yy < 0 || xx >= data.GetLength(0) || yy >= data.GetLength(1))
		{
			return true;
		}
		
		if (data[xx,yy] == 1)
		{
			return true;
		}

		return false;
	}

	
	private bool IsDataOutOfBounds(int xx, int yy)
    {
		if (xx < 0 || yy < 0 || xx >= lastData.GetLength(0) || yy >= lastData.GetLength(1))
		{
			return true;
		}
		return false;
	}
	public bool IsDataWall(int xx, int yy)
    {
		

		if (IsDataOutOfBounds(xx,yy)){
			return true;
		}
		if (lastData[xx,yy].collide)
		{
			return true;
		}

		return false;
	}
	
	
}
