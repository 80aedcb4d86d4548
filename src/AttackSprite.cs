/*
 * Holds a hidden attack sprite with a six-frame, non-looping animation and an optional shot
 * sprite. SetShot adds the shot to the active tile container and stores its target in miscVector.
 * Each Show call draws the given frame and moves the shot toward that target, removing it once
 * closer than 3 units. Hide resets the animation and drops any shot.
 */
using UnityEngine;
public class AttackSprite : CRObject
{
    CRAnimation anim;
    public CRObject shot;
    public string shotspr = "attack_shot";
    public bool showShot = false;
    public AttackSprite(string str) : base()
    {
        // Frame sprite names are the base string plus a number, starting at 1.
        SetSprite(str+"1");
        Hide();

        anim = new CRAnimation();
        anim.SetupAnimation(str, 6, false);
    }
    public void Hide()
    {
        isVisible = false;
        if (anim != null)
        {
            anim.ResetAnimation();
        }
        ClearSHot();
    }
    void ClearSHot()
    {
        if (shot != null)
        {
            shot.RemoveAllChildren();
            shot.RemoveFromContainer();
            shot = null;
        }
    }
    public void SetShot(Vector2 start,Vector2 end)
    {
        shot = new CRObject();
        shot.SetSprite(shotspr);
        shot.sortZ = 10f;
        TileManager.GetActiveContainer().AddChild(shot);
        shot.SetPosition(start);
        shot.miscVector = end;
    }
    public void Show(int frame)
    {
        anim.ForceAnimateAtIndex(this,frame);
        if(shot!=null)
        {
            CRMover.StraightLineBetweenTwoPoints(shot, shot.GetPosition(), shot.miscVector, 400, true);
                if (Vector2.Distance(shot.GetPosition(), shot.miscVector) < 3)
                {
                    ClearSHot();
                }

        }
    }
}
