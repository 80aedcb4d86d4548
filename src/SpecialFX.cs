/*
 * Keeps the game's short-lived visual effects in static lists and advances them each time updater
 * is called. These effects include sparks, smoke, flecks, snow, clouds, emotes, colour flashes,
 * container shakes, moving objects, fades and floating text. Static Add and Generate methods build
 * or register an effect, usually parent it to a given container or to TileManager's active
 * container, and append it to its list. updateAnimations then steps each effect and drops it once
 * its own finished test passes. For lists walked with foreach, the drop is deferred to
 * removeFinishedAnimations. The constructor creates most lists, so an instance must exist before
 * methods that append without a null check; updater creates one if none exists.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class SpecialFX : FContainer
{
    /// <summary>
    /// Seconds left before the darkening overlay is cleared. It is counted down only while
    /// positive, so zero means no timed clear is pending.
    /// </summary>
    public static float blurClearTimer;
    /// <summary>
    /// Set once DarkenScreen has placed its overlay and reset by ClearBlur.
    /// </summary>
    public static bool blurComplete;

    /// <summary>
    /// The stage-level container that holds the darkening overlay; it is null whenever no overlay
    /// is shown.
    /// </summary>
    public static FContainer cc;
    private static List<FXObject> activeAnimations;
    /// <summary>
    /// Filled while the foreach over activeAnimations runs; removeFinishedAnimations does the
    /// actual removal and then empties it.
    /// </summary>
    private static List<FXObject> finishedAnimation;
    private static List<SmokeFX> activeSmoke;
    private static List<SmokeFX> finishedSmoke;
    private static List<FSprite> blurs;
    private static List<TextFX> activeLabels;
    private static List<TextFX> finishedLabels;
    private static List<ShakeFX> shakeAnimations;
    private static List<FlashObject> flashers;
    private static List<Emote> emotes;
    private static List<SparkFX> sparks;
    private static List<DeathGasFX> deathFX;
    private static List<Fleck> flecks;
    /// <summary>
    /// The constructor does not create this list; AddBlood creates it on first use.
    /// </summary>
    static List<BloodEffect> blood;
    private static List<DeathEffect> deaths;
    private static List<ExplosionEffect> explodeffect;
    public static List<CRObject> moveers;
    static List<StarEffect> stars;
    /// <summary>
    /// updater caps this at 0.25; this class does not read it otherwise.
    /// </summary>
    public static float pause;

    /// <summary>
    /// The single effects layer. It is used to start DarkenScreen as a coroutine and is handed out
    /// by getSpecialEffectLayerAsFContainer.
    /// </summary>
    private static SpecialFX instance;
    static List<Blur> blurTrails;
    static List<Snow> snow;
    static List<FSprite> blurSprites;
    static List<Cloud> clouds;
    /// <summary>
    /// A full-screen sprite that loses two alpha per second. From 1 it is gone after half a second,
    /// and it is then detached and set to null.
    /// </summary>
    public static FSprite screen;
    public static float zoom;
    /// <summary>
    /// Objects timed out through their miscCounter; see FadeObject for the expiry rule.
    /// </summary>
    public static List<CRObject> fadeObject;
    public static List<CRObject> fadeinObject;

    /// <summary>
    /// Fades out at the same rate as screen, then is detached, emptied and set to null.
    /// </summary>
    public static FContainer fadeContainer;
    
    /// <summary>
    /// Replaces the shared lists with new empty ones, so building a second instance discards
    /// effects still tracked in them. blood is left as it was.
    /// </summary>
    public SpecialFX()
    {
        moveers = new List<CRObject>();
        fadeinObject = new List<CRObject>();
        flecks = new List<Fleck>();
        stars = new List<StarEffect>();
        activeAnimations = new List<FXObject>();
        finishedAnimation = new List<FXObject>();
        activeLabels = new List<TextFX>();
        finishedLabels = new List<TextFX>();
        activeSmoke = new List<SmokeFX>();
        finishedSmoke = new List<SmokeFX>();
        shakeAnimations = new List<ShakeFX>();
        flashers = new List<FlashObject>();
        sparks = new List<SparkFX>();
        deathFX = new List<DeathGasFX>();
        deaths = new List<DeathEffect>();
        emotes = new List<Emote>();
        fadeObject = new List<CRObject>();
        explodeffect = new List<ExplosionEffect>();
        blurTrails = new List<Blur>();
        snow = new List<Snow>();
        clouds = new List<Cloud>();
        instance = this;
         blurs = new List<FSprite>();
    }

    /// <summary>
    /// Detaches and empties clouds, fade-out objects, flecks and snow immediately, without waiting
    /// for them to finish; the other effect lists keep running.
    /// </summary>
    public static void ClearDustAndStuff()
    {
        if (clouds != null)
        {
            for(int i = 0; i < clouds.Count;i ++)
            {
                clouds[i].RemoveAllChildren();
                clouds[i].RemoveFromContainer();
            }
            clouds.Clear();
        }

        if(fadeObject != null)
        {
            for (int i = 0; i < fadeObject.Count; i ++)
            {
                fadeObject[i].RemoveAllChildren();
                fadeObject[i].RemoveFromContainer();
            }
            fadeObject.Clear();
        }


        if(flecks != null)
        {
            for(int i = 0; i < flecks.Count; i ++)
            {
                flecks[i].RemoveAllChildren();
                flecks[i].RemoveFromContainer();
            }
            flecks.Clear();
        }

        if(snow != null)
        {
            for(int i = 0; i < snow.Count; i ++)
            {
                snow[i].RemoveAllChildren();
                snow[i].RemoveFromContainer();
            }
            snow.Clear();
        }
    }

    public static void AddBlood(Vector2 start , Vector2 direction, float spd)
    {
        // Maximum speed is thirty times spd and acceleration is set equal to it, so spd 2 gives 60
        // for both. The current and desired positions both start at start.
        BloodEffect b = new BloodEffect();
        b.SetMaxSpeed(spd * 30);
        b.SetAccelleration(b.GetMaxSpeed());
        b.goal = direction;
        b.SetPosition(start);
        b.SetDesiredPosition(start);
        TileManager.GetActiveContainer().AddChild(b);
        if (blood == null)
        {
            blood = new List<BloodEffect>();
        }
        blood.Add(b);
    }

    /// <summary>
    /// Parents the fleck to a container the caller chooses and uses sortZ 6. The other overload
    /// uses the active tile container and a far larger sortZ.
    /// </summary>
    public static void AddFleck(int size, Vector2 start, Vector2 direction, float length, float speed, Color color, FContainer container)
    {
        if(flecks == null)
        {
            flecks = new List<Fleck>();
        }
        Fleck f = new Fleck(size, length, direction, start, speed, color);
        container.AddChild(f);
        f.sortZ = 6;
        flecks.Add(f);
    }
    
    public static void AddFleck(int size, Vector2 start, Vector2 direction, float length, float speed, Color color)
    {
        if(flecks == null)
        {
            flecks = new List<Fleck>();
        }
        Fleck f = new Fleck(size, length, direction, start, speed, color);
        TileManager.GetActiveContainer().AddChild(f);
        f.sortZ = 999999999;
        flecks.Add(f);
    }
    
    /// <summary>
    /// Returns the cloud so the caller can configure it. It stays tracked until Done reports true
    /// or ClearDustAndStuff runs.
    /// </summary>
    public static Cloud AddCloud(FContainer cont)
    {
        if (clouds == null)
        {
            clouds = new List<Cloud>();
        }
        Cloud c = new Cloud();
        cont.AddChild(c);
        c.sortZ = 99999;
        clouds.Add(c);
        return c;
    }

    public static void AddSnowflake()
    {
        // Spawns relative to the actor at index 0, first raising each axis to at least half a
        // screen. For example, (100, 50) on a 480x320 screen becomes (240, 160), before a random
        // offset of up to one screen size is added on each axis.
        Vector2 pos = ActorManager.getActorAtIndex(0).GetPosition();
        if (pos.x < Futile.screen.halfWidth)
        {
            pos.x = Futile.screen.halfWidth;
        }
        if (pos.y < Futile.screen.halfHeight)
        {
            pos.y = Futile.screen.halfHeight;
        }
        pos.x += UnityEngine.Random.Range(-Futile.screen.width, Futile.screen.width);
        pos.y += UnityEngine.Random.Range(-Futile.screen.height, Futile.screen.height);
        Snow s = new Snow(pos);
        s.x = pos.x;
        // y is then replaced by half a screen above actor 0, and x moves left by up to one more
        // screen width, so the final placement differs from the pos given to Snow.
        s.y = ActorManager.getActorAtIndex(0).y + Futile.screen.halfHeight;
        s.x -= UnityEngine.Random.Range(0,Futile.screen.width);
        s.SetDesiredPosition(s.GetPosition());
        TileManager.GetActiveContainer().AddChild(s);
        s.sortZ = 99999999999;
        // There is no null check here; the constructor must have created snow.
        snow.Add(s);

    }

    /// <summary>
    /// The trail is only registered for stepping, not added to any container. blurTrails must
    /// already exist because it has no null check.
    /// </summary>
    public static void BlurTrail(CRObject parent, float time)
    {
        Blur b = new Blur(time,parent);
        blurTrails.Add(b);
    }

    /// <summary>
    /// Also resets blurComplete and blurClearTimer, so any pending timed clear is cancelled along
    /// with the overlay.
    /// </summary>
    public static void ClearBlur()
    {
        if (blurs != null)
        {

            for (int i = 0; i < blurs.Count; i++)
            {
                blurs[i].RemoveFromContainer();
            }
            blurs.Clear();
        }

        if(cc != null)
        {
            cc.RemoveAllChildren();
            cc.RemoveFromContainer();
            cc = null;
        }

        blurComplete = false;
        blurClearTimer = 0;
    }

    /// <summary>
    /// Starts the coroutine through Futile.instance, so instance must already be set.
    /// </summary>
    public static void DarkenTheScreen()
    {
        Futile.instance.StartCoroutine(instance.DarkenScreen());
    }

    /// <summary>
    /// Clears any earlier overlay and waits for the end of the frame. It then adds a screen-sized
    /// black square at 0.4 alpha in a new stage container with sortZ 9999 and sets blurComplete.
    /// </summary>
    IEnumerator DarkenScreen()
    {
        ClearBlur();

        if (blurs == null)
        {
            blurs = new List<FSprite>();
        }
        yield return new WaitForEndOfFrame();

        cc = new FContainer();
        Futile.stage.AddChild(cc);
        cc.sortZ = 9999;
        FSprite fs = CRShapeMaker.GetSquare(Futile.screen.width, Futile.screen.height);
        fs.color = Color.black;
        cc.AddChild(fs);
        fs.alpha = 0.4f;
        blurs.Add(fs);

        Futile.instance.StopCoroutine(DarkenScreen());
        blurComplete = true;
    }

    public static void AddStar(Vector2 start , Vector2 attackDirection)
    {
        // The goal is start mirrored away from the attack point, because the offset start minus
        // attackDirection is added once more. For example, start (10,10) with attackDirection
        // (4,10) gives a goal of (16,10).
        float xdif = start.x - attackDirection.x;
        float yDif = start.y - attackDirection.y;

        Vector2 newStart = start;
        newStart.x += xdif;
        newStart.y += yDif;

        StarEffect s = new StarEffect(start, newStart);
        TileManager.GetActiveContainer().AddChild(s);
        s.sortZ = 999;
        stars.Add(s);
    }

    /// <summary>
    /// Only registers the effect for updates; this method adds it to no container.
    /// </summary>
    public static void GenerateExplosionGas(Vector2 v)
    {
        ExplosionEffect f = new ExplosionEffect(v);
        explodeffect.Add(f);
    }

    /// <summary>
    /// miscCounter becomes a countdown in seconds, and no alpha changes here. When it expires, the
    /// object is detached only if its miscVector.y is -999; otherwise it simply stops being
    /// tracked.
    /// </summary>
    public static void FadeObject(CRObject ob, float time)
    {
        ob.miscCounter = time;
        fadeObject.Add(ob);
    }

    /// <summary>
    /// True while the screen sprite exists and is still partly visible.
    /// </summary>
    public static bool FadingScreen()
    {
        if(screen != null && screen.alpha > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing if the actor already has a live emote, so each actor has at most one emote at a
    /// time. The emote is parented to the actor's sprite and offset by half its size plus one on
    /// each axis.
    /// </summary>
    public static void AddEmote(CRActor a , string str)
    {
        for(int i = 0; i < emotes.Count; i ++)
        {
            if(emotes[i].owner == a)
            {
                return;
            }
        }
        Emote e = new Emote(str);
        e.owner = a;
        a.GetGameSprite().AddChild(e);
        e.y = (e.height/2) + 1;
        e.x = (e.width/2) + 1;
        emotes.Add(e);
    }

    /// <summary>
    /// Follows the same one-emote-per-actor rule. The emote goes into the given container at the
    /// tile position of the actor's desiredGamePosition, again offset by half its size plus one.
    /// </summary>
    public static void AddEmoteDifferentContainer(CRActor a, string str, FContainer c)
    {
        for (int i = 0; i < emotes.Count; i++)
        {
            if (emotes[i].owner == a)
            {
                return;
            }
        }
       
        Emote e = new Emote(str);
        e.owner = a;
        e.sortZ = 99;
        c.AddChild(e);
        Vector2 p = TileManager.GetVectForTilePosition(a.desiredGamePosition[0], a.desiredGamePosition[1]);
        e.y = p.y + (e.height / 2) + 1;
        e.x = p.x + (e.width / 2) + 1;

        emotes.Add(e);
    }

    public static void GenerateSpark(Vector2 start , Vector2 direction , float variance, FContainer c)
    {
        if(sparks == null)
        {
            sparks = new List<SparkFX>();
        }

        // Each direction component gets an independent uniform offset within half the variance
        // either way. For example, variance 4 adds between -2 and 2 to x and to y.
        direction.x += UnityEngine.Random.Range(-variance / 2, variance / 2);
        direction.y += UnityEngine.Random.Range(-variance / 2, variance / 2);
        SparkFX s = new SparkFX(start, direction);
        c.AddChild(s);
        s.sortZ =50;
        sparks.Add(s);
    }

    public static void AddDeath(CRActor actor)
    {
        
        if(deaths == null)
        {
            deaths = new List<DeathEffect>();
        }
        // The effect is given the actor and its first loot item, if it has one, and is stepped
        // until done; the actor's miscData is set to 0.03 first.
        DeathEffect d = new DeathEffect();
        
        if(actor.loot != null && actor.loot.Count > 0)
        {
            d.item = actor.loot[0];
        }
        actor.miscData = 0.03f;
        d.actor = actor;
        deaths.Add(d);
    }

    /// <summary>
    /// updateAnimations raises the label, and removeFinishedAnimations detaches it once it has
    /// risen 18 units above start.
    /// </summary>
    public static void runTextEffect(TextFX ob)
    {
        if (activeLabels == null)
        {
            activeLabels = new List<TextFX>();
        }

        activeLabels.Add(ob);
        ob.sortZ = 1000000;
        ob.MoveToFront();
    }

    public static void ShakeObject(FContainer c, float power)
    {
        if (shakeAnimations == null)
        {
            shakeAnimations = new List<ShakeFX>();
        }

        // A shake on a container that is already shaking adds to the running one instead of
        // starting another. amt grows by power/10 and counter by floor(power/2), so power 10 adds
        // 1 and 5.
        for(int i = 0; i < shakeAnimations.Count; i ++)
        {
            if(shakeAnimations[i].shaker == c)
            {
                shakeAnimations[i].amt += power / 10;
                shakeAnimations[i].counter += Mathf.Floor(power / 2);
                return;
            }
        }

        ShakeFX s = new ShakeFX();
        // A new shake gets amt of 0.8 times power and a counter of floor(power/3), but never below
        // 2. Power 10 gives amt 8 and counter 3; power 4 gives counter 2.
        s.amt = (power /5) * 4;
        s.counter = (int)Mathf.Floor(power / 3);
        if(s.counter < 2)
        {
            s.counter = 2;
        }
        s.shaker = c;
        // Remembered so the container can be put back at exactly this position when the shake
        // ends.
        s.ogpos = c.GetPosition();
        shakeAnimations.Add(s);
    }

    public static void FlashObject(CRObject ob, Color color, float time)
    {
        if(ob == null)
        {
            return;
        }

        // An object already using SolidColored is skipped. This also stops the flash shader from
        // being recorded as the shader to restore.
        if (ob.GetShader() != null && ob.GetShader() == FShader.SolidColored)
        {
           return;
        }

        if (flashers == null)
        {
            flashers = new List<FlashObject>();
        }
        //check to see if its currently being flashed
        foreach (FlashObject f in flashers)
        {
            if(f.parentObject == ob)
            {
                return;
            }
        }
            
        FlashObject x = new FlashObject();
        x.parentObject = ob;
        x.timer = time;
        flashers.Add(x);
        // The colour and shader are captured before they are replaced. updateAnimations restores
        // them, using Basic when no shader was recorded.
        x.previousColor = ob.GetCurrentColor();
        x.prevShader = ob.GetShader();
        ob.SetShader(FShader.SolidColored);
        ob.SetColor(color);
    }

    public static void generateSmokePuff(Vector2 v, Vector2 goal, float speed, FContainer parent, float sortz)
    {
        // A null parent is ignored. Otherwise the puff starts at v with the given direction and
        // speed, and activeSmoke must already exist.
        if(parent == null)
        {
            return;
        }
        SmokeFX smoke = new SmokeFX();
        smoke.SetPosition(v);
        smoke.startpoint = v;
        smoke.direction = goal;
        smoke.speed = speed;
        parent.AddChild(smoke);
        smoke.sortZ = sortz;        
        smoke.MoveToFront();
        activeSmoke.Add(smoke);
    }

    public static void AddDeathGas(DeathGasFX ob)
    {
        if (deathFX == null)
        {
            deathFX = new List<DeathGasFX>();
        }

        deathFX.Add(ob);
    }

    /// <summary>
    /// Registers smoke built elsewhere; there is no null check on activeSmoke.
    /// </summary>
    public static void addSmokeToList(SmokeFX fx)
    {
        activeSmoke.Add(fx);
    }

    /// <summary>
    /// Returns the single instance, which is null until the constructor or updater has run.
    /// </summary>
    public static FContainer getSpecialEffectLayerAsFContainer()
    {
        return instance;
    }

    public static void runSpecialEffect(FXObject ob)
    {
        if (activeAnimations == null)
        {
            activeAnimations = new List<FXObject>();
        }
        
        // The effect is stepped through animate until isComplete, then detached by
        // removeFinishedAnimations.
        activeAnimations.Add(ob);
        ob.sortZ = 100;
        ob.MoveToFront();
    }

    public static void AddMover(CRObject ob)
    {
        // Rejects a zero miscData. updateAnimations passes miscData to CRMover as the movement
        // amount, with miscVector as the target.
        if(ob.miscData == 0)
        {
            UnityEngine.Debug.Log("no speeed");
            return;
        }
        moveers.Add(ob);
    }

	/// <summary>
	/// The per-frame entry point. It steps every effect first and only afterwards removes the ones
	/// queued from foreach loops, which is why the two calls keep this order.
	/// </summary>
	public static void updater()
	{
        if (pause > 0.25f)
        {
            pause = 0.25f;
        }

        if (instance == null)
        {
            instance = new SpecialFX();
        }

        //Update the Animations in the foreground
        updateAnimations();

		//Remove the finished animations from the foreground
		removeFinishedAnimations();
	}

    /// <summary>
    /// The object's base alpha rises by miscData per second until it reaches 1. For example,
    /// miscData 2 starting from 0 takes half a second.
    /// </summary>
    public static void AddFadeInObject(CRObject ob)
    {
        fadeinObject.Add(ob);
    }

    private static void updateAnimations()
	{
        if(blurClearTimer > 0)
        {
            blurClearTimer -= Time.deltaTime;
            if(blurClearTimer <= 0)
            {
                ClearBlur();
            }
        }

        if(screen != null)
        {
            screen.alpha -= Time.deltaTime * 2;
            if(screen.alpha <= 0)
            {
                screen.RemoveFromContainer();
                screen = null;
            }
        }

        if(fadeContainer != null)
        {
            fadeContainer.alpha -= Time.deltaTime * 2;
            if(fadeContainer.alpha <= 0)
            {
                fadeContainer.RemoveFromContainer();
                fadeContainer.RemoveAllChildren();
                fadeContainer = null;
            }
        }

        // Breaking right after RemoveAt keeps the index valid; trails after the removed one resume
        // being updated next frame.
        if (blurTrails != null && blurTrails.Count > 0)
        {
            for (int i = 0; i < blurTrails.Count; i++)
            {
                blurTrails[i].Update();
                if (blurTrails[i].complete())
                {
                    blurTrails.RemoveAt(i);
                    break;
                }
            }
        }

        if(blood != null)
        {
            for (int i = 0; i < blood.Count; i ++)
            {
                blood[i].Update();
                // A blood effect is retired only when it is done and has grown to full scale, and
                // at most one is retired per frame.
                if(blood[i].done && blood[i].scale >= 1)
                {
                    blood[i].RemoveFromContainer();
                    blood[i].SetPosition(Vector2.zero);
                    blood[i].RemoveAllChildren();
                    blood.RemoveAt(i);
                    break;
                }
            }
        }

        if (moveers != null)
        {
            for(int i = 0; i < moveers.Count; i ++)
            {
                Vector2 prevPos = moveers[i].GetPosition();
                CRMover.StraightLineBetweenTwoPoints(moveers[i], moveers[i].GetPosition(), moveers[i].miscVector, moveers[i].miscData,true);
                bool passedThrough = false;
                // Each axis is tested for crossing the target during this step, because a step can
                // overshoot. For example, x moving from 98 to 103 with a target of 100 counts as
                // arrived.
                if(prevPos.x < moveers[i].miscVector.x && moveers[i].x > moveers[i].miscVector.x)
                {
                    passedThrough = true;
                }else if (prevPos.x > moveers[i].miscVector.x && moveers[i].x < moveers[i].miscVector.x)
                {
                    passedThrough = true;
                }
                if (prevPos.y < moveers[i].miscVector.y && moveers[i].y > moveers[i].miscVector.y)
                {
                    passedThrough = true;
                }else if (prevPos.y > moveers[i].miscVector.y && moveers[i].y < moveers[i].miscVector.y)
                {
                    passedThrough = true;
                }
                // A mover arrives when it is within 3 units of the target or has crossed it; at
                // most one mover is removed per frame.
                if(Vector2.Distance(moveers[i].GetPosition(), moveers[i].miscVector) < 3 || passedThrough)
                {
                    moveers[i].RemoveFromContainer();
                    moveers[i].RemoveAllChildren();
                    moveers.RemoveAt(i);
                    break;
                }
            }
        }

        if(clouds != null && clouds.Count > 0)
        {
            // Finished clouds are detached inside the loop and removed from the list after it, so
            // the list is not changed while indexing. The break limits this to one cloud per
            // frame.
            List<Cloud> c = null;
            for(int i = 0; i < clouds.Count; i ++)
            {
                clouds[i].Update();
                if (clouds[i].Done())
                {
                    if (c == null)
                    {
                        c = new List<Cloud>();
                    }
                    clouds[i].RemoveAllChildren();
                    clouds[i].RemoveFromContainer();
                    c.Add(clouds[i]);
                    break;
                }
            }
            if(c != null)
            {
                for(int i = 0; i < c.Count; i ++)
                {
                    clouds.Remove(c[i]);
                }
            }
        }
        
        // Unlike clouds, every fleck that finishes this frame is collected and removed after the
        // loop.
        if(flecks != null && flecks.Count > 0)
        {
            List<Fleck> c = null;
            for(int i = 0; i < flecks.Count; i ++)
            {
                flecks[i].Update();
                if (flecks[i].Done())
                {
                    if (c == null)
                    {
                        c = new List<Fleck>();
                    }
                    flecks[i].RemoveAllChildren();
                    flecks[i].RemoveFromContainer();
                    c.Add(flecks[i]);
                }
            }
            if(c != null)
            {
                for(int i = 0; i < c.Count; i ++)
                {
                    flecks.Remove(c[i]);
                }
            }
        }

        if(snow != null && snow.Count > 0)
        {
            List<Snow> s = null;
            for(int i = 0; i < snow.Count; i ++)
            {
                snow[i].Update();
                // A snowflake finishes once it is within 1 unit of its goal, and at most one flake
                // finishes per frame.
                if(Vector2.Distance(snow[i].GetPosition() , snow[i].goalPosition) <= 1)
                {
                    if (s == null)
                    {
                        s = new List<Snow>();
                    }
                    snow[i].RemoveAllChildren();
                    snow[i].RemoveFromContainer();
                    s.Add(snow[i]);
                    break;
                }
            }
            if(s != null)
            {
                for(int i = 0; i < s.Count; i ++)
                {
                    snow.Remove(s[i]);
                }
            }
        }


        if(blurSprites != null && blurSprites.Count > 0)
        {
            List<FSprite> c = null;
            for(int i = 0; i < blurSprites.Count; i ++)
            {
                blurSprites[i].alpha -= Time.deltaTime;
                if(blurSprites[i].alpha <= 0)
                {
                    blurSprites[i].RemoveFromContainer();
                    if (c == null)
                    {
                        c = new List<FSprite>();
                    }
                    c.Add(blurSprites[i]);
                }
            }
            if(c != null)
            {
                for(int i = 0; i < c.Count; i ++)
                {
                    blurSprites.Remove(c[i]);
                }
            }
        }

        // Finished stars are collected first, then detached and removed after the loop.
        if(stars != null)
        {
            List<StarEffect> s = null;
            for(int i = 0; i < stars.Count; i ++)
            {
                stars[i].Update();
                if (stars[i].Complete())
                {
                    if (s == null)
                    {
                        s = new List<StarEffect>();
                    }
                    s.Add(stars[i]);
                }
            }
            if(s != null)
            {
                for (int i = 0; i < s.Count; i++)
                {
                    s[i].RemoveAllChildren();
                    s[i].RemoveFromContainer();
                    stars.Remove(s[i]);
                }
                s.Clear();
            }
        }

        // At most one finished emote is removed per frame, and the break keeps the index loop
        // valid.
        if (emotes != null)
        {
            for(int i = 0; i < emotes.Count; i ++)
            {
                emotes[i].Update();
                if(emotes[i].Done())
                {
                    emotes[i].RemoveAllChildren();
                    emotes[i].RemoveFromContainer();
                    emotes.RemoveAt(i);
                    break;
                }
            }
        }

        if(fadeObject != null)
        {

            List<CRObject> ci = null;
            for(int i = 0; i < fadeObject.Count; i ++)
            {
                fadeObject[i].miscCounter -= Time.deltaTime;
                if(fadeObject[i].miscCounter <= 0)
                {
                    if(ci == null)
                    {
                        ci = new List<CRObject>();
                    }
                    if(fadeObject[i].miscVector.y == -999)
                    {
                        fadeObject[i].RemoveAllChildren();
                        fadeObject[i].RemoveFromContainer();
                    }
                    ci.Add(fadeObject[i]);
                }
            }
            if (ci != null)
            {
                for(int i = 0; i < ci.Count; i ++)
                {
                    fadeObject.Remove(ci[i]);
                }
                ci.Clear();
            }

        }

        if(fadeinObject != null)
        {
            List<CRObject> ci = null;
            for(int i = 0; i < fadeinObject.Count; i ++)
            {
                fadeinObject[i].SetBaseAlpha(fadeinObject[i].GetBaseAlpha() + (fadeinObject[i].miscData * Time.deltaTime));
                if(fadeinObject[i].GetBaseAlpha() >= 1)
                {
                    if(ci == null)
                    {
                        ci = new List<CRObject>();
                    }
                    ci.Add(fadeinObject[i]);
                }
            }
            if(ci != null)
            {
                for(int i = 0; i < ci.Count; i ++)
                {
                    fadeinObject.Remove(ci[i]);
                }
                ci.Clear();
            }
        }

        //update flashers
        if(flashers != null)
        {
            List<FlashObject> flashObj = null;
            for (int i = 0; i < flashers.Count; i ++)
            {
                flashers[i].Update();
                
                if(flashers[i].done)
                {
                    // A null recorded shader falls back to Basic, so the object leaves
                    // SolidColored once the flash ends.
                    if(flashers[i].prevShader == null)
                    {
                        flashers[i].parentObject.SetShader(FShader.Basic);
                    }else
                    {
                        flashers[i].parentObject.SetShader(flashers[i].prevShader);
                    }
                    flashers[i].parentObject.SetColor(flashers[i].previousColor);
                    if(flashObj == null)
                    {
                        flashObj = new List<FlashObject>();
                    }
                    flashObj.Add(flashers[i]);
                }
            }

            if(flashObj != null)
            {
                //clean up the ones thats done
                for(int i = 0; i < flashObj.Count; i ++)
                {
                    flashers.Remove(flashObj[i]);
                }
                flashObj.Clear();
            }
        }

        if( deathFX != null)
        {
            // Completed gas effects are detached inside the loop but taken off the list only
            // afterwards.
            List<DeathGasFX> ob = null;
            for (int i = 0; i < deathFX.Count; i ++)
            {
                deathFX[i].Update();
                if(deathFX[i].isComplete == true)
                {
                    if(ob == null)
                    {
                        ob = new List<DeathGasFX>();
                    }
                    deathFX[i].RemoveAllChildren();
                    deathFX[i].RemoveFromContainer();
                    ob.Add(deathFX[i]);
                }
            }

            if(ob != null)
            {
                for(int i = 0; i < ob.Count;i ++)
                {
                    deathFX.Remove(ob[i]);
                }
            }
        }

        if(explodeffect != null)
        {
            // Completed explosions are only dropped from the list here.
            List<ExplosionEffect> e = null;
            
            for(int i = 0; i < explodeffect.Count; i ++)
            {
                explodeffect[i].Update();
                if(explodeffect[i].complete)
                {
                    if(e == null)
                    {
                        e = new List<ExplosionEffect>();
                    }
                    e.Add(explodeffect[i]);
                }
            }

            if(e != null)
            {
                for(int i = 0; i < e.Count; i ++)
                {
                    explodeffect.Remove(e[i]);
                }
            }
        }

        if(deaths != null)
        {
            List<DeathEffect> effectcleanup = null;
            for(int i = 0; i < deaths.Count;i ++)
            {
                deaths[i].Update();
                if(deaths[i].done)
                {
                    if(effectcleanup == null)
                    {
                        effectcleanup = new List<DeathEffect>();
                    }

                    effectcleanup.Add(deaths[i]);
                }
            }

            if(effectcleanup != null)
            {
                for(int i = 0; i < effectcleanup.Count; i ++)
                {
                    deaths.Remove(effectcleanup[i]);
                }
            }
        }

        if(sparks != null)
        {
            List<SparkFX> spello = null;
            for(int i = 0; i < sparks.Count; i ++)
            {
                sparks[i].Update();
                if(sparks[i].complete == true)
                {
                    if(spello == null)
                    {
                        spello = new List<SparkFX>();
                    }
                    sparks[i].RemoveAllChildren();
                    sparks[i].RemoveFromContainer();
                    spello.Add(sparks[i]);
                }
            }

            if(spello != null)
            {
                for(int i = 0; i < spello.Count; i ++)
                {
                    sparks.Remove(spello[i]);
                }
                spello.Clear();
            }
        }
        //update the GooAnimations
        if(activeAnimations != null)
        {
            // Completed animations are queued rather than removed.
            foreach (FXObject ob in activeAnimations)
            {
                ob.animate();
                if (ob.isComplete)
                    finishedAnimation.Add(ob);
            }
        }

        if (shakeAnimations != null)
        {
            for(int i = 0; i < shakeAnimations.Count;i ++)
            {
                ShakeFX sp = shakeAnimations[i];
                // Once a shake's counter is at or below zero after its Update, the container is
                // restored to ogpos and the shake is dropped.
                sp.Update();
                if (sp.counter <= 0)
                {
                    shakeAnimations[i].shaker.SetPosition(shakeAnimations[i].ogpos);
                    shakeAnimations.RemoveAt(i);
                    return;
                }
            }
        }


        if (activeSmoke != null)
        {
            foreach (SmokeFX fx in activeSmoke)
            {
                fx.update();
                if (fx.isComplete)
                    finishedSmoke.Add(fx);
            }
        }

        if (activeLabels != null)
        {
            foreach (TextFX fx in activeLabels)
            {
                // (-999,-999) marks an unset desiredPosition, so the first update seeds it from
                // where the label currently sits.
                if (fx.desiredPosition.x == -999 && fx.desiredPosition.y == -999)
                {
                    fx.desiredPosition = fx.GetPosition();
                }
                if (fx.container != null)
                {
                    // Copies the parent's horizontal flip so the two scales cancel and the text
                    // still reads the right way. For example, a parent scale of -1 times a label
                    // scale of -1 gives 1.
                    if (fx.container.scaleX == -1 && fx.scaleX != -1)
                    {
                        fx.scaleX = -1;

                    }
                    else if (fx.container.scaleX == 1 && fx.scaleX != 1)
                    {
                        fx.scaleX = 1;
                    }
                }
                else
                {
                    // A label with no parent is hidden.
                    fx.isVisible = false;
                    fx.y = 100;
                }

                // The label rises 15 units per second, kept as a float and shown floored to whole
                // units. It finishes once 18 units above start, which is about 1.2 seconds when it
                // begins at start.
                fx.desiredPosition.y += Time.deltaTime * 15;
                fx.y = Mathf.Floor(fx.desiredPosition.y);
                if (fx.y >= fx.start.y + 18)
                    finishedLabels.Add(fx);
            }
        }


	}
    //remove the finished lap animations this is in a seperate function because we need to not update the list during animations foreach statement
    /*
	 * c#, foreach, you can't remove from a list while you're looping through it with a foreach. You get an enumeration error.
	 */
	private static void removeFinishedAnimations()
	{
		// Each finished list is drained: its objects are detached and taken off their active list,
		// then the finished list is cleared for the next frame.
		if (finishedAnimation.Count > 0)
		{
			foreach (FXObject ob in finishedAnimation)
			{
				ob.RemoveFromContainer();
				ob.RemoveAllChildren();
				activeAnimations.Remove(ob);

			}
			finishedAnimation.Clear();
		}

        if (finishedLabels.Count > 0)
        {
            foreach (TextFX fx in finishedLabels)
            {
                activeLabels.Remove(fx);
                fx.RemoveAllChildren();
                fx.RemoveFromContainer();
            }
            finishedLabels.Clear();
        }

        if (finishedSmoke.Count > 0)
        {
            foreach (SmokeFX fx in finishedSmoke)
            {
                fx.RemoveAllChildren();
                fx.RemoveFromContainer();
                activeSmoke.Remove(fx);
            }
            finishedSmoke.Clear();
        }
		
	}
	
}

