/*
 * Holds a level's tile grid and picks tiles from it for placing things. LoadAndAllocationTiles
 * must run first, because it sets width and height and fills tiles, which the other methods index
 * as [x, y]. The spot pickers draw from lazily built pools of free coordinates and remove each
 * pick, so repeated calls return distinct tiles until a pool runs out. IsSpecial and IsWall decide
 * which tiles count as free. SetTilesDark ticks the sparkle timers of tiles in camera view and
 * resets the light values of every tile.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A set of behaviour switches, all off by default, plus a misc integer and a list of [x, y]
/// points.
/// </summary>
public class AI
{
    public bool upDown = false;
    public bool square = false;
    public bool chase = false;
    public bool chaseWhenNotviewed = false;
    public bool zombieAI = false;
    public bool hold = false;
    public bool leaveFire = false;
    public bool explode = false;
    public bool pullIn = false;
    public bool mirror = false;
    
    public bool roll = false;
    public bool run = false;
    public bool straightAttack = false;
    public bool jump = false;

    public bool clone = false;
    public bool willSwapToRun = false;
    public int misc;

    public List<int[]> points;
}


public class CRMap: FNode{

    public TileData exitTile;

    //a place to store tiles sorted by alignment
    //if someone dies it's stored back in the lane it goes in!
    public List<CRActor> tempActors;
    /// <summary>
    /// Each inner list holds the tiles of one alignment value. GetSpotAndRemoveByAlignment draws
    /// from these lists, so they must be filled before it is called.
    /// </summary>
    public List<List<TileData>> alignmentTiles;
    public string music;
    public bool loadedMusic = false;
    public int[] shopSpot;
    /// <summary>
    /// Built on the first call to GetRandomGoodSpot and never rebuilt, so once drained it stays
    /// empty.
    /// </summary>
    List<int[]> goodSpots;
    /// <summary>
    /// Shared by both GetRandomOPenSpot methods and rebuilt whenever it is null or empty.
    /// </summary>
    List<int[]> openSpots;
    /// <summary>
    /// x runs below width and y below height.
    /// </summary>
    public TileData[ , ] tiles;
    private int width;
    private int height;
    public List<BSPnode> nodes;
    public bool loadedTraps = false;
    public int[] start;
    public List<string> enemies;
    public List<CRObject> tempSprites;

    public List<Item> items;


    //we are calculating these at the time of empty nodes loading
    //since they are used in the camera's code for tile position checks, we might
    //as well store them now to save performance
    public float maxX;
    public float maxY;
    /// <summary>
    /// Example: 40 columns with a TileWidth of 16 give a maxX of 640.
    /// </summary>
    public void SetEdges()
    {
        maxX = tiles.GetLength(0) * TileManager.TileWidth();
        maxY = tiles.GetLength(1) * TileManager.TileHeight();
    }

    /// <summary>
    /// Returns the first item whose gamePosition matches, or null when items is null or no item
    /// matches.
    /// </summary>
    public Item GetItemsAtSpot(int xx, int yy)
    {
        if(items != null)
        {
            for(int a = 0; a < items.Count; a++)
            {
                
                if(items[a].gamePosition[0] == xx && items[a].gamePosition[1] == yy)
                {
                    return items[a];
                }
            }
        }
        
        return null;
    }

    public CRMap():base()
    {
        items = new List<Item>();
        tempSprites = new List<CRObject>();
        enemies = new List<string>();
    }

    public void CLearTempSprites()
    {
        for (int a = 0; a < tempSprites.Count; a++)
        {
            tempSprites[a].RemoveAllChildren();
            tempSprites[a].RemoveFromContainer();
            
        }
        tempSprites.Clear();
    }

    public void SetTilesDark()
    {
        //this is how it's done: the game is not a static set of darkness.  Rather, we specify a amount of darkness 
        //to apply to a tile through the "light" variable.
        //We then increment a temporary amount of light applied to each tile called "desiredLight" in each frame
        //until it meets the value specified as "light".

        for (int a = 0; a < width; a++)
        {
            for(int b = 0; b < height; b++)
            {
            

                // Timers tick down only while a tile is in camera view. When a sparkling tile's
                // timer runs out, it is rearmed for 0.1 to 0.2 seconds and one outline sparkle is
                // spawned, so sparkles repeat while the tile stays in view. A tile without sparkle
                // lets its timer run out and then stops.
                if (TileManager.PointInCamera(a, b))
                {
                    if (tiles[a, b].cooldowns > 0)
                    {
                        tiles[a, b].cooldowns -= UnityEngine.Time.deltaTime;

                        if (tiles[a, b].cooldowns <= 0 && tiles[a, b].sparkle)
                        {
                            tiles[a, b].cooldowns = UnityEngine.Random.Range(0.1f, 0.2f);
                            FXObject outline = new FXObject();
                            outline.CallOUtlineSparkle();

                            

                            UnityEngine.Vector2 scenePos = TileManager.GetVectForTilePosition(a, b);
                            // The integer overload of Random.Range excludes its maximum, so the
                            // offset runs from -8 to 7 on each axis.
                            scenePos.x += UnityEngine.Random.Range(-8, 8);
                            scenePos.y += UnityEngine.Random.Range(-8, 8);

                            outline.SetPosition(scenePos);
                            TileManager.GetActiveContainer().AddChild(outline);
                            SpecialFX.runSpecialEffect(outline);

                            outline.sortZ = 5;
                        }
                    }
                }
              // This reset applies to every tile, in view or not, so the next light pass starts
              // from unset values.
              tiles[a, b].calculateLight = -1;
              tiles[a, b].desiredLight = 0;

            }
            
        }
        
    }

    /// <summary>
    /// Replaces the grid: each new tile gets startValue and a position array holding its own
    /// coordinates, which TileData.SetupWithSaveString later writes into.
    /// </summary>
    public void LoadAndAllocationTiles(int w, int h, int startValue)
    {
        width = w;
        height = h;
    
        tiles = new TileData[w, h];
        for(int a = 0 ; a < w ; a++){
            for(int b = 0; b < h; b++){
                tiles[a, b] = new TileData();
                tiles[a, b].value = startValue;
                tiles[a, b].position = new int[2];
                tiles[a, b].position[0] = a;
                tiles[a, b].position[1] = b;
                


            }
        }
       
    }

   
    public void CLearOPenSpots()
    {
        if(openSpots != null)
        {
            openSpots.Clear();
        }
    }
    /// <summary>
    /// Draws random interior tiles until one is an open corridor cell: walkable, free of traps,
    /// open on both sides along one axis and walled on both sides along the other. Range(1, length
    /// - 1) keeps picks off the border, so all four neighbours are in bounds. The loop has no
    /// attempt limit and ends only when such a tile is drawn.
    /// </summary>
    public int[] GethallwaySpot()
    {
        int[] spot = new int[2];

        spot[0] = UnityEngine.Random.Range(1, tiles.GetLength(0) - 1);
        spot[1] = UnityEngine.Random.Range(1, tiles.GetLength(1) - 1);
        bool success = false;
        while (success == false)
        {
            if (tiles[spot[0], spot[1]].collide == false && tiles[spot[0], spot[1]].trap == null)
            {
                if (tiles[spot[0] - 1, spot[1]].collide == false && tiles[spot[0] + 1, spot[1]].collide == false)
                {
                    if (tiles[spot[0], spot[1] + 1].collide == true && tiles[spot[0], spot[1] - 1].collide == true)
                    {
                        success = true;
                    }
                }
                else if (tiles[spot[0], spot[1] - 1].collide == false && tiles[spot[0], spot[1] + 1].collide == false)
                {
                    if (tiles[spot[0] + 1, spot[1]].collide == true && tiles[spot[0] - 1, spot[1]].collide == true)
                    {
                        success = true;
                    }
                }
            }

            if (success == false)
            {
                spot[0] = UnityEngine.Random.Range(1, tiles.GetLength(0) - 1);
                spot[1] = UnityEngine.Random.Range(1, tiles.GetLength(1) - 1);
            }
        }
        return spot;
    }

    

    /// <summary>
    /// Returns a free coordinate whose tile's alignmentType equals sides, and removes it from the
    /// pool. After 10000 misses it returns any random pool entry, whatever its alignment. If the
    /// map has no non-special tile, the rebuilt pool stays empty and the lookup throws.
    /// </summary>
    public int[] GetRandomOPenSpotBySides(int sides)
    {
        if(openSpots == null || openSpots.Count <= 0)
        {
            openSpots = new List<int[]>();
            for (int a = 0; a < width; a++)
            {
                for (int b = 0; b < height; b++)
                {
                    // IsSpecial excludes walls, locked tiles, stairs, traps, altars, fire,
                    // triggers, items, loot, noSpawn tiles and tiles with water.
                    if (IsSpecial(a, b) == false)
                    {
                        int[] spot = new int[2];
                        spot[0] = a;
                        spot[1] = b;

                        openSpots.Add(spot);
                    }
                }
            }
        }

        int[] ourSpot = openSpots[UnityEngine.Random.Range(0, openSpots.Count)];

        int attempts = 10000;
        while(tiles[ourSpot[0],ourSpot[1]].alignmentType != sides)
        {
            ourSpot = openSpots[UnityEngine.Random.Range(0, openSpots.Count)];
            attempts--;
            if (attempts <= 0)
            {
                ourSpot = openSpots[UnityEngine.Random.Range(0, openSpots.Count)];
                break;
            }
        }

        // Removing the array by reference is what stops later calls from handing out the same
        // coordinate.
        openSpots.Remove(ourSpot);

        return ourSpot;
        
    }


    /// <summary>
    /// Uses the same pool as GetRandomOPenSpotBySides but skips the alignment test. An emptied pool
    /// is rebuilt from the tiles' current state on the next call.
    /// </summary>
    public int[] GetRandomOPenSpot()
    {
      if(openSpots == null || openSpots.Count <= 0)
        {
            openSpots = new List<int[]>();
            for (int a = 0; a < width; a++)
            {
                for (int b = 0; b < height; b++)
                {
                    if (IsSpecial(a, b) == false)
                    {
                        int[] spot = new int[2];
                        spot[0] = a;
                        spot[1] = b;

                        openSpots.Add(spot);
                    }
                }
            }
        }

        int[] ourSpot = openSpots[UnityEngine.Random.Range(0, openSpots.Count)];
        openSpots.Remove(ourSpot);
        
        return ourSpot;

    }

    /// <summary>
    /// The pool holds goodspot tiles that carry no blocking flag. When it is empty, the pick falls
    /// back to GetRandomOPenSpot. The two pools are separate, so a tile taken here can still come
    /// out of the open pool.
    /// </summary>
    public int[] GetRandomGoodSpot()
    {
        if(goodSpots == null)
        {
            goodSpots = new List<int[]>();
            for (int a = 0; a < width; a++)
            {
                for (int b = 0; b < height; b++)
                {
                    if (tiles[a, b].goodspot && tiles[a, b].collide == false && tiles[a, b].stairs == false && tiles[a, b].isAltar == false
                        && tiles[a,b].locked == false && tiles[a, b].trap == null && tiles[a,b].hasItem == false 
                        && tiles[a, b].loot == null && tiles[a, b].noSpawn == false && tiles[a,b].hasItem == false)
                    {
                        int[] spot = new int[2];
                        spot[0] = a;
                        spot[1] = b;
                        goodSpots.Add(spot);
                    }
                }
            }
        }

        if(goodSpots.Count <= 0)
        {
            return GetRandomOPenSpot();
        }

        int[] nspot = goodSpots[UnityEngine.Random.Range(0, goodSpots.Count)];
        goodSpots.Remove(nspot);

        return nspot;
    }

    public TileData GetSpotAndRemoveByAlignment(int align)
    {

        // A negative alignment means any free tile, taken from the open pool.
        if(align < 0)
        {
            int[] spot = GetRandomOPenSpot();
            return tiles[spot[0], spot[1]];
        }
        // An empty alignment list returns null rather than falling back to another pool.
        if(alignmentTiles[align].Count <= 0)
        {
            return null;
        }
       

        
        TileData td = alignmentTiles[align][UnityEngine.Random.Range(0, alignmentTiles[align].Count)];
        
        alignmentTiles[align].Remove(td);

        return td;
    }

    /// <summary>
    /// Coordinates outside the grid count as walls, so callers can probe neighbours without their
    /// own bounds checks.
    /// </summary>
    public bool IsWall(int xx, int yy)
    {

        if (OutOfBounds(xx, yy))
        {
            return true;
        }
        if (tiles[xx, yy].collide)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// IsWall is checked first, so out-of-range coordinates return true before tiles is indexed.
    /// </summary>
    public bool IsSpecial(int xx, int yy)
    {
        if(IsWall(xx, yy))
        {
            return true;
        }

        if ( tiles[xx, yy].locked || tiles[xx, yy].stairs || tiles[xx, yy].trap != null || tiles[xx, yy].isAltar || tiles[xx,yy].fire != null || tiles[xx,yy].isTrigger || tiles[xx,yy].hasItem 
            || tiles[xx, yy].loot != null || tiles[xx, yy].noSpawn || tiles[xx,yy].waterLevel > 0)
        {
            return true;
        }

        return false;
        
    }

    /// <summary>
    /// Uses the width and height set by LoadAndAllocationTiles rather than the array lengths.
    /// </summary>
    public bool OutOfBounds(int xx, int yy)
    {
        if(xx < 0 ||  yy < 0 || xx >= width || yy >= height)
        {
            return true;
        }

        return false;
    }

    public int Width(){ return width;}
    public int Height(){ return height;}
}
