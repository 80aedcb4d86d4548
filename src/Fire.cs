/*
 * Loops a six-frame fire animation with its own light, which Update keeps at the fire's grid
 * position. Every 1 to 1.8 seconds it may mirror the sprite, change the animation speed, jump to a
 * random frame, or reset the light's power.
 */
using UnityEngine;

public class Fire :  CRObject
{
    public LightSource light;
    CRAnimation anim;
    float randomize = 1.6f;
    int originalSource = 0;
    public Fire() : base()
    {
        SetSprite("fire1");
        light = new LightSource();
        gamePosition = new int[2];
        light.power = 5;
        anim = new CRAnimation();
        anim.SetupAnimation("fire", 6, true);
        anim.speed = Random.Range(3, 8);
    }
    public void Update()
    {
        anim.RunAnimation(this);
        light.trackedPosition[0] = gamePosition[0];light.trackedPosition[1] = gamePosition[1];
        // The first Update records the light's starting power, so each flicker is measured from
        // that base and does not drift.
        if(originalSource == 0)
        {
            originalSource = light.power;
        }
        randomize -= Time.deltaTime;
        if(randomize <=0)
        {
            randomize = Random.Range(1f, 1.8f);
            if (Random.Range(0, 100) > 33)
            {
                scaleX *= -1;
            }
            if (Random.Range(0, 100) > 66)
            {
                anim.speed = Random.Range(3, 8);
            }
            if (Random.Range(0, 100) > 75)
            {
                anim.RunAnimationAtIndex(this,Random.Range(0, 6));

            }
            if (Random.Range(0, 100) < 50)
            {
                light.power = originalSource;
                // Integer Random.Range excludes its upper bound, so this adds -1, 0 or 1 to the
                // base power.
                light.power += Random.Range(-1, 2);
            }
        }
    }
}
