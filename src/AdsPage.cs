/*
 * Covers the screen with one black square slightly larger than the screen, keeping at most one
 * page in a static field; the static Update, polled each frame, removes it while the left mouse
 * button is held.
 */
using UnityEngine;

public class AdsPage : FContainer
{
    static AdsPage instance;
    public static void Clear()
    {
        if(instance!=null)
        {
           instance.RemoveAllChildren();
           instance.RemoveFromContainer();
           instance = null;
        }
    }
    public AdsPage()
    {
        Clear();
        instance = this;
       FSprite sprite =  CRShapeMaker.GetSquare((Futile.screen.width) + 10, (Futile.screen.height) + 10);
       sprite.color = Color.black;
       AddChild(sprite);
    }
    public static void Update()
    {
        if(Input.GetMouseButton(0))
        {
            Clear();
        }
    }
    public static bool Active()
    {
        if (instance != null) return true;
        return false;
    }
}