/// <summary>
/// A star sprite that plays a seven-frame, non-looping animation while travelling from its origin
/// toward a goal and spinning. It counts as complete when the animation ends, wherever it has
/// reached.
/// </summary>
public class StarEffect : CRMovementObject
{
    CRAnimation animation;
    Vector2 start;
    float yMod = 40;
    float yPower = 40;
    float rotSpeed = 40;
    public StarEffect(Vector2 origin,Vector2 _goal)
    {
        SetSprite("fx_star1");
        animation = new CRAnimation();
        animation.SetupAnimation("fx_star", 7, false);
        SetPosition(origin);
        SetDesiredPosition(origin);
        goalPosition = _goal;
        animation.speed = 5;
        SetMaxSpeed(60);
        SetAccelleration(60);
        start = origin;
    }

    public bool Complete()
    {
        return animation.Done();
    }

    public void Update()
    {
        animation.RunAnimation(this);
        // Spins toward the side the goal lies on, by rotSpeed per second.
        if(goalPosition.x < start.x)
        {
            rotation -= rotSpeed * Time.deltaTime;
        }else
        {
            rotation += rotSpeed * Time.deltaTime;
        }
        straightLineTOwardsPoint(goalPosition , start);
        AddToYspeed(yMod * Time.deltaTime);
        // yMod is added to the y speed each frame while it drops by 5000 per second (40 times
        // 125). The early upward push therefore soon turns into a growing downward pull.
        yMod -= yPower * 125 * Time.deltaTime;
        ApplySpeedsToDesiredPosition();
        SetAtDesiredPosition();
    }
}

