/*
 * Tracks current and maximum hit points, clamping every SetHealth and AddHealth result into
 * 0..maxHP. Because maxHP starts at 0, SetMaxHp has to run first, or any health value clamps to 0.
 */
using UnityEngine;

public class CRHealth : FNode
{

    int currentHP;
    int maxHP;

    public void SetHealth(int i)
    {
        currentHP = i;

        if (currentHP > maxHP)
        {
            currentHP = maxHP;
        }
        else if (currentHP < 0)
        {
            currentHP = 0;
        }
    }

    public int GetHealth()
    {
        return currentHP;
    }

    public int GetMaxHealth()
    {
        return maxHP;
    }

    public void AddHealth(int i)
    {
        currentHP += i;

        if (currentHP < 0)
        {
            currentHP = 0;
        }
        else if (currentHP > maxHP)
        {
            currentHP = maxHP;
        }
    }

    public void SetMaxHp(int i)
    {
        maxHP = i;
    }

    /// <summary>
    /// Zero counts as dead, so a fresh instance reports dead.
    /// </summary>
    public bool Dead()
    {
        if (currentHP <= 0)
        {
            return true;
        }

        return false;
    }

}
