/*
 * Defines an InControl action set for one player, where the constructor creates four direction
 * actions, combines them into horizontal and vertical axes, and adds eight named button actions.
 */
using UnityEngine;
using InControl;

public class MyCharacterActions : PlayerActionSet
{
	public PlayerAction icleft;
	public PlayerAction icright;
	public PlayerAction icup;
	public PlayerAction icdown;

	public PlayerOneAxisAction horzMove;
	public PlayerOneAxisAction vertMove;

	public PlayerAction icx;
	public PlayerAction icy;
	public PlayerAction icb;
	public PlayerAction ica;
	public PlayerAction icstart;
	public PlayerAction icselect;
	public PlayerAction icL;
	public PlayerAction icR;

	public MyCharacterActions()
	{
		icleft = CreatePlayerAction ("move Left");
		icright = CreatePlayerAction ("move right");
		icup = CreatePlayerAction ("move up");
		icdown = CreatePlayerAction ("move down");
		// The first action is the negative side, so holding left gives -1 and right gives +1.
		horzMove = CreateOneAxisPlayerAction (icleft, icright);
		// Down is the negative side here, so vertMove reads +1 when up is held.
		vertMove = CreateOneAxisPlayerAction (icdown, icup);
		   
		icx = CreatePlayerAction ("X button");
		icy = CreatePlayerAction ("Y button");
		ica = CreatePlayerAction ("A button");
		icb = CreatePlayerAction ("B button");
		icstart = CreatePlayerAction ("Start button");
		icselect = CreatePlayerAction ("Select button");
		icL = CreatePlayerAction ("L button");
		icR = CreatePlayerAction ("R button");
	}
}
