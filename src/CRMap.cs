/*
 * Saves and restores one map tile as a line of comma-separated fields, and loads texture atlases
 * from the Resources folder one at a time. TileData.GetSaveData writes thirty-one fields in a
 * fixed order, each followed by a comma, then a closing asterisk. SetupWithSaveString reads those
 * fields back by index, so the two methods must change together. CRTextureLoader keeps one static
 * instance: LoadAnAtlas queues atlases that HasAtlas does not find, and each Update call starts at
 * most one loading coroutine, which moves the finished entry from the queue to the loaded list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TileData
{
    public int extraTile;
    public string effect;
    public int waterLevel = 0;
    public int alignmentType;
    public int calculateLight = -1;
    public bool hasItem = false;
    public int value = 0;
    public int[] position;
    public int xPos;
    public int yPos;
    public bool collide;
    public Fire fire;
    public bool swap;
    public int altValue;
    public bool stairs = false;
    public bool locked = false;
    public bool isTrigger = false;
    public Item loot = null;
    public bool visible;
    public bool goodspot = false;
    //this is just for use the first time a tile is drawn
    public bool noSpawn = false;
    public int light = 0;
    //0 is dark unless otherwise specified
    public int desiredLight = 0;

    public int cost = 0;
    public bool isAltar = false;
    public int bonus = 0;
    public Trap trap = null;
    public bool sparkle = false;
    public float cooldowns = 0;

    //this is a catch all space for temporary data that may be required 
    //for certain tile mechanics
    public float miscFloat;

    /// <summary>
    /// Parses a string from GetSaveData by field index, so the string must hold at least thirty-one
    /// comma-separated entries. Flags other than visible are only ever set to true here, so a
    /// reused tile keeps any flag that was already true.
    /// </summary>
    public void SetupWithSaveString(string data)
    {
        string[] values = data.Split(',');

        value = int.Parse(values[0]);
        altValue = int.Parse(values[1]);
        // position must already be allocated, as CRMap.LoadAndAllocationTiles does, or this line
        // throws.
        position[0] = int.Parse(values[2]);
        position[1] = int.Parse(values[3]);
        xPos = int.Parse(values[4]);
        yPos = int.Parse(values[5]);
        if (values[6] == "1")
        {
            collide = true;
        }
        // An empty field leaves extraTile or effect unchanged; GetSaveData writes an empty effect
        // field when effect is null.
        if (values[7] != null && values[7] != "")
        {
            extraTile = int.Parse(values[7]);
        }
        if (values[8] != null && values[8] != "")
        {
            effect = values[8];
        }

        waterLevel = int.Parse(values[9]);
        alignmentType = int.Parse(values[10]);
        if (values[11] == "1")
        {
            hasItem = true;
        }
        if (values[12] == "1")
        {
            // Only the presence of fire or a trap is saved, so a load creates a fresh Fire with
            // default state, and any trap comes back as the spike trap.
            fire = new Fire();
        }
        if (values[13] == "1")
        {
            swap = true;
        }
        if (values[14] == "1")
        {
            stairs = true;
        }
        if (values[15] == "1")
        {
            locked = true;
        }
        if (values[16] == "1")
        {
            isTrigger = true;
        }
        // A value of "0" means no loot; any other value is the spawn value that GetSaveData wrote.
        if (values[17] != "0")
        {
            //a "<" suffix means the item is not purchased yet
            if (values[17][values[17].Length - 2] == '<')
            {
                // For example "sword<1" has '<' second from last, so it splits into "sword" and
                // "1". The item is rebuilt from "sword", and PopCostLabel is then called on it.
                string[] itemValues = values[17].Split('<');
                loot = CRMasterGenerator.GetItemByString(itemValues[0]);
                loot.PopCostLabel();
            }
            else
            {
                loot = CRMasterGenerator.GetItemByString(values[17]);
            }
        }

        if (values[18] == "1")
        {
            visible = true;
        }
        else
        {
            visible = false;
        }
        if (values[19] == "1")
        {
            goodspot = true;
        }
        if (values[20] == "1")
        {
            noSpawn = true;
        }
        if (values[21] == "1")
        {
            isAltar = true;
        }
        if (values[22] == "1")
        {
            sparkle = true;
        }
        if(values[23] == "1")
        {
            trap = CRMasterGenerator.GetTrapByString("trap_spikes");
        }
        light = int.Parse(values[24]);
        desiredLight = int.Parse(values[25]);
        calculateLight = int.Parse(values[26]);
        cost = int.Parse(values[27]);
        bonus = int.Parse(values[28]);
        cooldowns = float.Parse(values[29]);

        //for backwards compatability
        if(values[30] != null && values[30] != "")
        {
            miscFloat = float.Parse(values[30]);
        }

    }

    /// <summary>
    /// Builds the string that SetupWithSaveString reads, appending every field with a trailing
    /// comma. Flags and the presence of fire or a trap are written as "1" or "0", and loot is
    /// written as its spawn value, or "0" when there is none.
    /// </summary>
    public string GetSaveData()
    {
        string returnValue = "";
        returnValue += value + ",";
        returnValue += altValue + ",";
        returnValue += position[0] + ",";
        returnValue += position[1] + ",";
        returnValue += xPos + ",";
        returnValue += yPos + ",";
        if (collide)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }
        returnValue += extraTile + ",";
        returnValue += effect + ",";
        returnValue += waterLevel + ",";
        returnValue += alignmentType + ",";
        if (hasItem)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }
        if (fire != null)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }

        if (swap)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }
        if (stairs)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }

        if (locked)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }

        if (isTrigger)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }

        if (loot != null)
        {
            returnValue += loot.spawn;

            //mark items that still have to be purchased
            if (loot.MustBePurchased())
            {
                // The matching reader checks for '<' at the second-to-last character, so this
                // suffix must stay exactly two characters long.
                returnValue += "<1";
            }
            returnValue += ",";
        }
        else
        {
            returnValue += "0,";
        }
        
       

        if (visible)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }
        if (goodspot)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }

        if (noSpawn)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }

        if (isAltar)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }
        if (sparkle)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }
        if(trap != null)
        {
            returnValue += "1,";
        }
        else
        {
            returnValue += "0,";
        }
        returnValue += light + ",";
        returnValue += desiredLight + ",";
        returnValue += calculateLight + ",";
        returnValue += cost + ",";
        returnValue += bonus  + ",";
        returnValue += cooldowns + ",";
        returnValue += miscFloat + ",";

        // After the last comma, Split yields "*" as entry 31, which SetupWithSaveString never
        // reads.
        returnValue += "*";

        return returnValue;
    }
}

//this holds the data of all the atlases we currently have loaded into the game

public class CRTextureData: FNode
{
    /// <summary>
    /// LoadAtlases joins path and name with no separator, so path must end in a slash; name is the
    /// file name without its .png extension.
    /// </summary>
    public string path = "";
    public string name = "";

    public CRTextureData(){}
}

/// <summary>
/// All static members go through instance, so a CRTextureLoader must be constructed before any of
/// them is called.
/// </summary>
public class CRTextureLoader : FNode
{
    public List<CRTextureData> texturesLoaded;
    public List<CRTextureData> texturesToLoad;
    //kept around because it would be expensive to recreate every level
    static CRTextureLoader instance;

    /// <summary>
    /// True while a coroutine is loading, which stops update from starting a second load at the
    /// same time.
    /// </summary>
    public bool working = false;
    /// <summary>
    /// Stays false from the moment an atlas is queued until update finds the queue empty.
    /// </summary>
    static public bool LoadedAllAtlases = true;

    /// <summary>
    /// Downloads the PNG with WWW and waits on it, then sets point filtering and repeat wrapping.
    /// It registers the texture with Futile's atlas manager under the atlas name, moves the entry
    /// from the queue to the loaded list, and clears working.
    /// </summary>
    System.Collections.IEnumerator LoadAtlases(CRTextureData data)
    {
        string path = data.path;
        string atlas = data.name;
        working = true;

        string fullpath = "file://" + UnityEngine.Application.dataPath + "/Resources/" +  path + atlas + ".png";
        WWW www = new WWW(fullpath);
        yield return www;
        Texture2D mytexture = www.texture;
        mytexture.filterMode = FilterMode.Point;
        mytexture.wrapMode = TextureWrapMode.Repeat;

        if (mytexture == null)
        {
            throw new FutileException("ugh ");
        }
        Futile.atlasManager.LoadAtlasFromTexture(atlas, path + atlas, mytexture);
        texturesToLoad.Remove(data);
        texturesLoaded.Add(data);
        working = false;
    }

    /// <summary>
    /// Returns the atlas's index in texturesLoaded, or 9999 when it is absent. If a record exists
    /// but Futile's atlas manager no longer holds that atlas, the record is dropped and 9999 is
    /// returned, so that LoadAnAtlas will queue the atlas again.
    /// </summary>
    public static int HasAtlas(string atlas)
    {
        for(int a = 0; a < instance.texturesLoaded.Count; a++)
        {
            if (atlas == instance.texturesLoaded[a].name)
            {
                if(Futile.atlasManager.GetAtlasWithName(atlas) == null)
                {
                    instance.texturesLoaded.RemoveAt(a);
                    return 9999;
                }
                return a;
            }
        }
        return 9999;
    }

    /// <summary>
    /// Has no effect for an atlas that HasAtlas does not report as loaded.
    /// </summary>
    public static void RemoveAnAtlas(string atlas)
    {
        int loadedAtlasIndex = HasAtlas(atlas);
        if (loadedAtlasIndex != 9999)
        {
            Futile.atlasManager.ActuallyUnloadAtlasOrImage(atlas);
            instance.texturesLoaded.RemoveAt(loadedAtlasIndex);
        }
    }

	/// <summary>
	/// Only the loaded list is checked, not the queue, so calling this twice before the first load
	/// finishes queues the atlas twice.
	/// </summary>
	public static void LoadAnAtlas(string path, string atlas)
    {
        CRTextureData data = new CRTextureData();
        data.path = path;
        data.name = atlas;
        int loadedAtlasIndex = HasAtlas(atlas);
        if (loadedAtlasIndex == 9999)
        {
            instance.texturesToLoad.Add(data);
            LoadedAllAtlases = false;
        }
        
    }

    /// <summary>
    /// A new loader empties the lists of the loader it replaces, then becomes the static instance.
    /// </summary>
    public CRTextureLoader()
    {
        if (instance != null)
        {
            instance.texturesLoaded.Clear();
            instance.texturesToLoad.Clear();
        }
        instance = this;
        texturesToLoad = new List<CRTextureData>();
        texturesLoaded = new List<CRTextureData>();
        LoadedAllAtlases = true;

    }

    


    public static void Update()
    {
        instance.update();
    }

    /// <summary>
    /// When the queue is non-empty and no load is running, this starts a coroutine for the first
    /// queued entry only. The remaining entries wait for later calls after working goes false. Once
    /// the queue is empty, the next call sets LoadedAllAtlases back to true.
    /// </summary>
    public void update()
    {
        if(texturesToLoad.Count >0 && !working)
        {
            LoadedAllAtlases = false;
            bool yes = false;
            foreach(CRTextureData i in texturesToLoad)
            {
                Futile.instance.StartCoroutine(LoadAtlases(i));
                yes = true;
                break;
            }
            if (!yes)
            {
                texturesToLoad.Clear();
                LoadedAllAtlases = true;
            }
            
        }
        else if(LoadedAllAtlases == false && texturesToLoad.Count <= 0) 
        {
            LoadedAllAtlases = true;
        }

        
    }
}
