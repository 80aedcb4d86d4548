/*
 * Plain data holder pairing a name, an integer value and a hit sprite string, with no behavior.
 */
using UnityEngine;

public class Armor
{
    public string name;
    public int value;
    public string hitSprite;
}
