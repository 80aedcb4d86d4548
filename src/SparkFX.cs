/*
 * Spark that travels from start toward end, rotated along that line, and fades from white to
 * orange. It begins hidden, and its first frame step makes it visible.
 */
using UnityEngine;

public class SparkFX : CRMovementObject
{
    public float framecount;   
    public float speed = 3;
    private int frame = -1;
    public bool complete;
    private Vector2 origin;
    private Vector2 destination;
    public SparkFX(Vector2 start, Vector2 end)
    {
        origin = start;
        destination = end;
        SetBaseRotation(getAngle(origin, destination));
        SetMaxSpeed(70);
        SetAccelleration(70);
        scale = 1.2f;
        SetSprite("fx_spark");
        SetPosition(start);
        SetDesiredPosition(start);
        this.alpha = 0;
    }
    public void Update()
    {
        straightLineTOwardsPoint(origin,destination);
        ApplySpeedsToDesiredPosition();
        SetAtDesiredPosition();
        if(framecount > speed)
        {
           frame++;
           UpdateByFrame();
            framecount = 0;
        }
        // At 40 units per second a step needs just over 0.075 s, so complete comes after at least
        // 0.45 s.
        framecount += (40 * Time.deltaTime);
    }
    public void UpdateByFrame()
    {
        if(frame == 0)
        {
            SetColor(FNode.HexToColor("ffffff"));
            this.alpha = 1.0f;
            scale = 1.2f;
        }
       
        else if(frame == 1)
        {
            this.alpha = 1.0f;
            scale = 1.1f;
        }
        else if (frame == 2)
        {
            SetColor(FNode.HexToColor("df7126"));
            this.alpha = 0.6f;
            scale = 1f;
        }
        else if (frame == 3)
        {
            this.alpha = 0.2f;
            scale = 0.8f;
        }
        else if (frame > 4)
        {
            // Frame 4 changes nothing; frame 5 is the first step that hides the spark and sets
            // complete.
            complete = true;
            this.alpha = 0f;
        }
    }

}
