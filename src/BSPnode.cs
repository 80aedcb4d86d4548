/*
 * Holds a rectangle with inclusive integer bounds, from startX to endX and from startY to endY,
 * that can cut itself in two. Each split call shrinks this node to one part and returns a new node
 * for the rest, with that node's parent pointing back here. The two-flag split picks the cut from
 * a random roll, the node's shape, the flags and a fixed minimum size, and may return null.
 * splitNoRandom obeys only the roll and the flags and also records the new piece in child. The
 * four-argument split takes minimum sizes from the caller and moves the cut off-centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class BSPnode
{
	public bool broken = false;
	public int startX;
	public int endX;
	public int startY;
	public int endY;

	/// <summary>
	/// Extents cached by set as right minus left, so they carry a sign; Width() and Height()
	/// instead compute absolute values from the current bounds.
	/// </summary>
	private int width;
	private int height;

	public BSPnode parent;
	public BSPnode child;

	public bool pathed = false;
	public int atlas;

	public bool locked = false;

	public bool isEntrance = false;
	public bool isExit = false;
	public List<int[]> exitSpots;

	/// <summary>
	/// Copies the bounds, broken, pathed, atlas and the parent reference only; child, locked, the
	/// entrance and exit flags and exitSpots are not copied, and the copy's cached width and height
	/// stay zero until a split refreshes them.
	/// </summary>
	public BSPnode GetCloneNode()
	{
		BSPnode copy = new BSPnode();
		copy.broken = this.broken;
		copy.startX = this.startX;
		copy.endX = this.endX;
		copy.startY = this.startY;
		copy.endY = this.endY;
		copy.parent = this.parent;
		copy.pathed = this.pathed;
		copy.atlas = this.atlas;
		return copy;
	}

	/// <summary>
	/// The list is created on first use, so exitSpots stays null on nodes that never got an exit;
	/// duplicate spots are added again.
	/// </summary>
	public void AddExit(int[] exit)
	{
		if(exitSpots == null)
		{
			exitSpots = new List<int[]>();
		}
		exitSpots.Add(exit);
	}

	/// <summary>
	/// Both ends are inclusive, so a node spanning 0..4 contains x = 4.
	/// </summary>
	public bool WithinBoundry(int xx, int yy)
	{
		if(xx >= startX && xx <= endX)
		{
			if(yy >= startY && yy <= endY)
			{
				return true;
			}
		}

		return false;
	}

	public int[] GetCenter()
	{
		// Integer division rounds down: startX 2 and endX 7 give Width 5 and a centre x of 2 + 2 =
		// 4.
		int mX = startX + (Width() / 2);
		int mY = startY + (Height() / 2);
		return new int[2] { mX, mY };
	}

	public void set(int leftX, int rightX, int topY, int bottomY)
	{
		width = rightX - leftX;
		height = bottomY - topY;

		startX = leftX;
		endX = rightX;
		startY = topY;
		endY = bottomY;
	}

	public int Width()
	{
		return Mathf.Abs(endX - startX);

	}

	public int Height()
	{
		return Mathf.Abs(endY - startY);

	}

	/// <summary>
	/// A chance of 5 or more cuts the x range into left and right pieces; anything lower cuts the y
	/// range.
	/// </summary>
	public BSPnode split(bool horizontal, bool vertical)
	{
		if(width == 0 && height == 0)
		{
			width = Width();
			height = Height();
		}

		BSPnode retNode = new BSPnode();

		int leftX = startX;
		int rightX = endX;
		int topY = startY;
		int bottomY = endY;

		int chance = Random.Range(0, 10);

		// Thin or strongly stretched nodes get cut across their long side: width 3 with height 8
		// forces a y cut.
		if(width <= 3 && height > 3)
		{
			chance = 0;
		}
		else if(width > 3 && height <= 3)
		{
			chance = 10;
		}
		else if(width*2 <= height)
		{
			chance = 0;
		}
		else if(height*2 <= width)
		{
			chance = 10;
		}

		//check the inputs
		if(horizontal == true)
		{
			chance = 10;
		}
		// The vertical flag wins over horizontal, and it also skips the size check; without it a
		// node narrower than 3 or shorter than 4 returns null and stays unchanged.
		if(vertical == true)
		{
			chance = 0;
		}
		else if(width < 3 || height < 4)
		{
			return null;
		}

		// This runs after the flags, so on any node that is not square the longer side decides the
		// cut even against horizontal or vertical; the roll only counts when width equals height.
		if(width > height)
		{
			chance = 10;
		}
		else if(height > width)
		{
			chance = 0;
		}

		if(chance >= 5)
		{
			// This node keeps the left part and the new node takes the rest: startX 0 and endX 10
			// give splitWidth 5, so this becomes 0..5 and the new node 6..10.
			int splitWidth = width/2;

			int nodeRightSideX = rightX;
			int nodeLeftSideX = rightX - splitWidth;
			this.set(leftX, nodeLeftSideX, topY, bottomY);

			retNode.set(nodeLeftSideX + 1, nodeRightSideX, topY, bottomY);
			retNode.parent = this;

		}
		else
		{
			// startY 0 and endY 9 give height 9 and splitHeight 4, so this becomes 0..5 and the
			// new node 6..9.
			int splitHeight = height/2;

			int nodeTopSideY = bottomY;
			int nodeBottomSideY = bottomY - splitHeight;

			this.set(leftX, rightX, topY, nodeBottomSideY);

			retNode.set(leftX, rightX, nodeBottomSideY + 1, nodeTopSideY);
			retNode.parent = this;
		}

		return retNode;
	}

	/// <summary>
	/// The roll still decides when neither flag is set, and no size check is made, so this always
	/// returns a new node, even for tiny rectangles.
	/// </summary>
	public BSPnode splitNoRandom(bool horizontal, bool vertical)
	{
		if(width == 0 && height == 0)
		{
			width = Width();
			height = Height();
		}

		BSPnode retNode = new BSPnode();

		int leftX = startX;
		int rightX = endX;
		int topY = startY;
		int bottomY = endY;

		int chance = Random.Range(0, 10);

		//check the inputs
		if(horizontal == true)
		{
			chance = 10;
		}
		if(vertical == true)
		{
			chance = 0;
		}

		if(chance >= 5)
		{
			int splitWidth = width/2;

			int nodeRightSideX = rightX;
			int nodeLeftSideX = rightX - splitWidth;
			this.set(leftX, nodeLeftSideX, topY, bottomY);

			retNode.set(nodeLeftSideX + 1, nodeRightSideX, topY, bottomY);
			retNode.parent = this;
			child = retNode;
		}
		else
		{
			int splitHeight = height/2;

			int nodeTopSideY = bottomY;
			int nodeBottomSideY = bottomY - splitHeight;

			this.set(leftX, rightX, topY, nodeBottomSideY);

			retNode.set(leftX, rightX, nodeBottomSideY + 1, nodeTopSideY);
			retNode.parent = this;
			child = retNode;
		}

		return retNode;
	}

	/// <summary>
	/// Pulls only the end edges inward, on both axes at once; the cached width and height set by
	/// set are left unchanged.
	/// </summary>
	public void ReduceEdge(int i)
	{
		endX = endX - i;
		endY = endY - i;
	}

	public bool InsideNode(int xx, int yy)
	{
		//check to see if within column range
		if(xx >= startX && xx <= endX)
		{
			//check to see if within rowrange
			if(yy >= startY && yy <= endY)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Reads the cached width and height without refreshing them, so it only sees extents that were
	/// given through set.
	/// </summary>
	public BSPnode split(bool horizontal, bool vertical, int minX, int minY)
	{
		BSPnode retNode = new BSPnode();

		int chance = Random.Range(0, 10);

		if(width <= 3 && height > 3)
		{
			chance = 0;
		}
		else if(width > 3 && height <= 3)
		{
			chance = 10;
		}
		else if(width*2 <= height)
		{
			chance = 0;
		}
		else if(height*2 <= width)
		{
			chance = 10;
		}

		//check the inputs
		if(horizontal == true)
		{
			chance = 10;
		}
		if(vertical == true)
		{
			chance = 0;
		}
		else if(width < minX || height < minY)
		{
			return null;
		}

		if(width > height)
		{
			chance = 10;
		}
		else if(height > width)
		{
			chance = 0;
		}

		if(chance >= 5) //split left to right
		{
			int splitWidth = width/2;
			// Halves larger than 3 are shifted by an integer from -quarter up to quarter minus
			// one: width 16 gives 8 plus an offset from -4 to 3, a cut size of 4 to 11.
			if(splitWidth > 3)
			{
				int quarterWidth = width/4;
				splitWidth += Random.Range(-quarterWidth, quarterWidth);
			}

			int nodeRightSideX = endX;
			int nodeLeftSideX = endX - splitWidth;
			this.set(startX, nodeLeftSideX, startY, endY);

			retNode.set(nodeLeftSideX + 1, nodeRightSideX, startY, endY);
			retNode.parent = this;

		}
		else
		{
			int splitHeight = height/2;
			if(splitHeight > 3)
			{
				int md = height/4;
				// Jitter needs splitHeight above 3, so height is at least 8 here and md is always
				// 2, giving an offset from -2 to 1.
				if(height > 6)
				{
					md = 2;
				}

				splitHeight += Random.Range(-md, md);
			}

			int nodeTopSideY = endY;
			int nodeBottomSideY = endY - splitHeight;

			this.set(startX, endX, startY, nodeBottomSideY);

			retNode.set(startX, endX, nodeBottomSideY + 1, nodeTopSideY);
			retNode.parent = this;
		}

		return retNode;
	}

}
