/*
 * Counts timer down by 6 per second and sets done once it reaches zero or below.
 */
using UnityEngine;

public class FlashObject : FNode
{
   public CRObject parentObject;
   public float timer;
    public bool done;
    public Color previousColor;
    public FShader prevShader;
    public void Update()
    {
        timer -= 6 * Time.deltaTime;
        if(timer <= 0)
        {
            done = true;
        }
    }
}
