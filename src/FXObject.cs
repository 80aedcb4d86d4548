/*
 * Plays a one-shot or looping sprite-sheet effect inside a container. A Call* method must run
 * first: it builds the sprite, loads frames named prefix plus 1 to n from the atlas, and sets the
 * step delay. Each animate call adds elapsed time in 60 fps frame units and advances one frame
 * whenever that total reaches speed. A non-repeating effect counts endAnimByFrame down and raises
 * isComplete once the count passes below zero. reset rewinds the same frames so the effect can be
 * replayed.
 */
using UnityEngine;

public class FXObject: FContainer
{

       
      /// <summary>
      /// Delay between frame steps, measured in 60 fps frames; 6 is about 0.1 s per frame.
      /// </summary>
      protected float speed=6.0f;
    public bool isComplete;
    
    protected FSprite sprite;
    
    public bool usesAdditive;
    public Vector2 goal;
    public int endAnimByFrame;
    /// <summary>
    /// Copy of the starting countdown, taken in setAnimation so that reset can restore
    /// endAnimByFrame.
    /// </summary>
    private int endAnimByFrameOrig;
    public Vector2 origin;
    /// <summary>
    /// When set, animate stretches the effect horizontally by the distance from origin to this
    /// object's position.
    /// </summary>
    public CRObject stretch;
    public int numFrames;
    public bool repeat;
    public float frameCount;
    public int frameIndex;

    private FAtlasElement[] frames;

    public FAtlasElement GetElement()
    {
        return sprite.element;
    }
    public void SetBasePosition(Vector2 v)
    {
        if (sprite != null)
        {
            sprite.SetPosition(v);
        }
    }
    public void SetShader(FShader shader)
    {
        sprite.shader = shader;
    }

    /// <summary>
    /// Needs a Call* method to have run first, since sprite and frames are null until setAnimation
    /// sets them.
    /// </summary>
    public void reset()
    {
        frameCount = 0;
        frameIndex = 0;
        x = 0;
        y = 0;
        sprite.element = frames[0];
        isComplete = false;
        endAnimByFrame = endAnimByFrameOrig;
    }
    public void SetSpeed(float f)
    {
        speed = f;
    }
    public void CallSplash()
    {
        setAnimation("fx_splash", 7, 1.0f);
        speed = 4;
    }
    public void CallMediumExplode()
    {
        setAnimation("fx_mediumexplode", 5, 1.0f);
        speed = 4f;
    }
    public void CallSmallExplode()
    {
        setAnimation("fx_smallexplode", 4, 1.0f);
        speed = 3.5f;
    }
    public void CallSparkle()
    {
        setAnimation("fx_sparkle", 5, 1.0f);
        speed = 4.5f;
    }
    public void CallOUtlineSparkle()
    {
        setAnimation("fx_osparkle", 5, 1.0f);
        speed = 4.5f;
    }
    public void CallOUtlineSkullSparkle()
    {
        setAnimation("fx_sparkleskull", 9, 1.0f);
        speed = 3.5f;
    }
    public void CallBlackGas()
    {
        setAnimation("fx_gas_black", 7, 1.0f);
        speed = 6;

    }
    public void CallWhiteGas()
    {
        setAnimation("fx_gas_white", 7, 1.0f);
        speed = 6;

    }
    public void CallBlessShield()
    {

        setAnimation("fx_blessshield", 7, 1.0f);

        speed = 6;
    }
    public void CallBlessSword()
    {
        setAnimation("fx_blesssword", 7, 1.0f);
        speed = 6;
    }
    public float Width()
    {

        return sprite.width;
    }
    public float Height()
    {

        return sprite.height;
    }
    public float getHeight()
    {

        return sprite.height;
    }
    public void animate()
    {
        if (stretch != null)
        {
            // The halfsize factors cancel, so scaleX is the distance times 0.0028: a distance of
            // 500 gives a scale of 1.4.
            float halfsize = (float)Width() / 100;
            float distance = Vector2.Distance(stretch.GetPosition(), origin) / halfsize;
            scaleX = distance * halfsize * 0.0028f;
        }
        
        if (frameCount >= speed)
        {

            // With 7 frames the countdown starts at 6. Six steps show frames 2 to 7. The seventh
            // step wraps the index to 0 but leaves the last frame visible unless repeat is on. The
            // step after that sets isComplete.
            if (endAnimByFrame > -1)
            {
                frameIndex = (frameIndex + 1) % numFrames;
                if (frameIndex != 0 || repeat)
                {
                    sprite.element = frames[frameIndex];
                }
               
                if (!repeat)
                {
                    endAnimByFrame--;
                }
            }
            else
            {
                if (!isComplete)
                {
                    isComplete = true;
                }

            }
            frameCount = 0;
        }
        // Scaling by deltaTime keeps the step rate the same at any frame rate.
        frameCount += (60 * Time.deltaTime);
        sprite.Redraw(false, false);
    }

    private void setAnimation(string ssprite, int framess, float a)
    {
        sprite = new FSprite(ssprite + "1");
        this.alpha = a;
        numFrames = framess;
        endAnimByFrame = framess - 1;
        endAnimByFrameOrig = framess - 1;

        frames = new FAtlasElement[framess];
        for (int i = 0; i < framess; i++)
        {
            int j = (i + 1);
            frames[i] = Futile.atlasManager.GetElementWithName(ssprite + j);
        }
        this.AddChild(sprite);
    }
    public void setColor(string color)
    {
        sprite.color = FNode.HexToColor(color);
    }
    public void setColor(Color color)
    {
        sprite.color = color;
    }
    public void setAlpha(float a)
    {
        sprite.alpha = a;
    }
}
