/*
 * A map tile that can carry a second overlay tile, a shadow sprite drawn over it, a small cache of
 * recently used atlas elements and a replacement sprite for destruction. UpdateShadow moves the
 * shown darkness one step per call toward a requested level in 0..5 and only swaps the shadow
 * image when that level changes. UseNewTextureOrLoadOld switches the tile's image, reusing a
 * cached element when the name matches. Destroyed reads the inherited health object, and only
 * tiles with a positive maximum can count as destroyed.
 */
using UnityEngine;
public class CRTile : CRInteractable
{
	private string replacementSprite="";

	//set in manager
	public int shadowLevel=5;

	private bool destructable;

    public bool stairs=false;
    public bool collidable;

    public CRObject secondTile;

    //lighting shite
    private float lightLevel;

    private float prevLightLevel;

    public bool visible;

    //provides shadow when left when hidden
    private CRObject shadow;

    /// <summary>
    /// Six shadow images, dark0 to dark5, loaded once when the shadow is first made; 5 minus the
    /// light level picks one.
    /// </summary>
    FAtlasElement[] darkElements;

    /// <summary>
    /// Light level actually shown, moving at most one step per UpdateShadow call.
    /// </summary>
    public int finalLight=0;
	public int[] position;

	//lets make sure only 5 textures are ever cashed, as we shift textures out frequently for tiles breaking up and dying
	FAtlasElement[] previousAtlases;
	/// <summary>
	/// Capacity of previousAtlases; adding a new name to a full cache drops the oldest element.
	/// </summary>
	static int maxRetainedTextures=5;

	public void ClearShadow()
	{
        if (shadow != null)
        {
            shadow.RemoveAllChildren();
            shadow.RemoveFromContainer();
            shadow = null;
        }
	}

	public void DebugTiles()
	{
		gamePosition = new int[2];

		SetSprite ("tileset_1");
	}

    public void SetExtra(int value)
    {

        // Zero or below removes the overlay; positive values pick the image named tileset_ plus
        // the value.
        if (value <= 0)
        {
            // Clear out current sprite
            ClearExtra();
            return;
        }

        // An existing overlay is reused by swapping its element, so its size fields keep those of
        // its first image.
        if (secondTile != null)
        {
            secondTile.SetElement(Futile.atlasManager.GetElementWithName("tileset_" + value));
            secondTile.miscData = value;
            return;
        }

        if (value > 0)
        {
            secondTile = new CRObject();
            secondTile.SetSprite("tileset_" + value);
            secondTile.miscData = value;
            this.AddChild(secondTile);
        }
    }

    public void ClearExtra()
    {
        if (secondTile != null)
        {
            secondTile.RemoveAllChildren();
            secondTile.RemoveFromContainer();
            secondTile = null;
        }
    }

	public void UpdateShadow (int newShadowLevel)
	{
		if (shadow == null) {

            shadow = new CRObject();
            shadow.SetSprite("dark0");
            shadow.sortZ = 10;

            darkElements = new FAtlasElement[6];

            for (int i = 0; i < darkElements.Length; i++)
            {
                darkElements[i] = Futile.atlasManager.GetElementWithName("dark" + i);
            }
        }

        // Moves the shadow whenever the active container changes and brings it to the front so it
        // covers the tile.
        if (shadow.container != TileManager.GetActiveContainer())
        {
            TileManager.GetActiveContainer().AddChild(shadow);
            shadow.MoveToFront();
            shadow.sortZ = 10;
        }

        if (newShadowLevel < 0)
        {
            newShadowLevel = 0;
        }

        if (newShadowLevel > 5)
        {
            newShadowLevel = 5;
        }

        // Steps one unit toward the target: with finalLight 2 and a target of 5, three calls show
        // 3, then 4, then 5.
        if (newShadowLevel > finalLight)
        {
            finalLight += 1;
        }
        else if (newShadowLevel < finalLight)
        {
            finalLight -= 1;
        }
        else if (newShadowLevel == finalLight)
        {
            finalLight = newShadowLevel;
        }

        if (finalLight < 0)
        {
            finalLight = 0;
        }

        if (finalLight > 5)
        {
            finalLight = 5;
        }


        newShadowLevel = finalLight;

        // shadowLevel starts at 5 while a new shadow shows dark0, so the first swap happens once
        // finalLight differs from 5; light 1, for example, shows dark4.
        if (shadowLevel != newShadowLevel)
        {
            int calc = 5 - newShadowLevel;

            if (calc < 0)
            {
                calc = 0;
            }
            if (calc > 5)
            {
                calc = 5;
            }
            shadow.SetElement(darkElements[calc]);
            shadowLevel = newShadowLevel;
            shadow.MoveToFront();


        }

        // The shadow follows the tile's position on every call, even when its image stays.
        shadow.x = x;
        shadow.y = y;
    }

	public void UseNewTextureOrLoadOld(string str)
	{
        //check to see if string doesnt match

        if (!hasSprite)
        {
            // The first call builds the sprite and seeds the cache with that element.
            SetSprite(str);
            //if we are just starting out, we gotta setup the array for the past sprites

            previousAtlases = new FAtlasElement[maxRetainedTextures];
            previousAtlases[0] = Futile.atlasManager.GetElementWithName(str);
            return;
        }

        if (GetElement().name == str)
        {
            //just return if its the same sprite
            return;
        }


		if (previousAtlases == null) {
			previousAtlases = new FAtlasElement [maxRetainedTextures];
			previousAtlases [0] = Futile.atlasManager.GetElementWithName (str);
			SetElement (previousAtlases [0]);
		} else {

            FAtlasElement found;
            FAtlasElement[] shiftedList;

			// A cached match is shown without changing the cache order.
			for (int i = 0; i < previousAtlases.Length; i++) {
				if(previousAtlases[i]!=null &&  previousAtlases [i].name == str) {
					SetElement (previousAtlases [i]);
					return;
				}
			}

            //if it never found anything, we need to add it to the FRONT of the list, and push the last out for cleanup

            found = Futile.atlasManager.GetElementWithName(str);

            // The new element takes slot 0 and the rest shift down one; with five slots filled,
            // the one in slot 4 is dropped.
            shiftedList = new FAtlasElement[maxRetainedTextures];
            shiftedList[0] = found;

            for (int i = 1; i < shiftedList.Length; i++)
            {
                int lower = i - 1;

                if (lower < previousAtlases.Length)
                {
                    shiftedList[i] = previousAtlases[lower];
                }
            }

            previousAtlases = shiftedList;

            SetElement(found);

            return;



        }
	}

	public void SetReplacementSprite(string str)
	{
		replacementSprite = str;
	}

	public void DestroyAndSwapSprite()
	{
		// An empty replacement name leaves the current sprite in place.
		if (replacementSprite!="") {
			SetSprite (replacementSprite);
		}
	}

	public void SwitchToDestructable()
	{
		destructable = true;
	}

	public void SwitchToNonDestructable()
	{
		destructable = false;
	}

	public bool Destructable()
	{
		return destructable;
	}

	public bool Destroyed()
	{
		if (health.GetHealth() <= 0 && health.GetMaxHealth()>0) {
			return true;
		} else {
			return false;
		}
	}
}
