/*
 * Wraps one optional FWipeSprite inside a container node, caching its size, image name and an
 * offset so the sprite can be rebuilt or moved later. SetSprite creates the sprite and fills
 * width, height and their halves, while SetElement only swaps the image on the existing sprite.
 * Initialize rebuilds the sprite from the stored name and reapplies the offset, and Clear detaches
 * the object and resets that cached state. Several position, shader, alpha, wipe and visibility
 * accessors expect a sprite to exist already.
 */
using UnityEngine;
public class CRObject : FContainer
{
    public float miscData = 0;
    public float miscCounter = 0;
    public Vector2 miscVector = Vector2.zero;
    public string miscString;

    FWipeSprite sprite;
    public float width;
    public float height;
    public float halfHeight;
    public float halfWidth;

    string spriteString;

    /// <summary>
    /// Sprite offset from the container's origin, kept so it survives a rebuild in Initialize and
    /// feeds ADJboundingBox.
    /// </summary>
    float adjX = 0;
    float adjY = 0;

    public int[] gamePosition = null;
    public int[] indexPosition = null;

    protected bool hasSprite = false;

    public bool collided;


    public CRObject()
    {
    }

    public CRObject(string str)
    {
        SetSprite(str);
    }

    public Vector2 GetBasePosition()
    {
        return sprite.GetPosition();
    }

    public FShader GetShader()
    {
        return sprite.shader;
    }

    public FAtlasElement GetElement()
    {
        if (sprite != null)
        {
            return sprite.element;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Keeps spriteString matched to the shown element so Initialize rebuilds the same image; width
    /// and height stay those of the image SetSprite loaded.
    /// </summary>
    public void SetElement(FAtlasElement element)
    {
        spriteString = element.name;
        sprite.element = element;
    }

    public void SetShader(FShader shader)
    {
        sprite.shader = shader;
    }

    public void SetBaseRotation(float r)
    {
        if (sprite != null)
        {
            sprite.rotation = r;
        }
    }

    public float GetBaseRotation()
    {
        if (sprite != null)
        {
            return sprite.rotation;
        }
        else
        {
            return 0;
        }
    }

    public float GetBaseAlpha()
    {
        if (sprite != null)
        {
            return sprite.alpha;
        }
        else
        {
            return 0;
        }
    }

    public Vector2 getAdjustedSpritePosition()
    {
        return sprite.GetPosition();
    }

    /// <summary>
    /// The offset is stored even with no sprite yet, and Initialize applies it once a sprite is
    /// built.
    /// </summary>
    public void AdjustBaseSpritePos(float ax, float ay)
    {
        adjX = ax;
        adjY = ay;

        if (sprite != null)
        {
            sprite.x = ax;
            sprite.y = ay;
        }
    }

    public void Initialize()
    {
        // A null or empty name means there is nothing to rebuild; Clear leaves the name empty.
        if (spriteString != null && spriteString != "")
        {
            SetSprite(spriteString);
            AdjustBaseSpritePos(adjX, adjY);
        }
    }

    

    public void SetColor(Color color)
    {
        if (sprite != null)
        {
            sprite.color = color;
        }

    }

    public Color GetCurrentColor()
    {
        if (sprite != null)
        {
            return sprite.color;
        }
        else
        {
            return Color.white;
        }
    }

    public void Clear()
    {

        // The sprite is one of the children, so it leaves the display list here, but the sprite
        // field still refers to it.
        RemoveAllChildren();
        RemoveFromContainer();

        width = 0; height = 0;
        halfWidth = 0; halfHeight = 0;
        spriteString = "";
        adjX = 0; adjY = 0;
        hasSprite = false;
    }


    /// <summary>
    /// Only records the name; the shown image changes on the next Initialize, while the stored
    /// offset is reapplied now.
    /// </summary>
    public void SetSpriteString(string str)
    {
        spriteString = str;
        AdjustBaseSpritePos(adjX, adjY);
    }

    public void SetBaseAlpha(float f)
    {
        sprite.alpha = f;
    }

    public void SetSprite(string str)
    {
        // Any previous sprite is detached first, so repeated calls leave a single sprite child.
        if (sprite != null)
        {
            sprite.RemoveFromContainer();
            sprite = null;
        }


        spriteString = str;
        hasSprite = true;

        sprite = new FWipeSprite(str);

        AddChild(sprite);

        width = sprite.width;
        height = sprite.height;

        halfHeight = height / 2.0f;
        halfWidth = width / 2.0f;
    }

    public void SetBottomWipe(float f)
    {
        sprite.wipeBottomAmount = f;
    }

    public float GetBottomWipe()
    {
        return sprite.wipeBottomAmount;
    }

    public void SetTopWipe(float f)
    {
        sprite.wipeTopAmount = f;
    }

    public float GetTopWipe()
    {
        return sprite.wipeTopAmount;
    }

    /// <summary>
    /// Swaps the reference only: the new sprite is not added as a child, and size fields and
    /// spriteString are left as they were.
    /// </summary>
    public void SetBaseSprite(FWipeSprite spr)
    {
        if (sprite != null)
        {
            sprite.RemoveFromContainer();
        }
        sprite = spr;
    }


    public string GetSpriteString()
    {
        return spriteString;
    }

    /// <summary>
    /// BoundingBox shifted by the offset; at (100,50) with a 16x16 sprite and offset (0,4) it spans
    /// x 92..108 and y 46..62.
    /// </summary>
    public Rect ADJboundingBox()
    {
        return new Rect(x - width / 2.0f + adjX, y - height / 2.0f + adjY, width, height);
    }

    public void SetIsVisible(bool visible)
    {
        sprite.isVisible = visible;
    }

    public Rect BoundingBox()
    {
        return new Rect(x - width / 2.0f, y - height / 2.0f, width, height);

    }



}
