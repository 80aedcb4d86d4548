/*
 * Short-lived square particle that heads toward a direction point and fades from full alpha to
 * zero over a lifetime given in seconds. Done reports when that lifetime has run out.
 */
using UnityEngine;

public class Fleck : CRMovementObject {
    float cooldown;
    float cooldownOG = 0.1f;
    Vector2 origin;
    public Fleck(int size,float length,Vector2 direction,Vector2 start,float spd,Color color)
    {
        origin = start;
        goalPosition = direction;
        cooldownOG = length;
        cooldown = length;
        SetMaxSpeed(spd);
        SetAccelleration(spd);
        FSprite s = CRShapeMaker.GetSquare(1f,1f);
        AddChild(s);
        AddChild(s);
        this.width = s.width;
        this.height = s.height;
        s.color = color;
        SetPosition(start);
        SetDesiredPosition(start);
    }
    public bool Done()
    {
        if(cooldown <= 0)
        {
            return true;
        }
        return false;
    }
    public void Update()
    {
        cooldown -= Time.deltaTime;
       
        straightLineTOwardsPoint(goalPosition, origin);
        ApplySpeedsToDesiredPosition();
        SetAtDesiredPosition();
        // Alpha works out to remaining time over total lifetime: a length of 0.5 with 0.25 left
        // gives 0.5.
        float t = 100 / cooldownOG;
        float tNow = cooldown * t;
        tNow *= 0.01f;
        this.alpha = tNow;        
    }
}
