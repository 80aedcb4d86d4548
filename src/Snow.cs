/*
 * Snowflake that picks one of three sprites, a max speed from 40 to 69 and one of two colours at
 * random, then heads toward a goal while taking knockback.
 */
using UnityEngine;

public class Snow : CRMovementObject {
    public Snow(Vector2 goal)
    {
        int r = Random.Range(1, 4);
        SetSprite("snow" + r);
        SetMaxSpeed(Random.Range(40, 70));
        SetAccelleration(GetMaxSpeed());
        this.goalPosition = goal;
        r = Random.Range(0, 100);
        if (r < 50)
        {
            SetColor(FNode.HexToColor("f1ae6f"));
        }
        else
        {
            SetColor(FNode.HexToColor("fbd48f"));
        }
    }
    public void Update()
    {
        // While a horizontal knock is nonzero, the goal x follows the flake, so the flake keeps
        // the column the knock moved it to.
        if (GetKnockX() != 0) { this.goalPosition.x = this.x; }
        straightLineTOwardsPoint(goalPosition, GetPosition());
        ApplySpeedsToDesiredPosition();
        ApplyKnockback();
        SetAtDesiredPosition();
        DampenKnockback();
    }
}
