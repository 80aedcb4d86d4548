/*
 * Item is a display object that holds shop and pickup data: flags for its kind, an optional weapon
 * or armor, and text labels drawn above its sprite (name) and below it (price). Whether the price
 * label exists is what marks the item as needing purchase.
 */
using UnityEngine;

public class Item : CRObject
{
	public CRAnimation miscAnim;

	public CRObject effectObject;

	public string spawn;

	public string name;

	public int value;

	public int invulerableFrames;

	public OutLinedLabel label;

	public OutLinedLabel clabel;

	public bool CONSUMED;

	public int cost;

	public bool autoPickup;

	public bool special;

	protected Weapon weapon;

	protected Armor armor;

	public bool isMoney;

	public bool isHeal;

	public bool isRandom;

	public bool isKey;

	public bool isOrb;

	public bool isPotion;

	public bool boostHP;

	public bool boostAttack;

	public bool MustBePurchased()
	{
		// Purchase status depends only on PopCostLabel having run and ClearLabel not having
		// cleared it since.
		if (clabel != null)
		{
			return true;
		}
		return false;
	}

	public void SetWeapon(Weapon w)
	{
		weapon = w;
	}

	public Weapon GetWeapon()
	{
		return weapon;
	}

	public void SetArmor(Armor a)
	{
		armor = a;
	}

	public Armor GetArmor()
	{
		return armor;
	}

	public Item()
	{
		gamePosition = new int[2];
	}

	public void PopLabel()
	{
		label = new OutLinedLabel("munro", name);
		// Centring the label half its own height above the sprite's top edge puts its bottom edge
		// on that top edge.
		label.y = height / 2f + label.height / 2f;
		AddChild(label);
	}

	public void PopCostLabel()
	{
		clabel = new OutLinedLabel("munro", "$" + cost);
		// This mirrors PopLabel: the price label's top edge sits on the sprite's bottom edge.
		clabel.y = 0f - height / 2f - clabel.height / 2f;
		AddChild(clabel);
	}

	public void ClearLabel()
	{
		if (label != null)
		{
			label.RemoveAllChildren();
			label.RemoveFromContainer();
			label = null;
		}
		if (clabel != null)
		{
			clabel.RemoveAllChildren();
			clabel.RemoveFromContainer();
			clabel = null;
		}
	}
}
