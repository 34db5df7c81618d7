/*
 * Fills square world chunks with objects read from pixel-map textures. Start resets the shared
 * static state and calls ResetFill, which clears the chunk grid and swaps the area container. Each
 * Update shows one base folder or neither, depending on KEYnumber and ToBase; when a key is set
 * and the player's chunk is unmarked, it marks the chunk and calls GenerateLevel. GenerateLevel
 * picks one random map, tints the materials from the key's decoration pack, and passes every pixel
 * to GenerateTile, which places one object under Spawner's first child.
 */
using UnityEngine;

[System.Serializable]
public class DecorationPack
{
    public int[] Grass;
    public int[] Flowers;
    public int[] Trees;
    public int[] Stone;

    public int[] Chests;
    public int[] Slimes;

    public Color FlowersTint;
    public Color LeavesTint;
    public Color StoneTint;
    public Color GrassTint;

}

public class SPAWNER : MonoBehaviour
{
    public GameObject SGCfold;
    public GameObject GOAULDfold;
    public static int ToBase = 1;
    public static int KEYnumber = 0;
    /// <summary>
    /// Marks chunks already generated, indexed by chunk coordinate plus 5, so each axis covers
    /// chunks -5 to 5.
    /// </summary>
    public static bool[,] FIlled = new bool[11, 11];

    public static Transform Spawner;

    /// <summary>
    /// Matched by exact equality, and the index selects the object: 0 grass, 1 flowers, 2 trees, 3
    /// stone, 4 Goaulds, 5 slime spawner, 6 chest, 7 NPC.
    /// </summary>
    public Color[] MapColoring;

    public Texture2D[] maps;
    public Texture2D[] ZEROmaps;

    public DecorationPack[] Decorations;

    public Color[] SLimeColor;

    public static int LevelOfGoauldPowerKEY = 0;
    public static int ChestGoodsKEY = 0;
    public static int NPCspawnChanceKEY = 0;
    public static int SlimeSpawnerTimerKEY = 0;

    public GameObject DebugNothingGM;
    public Color DebugNothingColor;



    public GameObject[] GrassOB;
    public GameObject[] FlowerOB;
    public GameObject[] TreeOB;
    public GameObject[] StoneOB;

    public GameObject[] Goaulds;
    public GameObject Chest;
    public GameObject NPC;
    public GameObject SlimeSpawner;

    public static Vector2 PlayerChunk;

    //materials Change while planet changes

    public Material GrassM;
    public Material TreeM;
    public Material FlowerM;
    public Material StoneM;
    public Material SlimeM;


    public static void ResetFill()
    {
        for (int i = 0; i < 11; i++)
        {
            for (int p = 0; p < 11; p++)
            {
                FIlled[i, p] = false;
            }
        }
        PlayerChunk.x = 0;
        PlayerChunk.y = 0;

        // Clones child 1 as a new empty "Area_" under Spawner; Destroy removes the old child 0
        // only at the end of the frame.
        GameObject emptycore = Instantiate(Spawner.GetChild(1).gameObject, Vector3.zero, Quaternion.identity, Spawner);
        emptycore.name = "Area_";

        Destroy(Spawner.GetChild(0).gameObject);
    }

    void Start()
    {
        PlayerChunk = new Vector2(0, 0);
        ToBase = 1;
        Spawner = transform;
        KEYnumber = 0;
    //Start level

    LevelOfGoauldPowerKEY = 0;
    ChestGoodsKEY = 0;
    NPCspawnChanceKEY = 0;
    SlimeSpawnerTimerKEY = 0;

    ResetFill();
    }

    public void Update()
    {
        if (PLmove.TransitionTimer >= 2 || PLmove.TransitionTimer >= -1)
        {
            if (KEYnumber == 0 && ToBase == 1)
            {
                SGCfold.SetActive(true);
                GOAULDfold.SetActive(false);
            }
            else if (KEYnumber == 0 && ToBase == -1)
            {
                GOAULDfold.SetActive(true);
                SGCfold.SetActive(false);
            }
            else if (KEYnumber != 0)
            {
                SGCfold.SetActive(false);
                GOAULDfold.SetActive(false);
            }
            // Chunk (-2, 3) checks FIlled[3, 8]. The cell is marked before generation so the chunk
            // is filled once.
            if (!FIlled[5 + (int)PlayerChunk.x, 5 + (int)PlayerChunk.y] && KEYnumber != 0)
            {
                FIlled[5 + (int)PlayerChunk.x, 5 + (int)PlayerChunk.y] = true;

                // Needs LevelOfGoauldPowerKEY of at least 1, since index 0 is the first level's
                // colour.
                SlimeM.color = SLimeColor[LevelOfGoauldPowerKEY-1] ;

                GenerateLevel();
            }
        }
    }

