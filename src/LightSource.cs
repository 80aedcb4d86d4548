using System.Collections.Generic;
using System;
using UnityEngine;


/// <summary>
/// Contains a light source and what it is lighting up, what your able to see
/// </summary>
public class LightSource
{

    public int[] trackedPosition;

    public int power;

    public List<LightsourceBookamrk> bookmarks;

    public LightSource()
    {
        trackedPosition = new int[2];
    }

    //spread, keeping track of index of total calculations
    public void LightUp(CRMap map, int indexx)
    {
        // Power loss per step is 1, or 3 when entering a collidable tile, and never drops below 0.
        bookmarks = new List<LightsourceBookamrk>();

        //what tiles to be illuminated on every pass from the direction of one direction to the next
        LightsourceBookamrk rootLight = new LightsourceBookamrk();

        rootLight.index = indexx;
        rootLight.power = power;
        //calculateCenterLight
        rootLight.GetSurroundingPoints(map, trackedPosition);//start with big bang, lighten all the outlying areas based on direction
        rootLight.LightTiles(map);
        bookmarks.Add(rootLight);



        //desiredLigh is incremented, and calclight is set
        map.tiles[rootLight.gameposition[0], rootLight.gameposition[1]].desiredLight += power;
        map.tiles[rootLight.gameposition[0], rootLight.gameposition[1]].calculateLight = indexx;




        int count = 0;

        LightsourceBookamrk mark = rootLight;

        //rather than trying to fo it all at once in funciton recursion
        while (mark != null)
        {

            if (bookmarks.Count <= 0)
            {
                mark = null;
            }
            else
            {
                mark = bookmarks[0];//get light source
                bookmarks.Remove(mark);//remove it so we dont re run


                count++;



                //go through each spot, create light points for surroundings
                for (int i = 0; i < mark.spots.Count; i++)
                {
                    LightsourceBookamrk newLight = new LightsourceBookamrk();


                    //reduce power as we get further away
                    newLight.index = indexx;
                    newLight.power = mark.power - 1;
                    if (map.tiles[mark.spots[i][0], mark.spots[i][1]].collide)
                    {
                        newLight.power -= 2;
                    }
                    if (newLight.power < 0)
                    {
                        newLight.power = 0;
                    }

                    // While fading in, spread light is capped at the current fade amount so the
                    // scene brightens gradually.
                    if (TileManager.fadeIn && !TileManager.fadeOut)
                    {
                        //make light only go so high so we can brighten up the dark
                        if (newLight.power > TileManager.fadeInAMT)
                        {
                            newLight.power = TileManager.fadeInAMT;
                        }
                    }

                    // Bookmarks with power 0 still spread, so the flood ends only when no
                    // unstamped in-camera neighbours remain.
                    if (power >= 0 && newLight.power >= 0)
                    {
                        //light up possible left ones first
                        newLight.GetSurroundingPoints(map, mark.spots[i]);
                        newLight.LightTiles(map);
                        bookmarks.Add(newLight);
                    }



                }
            }
        }
    }
}


/// <summary>
/// Keeps track of multiple lighting on single lightsource through its path
/// </summary>

public class LightsourceBookamrk
{

    public int index;

    //broken by a collision, should be retraced
    public bool broken;


    //reached the end and nothing in the way
    public bool done;

    public int[] gameposition;

    //base bookmark tiles we are marking with lighting
    public List<int[]> spots;


    //power of the light at that point
    public int power;

    //light up the tiles ahead
    public void LightTiles(CRMap map)
    {
        // Light adds up across sources, and stamping calculateLight stops later bookmarks in the
        // same pass from revisiting the tile.
        for (int i = 0; i < spots.Count; i++)
        {
            map.tiles[spots[i][0], spots[i][1]].desiredLight += power;
            map.tiles[spots[i][0], spots[i][1]].calculateLight = index;
            map.tiles[spots[i][0], spots[i][1]].visible = true;
        }
    }

    //given a point, go through each direction of  the point and return the tiles that give a sense of the direction, adjusting tiles light values as it looks for them
    public void GetSurroundingPoints(CRMap map, int[] spot)
    {
        //set the bookmarks root spot
        gameposition = spot;

        //to store values
        spots = new List<int[]>();

        //four main points
        int[] po1 = new int[2];
        int[] po2 = new int[2];
        int[] po3 = new int[2];
        int[] po4 = new int[2];

        po1[0] = spot[0];
        po1[1] = spot[1] + 1;

        po2[0] = spot[0];
        po2[1] = spot[1] - 1;

        po3[0] = spot[0] - 1;
        po3[1] = spot[1];

        po4[0] = spot[0] + 1;
        po4[1] = spot[1];



        if (!map.OutOfBounds(po1[0], po1[1]) && map.tiles[po1[0], po1[1]].calculateLight < index && TileManager.PointInCamera(po1[0], po1[1]))
        {
            spots.Add(po1);
        }

        if (!map.OutOfBounds(po2[0], po2[1]) && map.tiles[po2[0], po2[1]].calculateLight < index && TileManager.PointInCamera(po2[0], po2[1]))
        {
            spots.Add(po2);
        }
        if (!map.OutOfBounds(po3[0], po3[1]) && map.tiles[po3[0], po3[1]].calculateLight < index && TileManager.PointInCamera(po3[0], po3[1]))
        {
            spots.Add(po3);
        }
        if (!map.OutOfBounds(po4[0], po4[1]) && map.tiles[po4[0], po4[1]].calculateLight < index && TileManager.PointInCamera(po4[0], po4[1]))
        {
            spots.Add(po4);
        }
    }

}