/// <summary>
/// Holds a randomly chosen swing direction and a power that decays over time.
/// </summary>
public class SwingFX
{
    CRObject ob;
    public float power;
    public Vector2 origin;
    public int direction;
    public float speed = 100;
    public bool Complete;
    
    public void Update()
    {
        // Direction 0 means unset. The first Update picks 1 when Range(0,100) returns 51 to 99,
        // which is 49 of its 100 values, and picks 2 otherwise.
        if (direction == 0)
        {
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                direction = 1;
            }
            else
            {
                direction = 2;
            }
        }
        
        // Power falls by one per second and snaps to 0 once at or below 1. For example, power 3
        // reaches 0 after about 2 seconds.
        power -= Time.deltaTime;
        if (power <= 1)
        {
            power = 0;
        }

    }
}

/// <summary>
/// Floating text made of one coloured label placed at start; SpecialFX measures the label's rise
/// from start.
/// </summary>
public class TextFX : FContainer
{
    FLabel label;
    public Vector2 start;

    public void AddOutline(Color color)
    {
        // Adds five black copies of the current text behind the label. Four are shifted one unit
        // up, down, left and right, and the fifth stays in place, giving a one-unit outline.
        for (int i = 0; i < 5; i++)
        {
            FLabel outLabel = new FLabel("skullboy", label.text);
            outLabel.color = Color.black;
            AddChild(outLabel);
            outLabel.MoveToBack();
            if (i == 0)
            {
                outLabel.y += 1;
            }
            else if (i == 1)
            {
                outLabel.y -= 1;
            }
            else if (i == 2)
            {
                outLabel.x -= 1;
            }
            else if (i == 3)
            {
                outLabel.x += 1;
            }
        }
    }
    public Vector2 desiredPosition = new Vector2(-999, -999);
    public TextFX(string text, Vector2 starter, Color color)
    {
        start = starter;
        label = new FLabel("skullboy", text);
        AddChild(label);
        label.color = color;
        SetPosition(start);
    }
}