    public void GenerateLevel()
    {
        int RND = Random.Range(0, maps.Length);

        GrassM.color = Decorations[KEYnumber - 1].GrassTint;

        FlowerM.color = Decorations[KEYnumber - 1].FlowersTint;

        TreeM.color = Decorations[KEYnumber - 1].LeavesTint;

        StoneM.color = Decorations[KEYnumber - 1].StoneTint;
        for (int i = 0; i < maps[RND].width; i++)
        {
            for (int j = 0; j < maps[RND].height; j++)
            {
                GenerateTile(i, j, maps[RND]);
            }
        }
    }

    void GenerateTile(int x, int y, Texture2D Map)
    {
        Color pixelColor = Map.GetPixel(x, y);
        GameObject spawnOb = DebugNothingGM;
        if (pixelColor.a == 0)
        {
            //The pixel is transparent, we don't have to spawn anything because the background is already showing that.
            return;
        }
        // For chunk (0, 0), pixel (0, 0) lands at (-49.5, 0, 49.5) and pixel (99, 99) at (49.5, 0,
        // -49.5). Pixel y runs toward negative z, and each chunk is offset by 100 units.
        Vector3 SpawnPos = new Vector3(x + PlayerChunk.x * 100 - 50 + 0.5f, 0, -y + PlayerChunk.y * 100 + 50 - 0.5f);


        // A pixel whose colour matches no entry keeps DebugNothingGM, and that object is still
        // instantiated.
        for (int i = 0; i < MapColoring.Length; i++)
        {
            if (MapColoring[i].Equals(pixelColor))
            {
                if (i == 0)
                {
                    int RND = Random.Range(0, Decorations[KEYnumber - 1].Grass.Length);
                    // A random entry of the pack's Grass list picks the prefab, so repeated
                    // indices are chosen more often.
                    spawnOb = GrassOB[Decorations[KEYnumber - 1].Grass[RND]];
                }
                else if (i == 1)
                {
                    int RND = Random.Range(0, Decorations[KEYnumber - 1].Flowers.Length);
                    spawnOb = FlowerOB[Decorations[KEYnumber - 1].Flowers[RND]];
                }
                else if (i == 2)
                {
                    int RND = Random.Range(0, Decorations[KEYnumber - 1].Trees.Length);
                    spawnOb = TreeOB[Decorations[KEYnumber - 1].Trees[RND]];
                }
                else if (i == 3)
                {
                    int RND = Random.Range(0, Decorations[KEYnumber - 1].Stone.Length);
                    spawnOb = StoneOB[Decorations[KEYnumber - 1].Stone[RND]];
                }
                
                    
                if (i == 4)
                {
                    int Power = Random.Range(0, LevelOfGoauldPowerKEY);
                    // Random.Range excludes its upper bound. Up to level 19 this always picks
                    // Goaulds[0]; at level 30, 11 of 30 rolls pick Goaulds[1].
                    if (Power <= 18)
                    spawnOb = Goaulds[0];
                   
                    else
                   spawnOb = Goaulds[1];
                   
                } 
                else if (i == 5)
                {
                   
                            spawnOb = SlimeSpawner;
                    
                }
                else if (i == 6)
                {
                        spawnOb = Chest;
                    
                }
                else if (i == 7)
                {
                    int npc = Random.Range(0, NPCspawnChanceKEY);
                    // A larger NPCspawnChanceKEY lowers the chance: at 38, half the rolls spawn
                    // the NPC and the rest keep DebugNothingGM.
                    if (npc <= 18)
                        spawnOb = NPC;
                   
                } 
            }
        }
        Instantiate(spawnOb, SpawnPos, Quaternion.identity, Spawner.GetChild(0));
    }
}
