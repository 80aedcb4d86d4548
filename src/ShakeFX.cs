/*
 * Jitters a container. After each span of more than 3 frames at 60 fps, it restores ogpos, offsets
 * x and y by a random amount within amt rounded up, and decrements counter.
 */
using UnityEngine;

public class ShakeFX : FNode
{
    public FContainer shaker;
    public Vector2 ogpos;
    public float amt;
    public float counter;
    float framecount;
    float speed = 3;

    public void Update()
    {
       
        if(framecount > speed)
        {
            shaker.SetPosition(ogpos);
            counter--;
            framecount = 0;
            shaker.x = Mathf.Ceil(shaker.x + Random.Range(-amt, amt));
            shaker.y = Mathf.Ceil(shaker.y + Random.Range(-amt, amt));
        }
        framecount += (60 * Time.deltaTime);
    }
}
