/*
 * Four-frame smoke puff that drifts from startpoint toward the point direction. It moves speed
 * units per update call, with no deltaTime scaling, and sets isComplete once its frames have
 * played.
 */
using UnityEngine;

public class SmokeFX : CRObject
{
    public int frameCount;
    public int frameIndex = -1;
    public int numFrames = 4;
    public int endAnimByFrame = 3;

    private FAtlasElement[] frames;
    public bool isComplete;
    public float speed = 1.0f;
    public Vector2 startpoint;
    public Vector2 direction;

    public SmokeFX()
    {
        frames = new FAtlasElement[4];
        SetSprite("fx_smoke1");
        int f = Random.Range(0, 100);
        // Random.Range(0, 100) yields 0 to 99, so 51 to 99 give 1 and leave the sprite unflipped,
        // while 0 to 50 mirror it.
        if (f > 50) { f = 1; } else { f = -1; }
        this.scaleX = (float)f;
        f = Random.Range(0, 100);
        if (f > 50) { f = 1; } else { f = -1; }
        this.scaleY = (float)f;
        for (int i = 0; i < 4; i++)
        {
            int j = (i + 1);
            frames[i] = Futile.atlasManager.GetElementWithName("fx_smoke" + j);
        }
    }
    public void update()
    {
        animate();

        float angle = 0;

       
        // direction is a target point, not a vector; the heading comes from its offset from
        // startpoint.
        float anglePointGood = Mathf.Atan2(this.direction.y - startpoint.y, this.direction.x - startpoint.x);

        angle = anglePointGood;

        float xmovement = Mathf.Cos(angle) * this.speed;
        float ymovement = Mathf.Sin(angle) * this.speed;

        this.x += xmovement;
        this.y += ymovement;

    }

    public void animate()
    {
        // Steps on every sixth call, starting with the first. Calls 0, 6, 12 and 18 show fx_smoke1
        // to fx_smoke4, and call 24 sets isComplete.
        if (frameCount % 6 == 0)
        {
            if (endAnimByFrame > -1)
            {
                frameIndex = (frameIndex + 1) % numFrames;
                SetElement(frames[frameIndex]);

                endAnimByFrame--;
            }
            else
            {
                if (!isComplete)
                {
                    isComplete = true;
                }

            }
            
        }
        frameCount++;
    }
}
