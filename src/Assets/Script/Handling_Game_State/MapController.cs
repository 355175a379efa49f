/*
 * Builds the playing field and keeps three parallel 16×9 grids about it: terrain codes, occupancy
 * codes and the GameObject on each cell. Start calls GenerateMap, which destroys tiles spawned
 * earlier, spawns one tile per cell at world position (x, y), adds a splitter and a wall ring,
 * centres the camera and resets the grids. Other scripts read the grids through the accessors and
 * write occupancy only through ChangeMap, so a cell's world coordinates are its array indices.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapController : MonoBehaviour
{
    public GameObject[] gridPrefab;
    public GameObject mapSplitter;
    public static MapController instance;

    /// <summary>
    /// Must stay within 16 and 9, because the grids below are allocated with those fixed sizes.
    /// </summary>
    public int col = 16;
    public int row = 9;

    /// <summary>
    /// Never filled, so every entry is 0 and every cell gets gridPrefab[0].
    /// </summary>
    private readonly int[,] defaultMap = new int[16, 9]; 

    private List<GameObject> mapHolder = new List<GameObject>();

    /// <summary>
    /// Spawned units are stored as their order plus 100 for cold or 200 for warm, and a home base
    /// as the bare offset.
    /// </summary>
    private int[,] verboseMap = new int[16, 9]; // 0 for empty, If you add a chess onto it, refer to chess order number.

    private int[,] terrainMap = new int[16, 9];

    // This is the map for each grid contain chess or not!
    private GameObject[,] objectMap = new GameObject [16, 9]; // initialized to null

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        GenerateMap(defaultMap);
    }

    /// <summary>
    /// Clears the earlier contents of mapHolder first, so calling this again replaces the field
    /// rather than stacking a second one.
    /// </summary>
    private void GenerateMap(int[,] map) {
        foreach(GameObject temp in mapHolder)
        {
            Destroy(temp);
        }
        mapHolder.Clear();

        // For 16×9 this is (7.5, 4), the midpoint between tile centres 0 and 15 and between 0 and
        // 8.
        Vector3 center = new Vector3((col-1)/2f, (row-1)/2f, 0);
        for (int x = 0; x < col; x++) { 
            for (int y = 0; y < row; y++) {
                GameObject spawnGridTile = Instantiate(
                    gridPrefab[map[x,y]], 
                    new Vector3(x, y, 0),
                    Quaternion.identity
                );
                
                spawnGridTile.transform.parent = transform;

                mapHolder.Add(spawnGridTile);
           }
        }

        GameObject temp2 = Instantiate(
            mapSplitter, 
            center,
            Quaternion.identity
        );

        temp2.transform.parent = transform;

        mapHolder.Add(temp2);

        Camera.main.transform.position = center + new Vector3(0,0,-10);   // for now, -10 is the depth of camera w.r.t. background

        // wall
        for(int x = -1; x < col + 1; x++)
        {
            GameObject temp1 = Instantiate(
                gridPrefab[1],
                new Vector3(x, -1, 0),
                Quaternion.identity);
            temp1.transform.parent = transform;
            mapHolder.Add(temp1);

            temp1 = Instantiate(
                gridPrefab[1],
                new Vector3(x, row, 0),
                Quaternion.identity);
            temp1.transform.parent = transform;
            mapHolder.Add(temp1);
        }
        for(int y = -1; y < row + 1; y++)
        {
            GameObject temp1 = Instantiate(
                gridPrefab[1],
                new Vector3(-1, y, 0),
                Quaternion.identity);
            temp1.transform.parent = transform;
            mapHolder.Add(temp1);

            temp1 = Instantiate(
                gridPrefab[1],
                new Vector3(col, y, 0),
                Quaternion.identity);
            temp1.transform.parent = transform;
            mapHolder.Add(temp1);
        }

        // copy the information of map to verboseMap, terrainMap and empty the objectMap
        for(int x = 0; x < col; x++) {
            for(int y = 0; y < row; y++){
                terrainMap[x, y] = map[x, y];
                verboseMap[x, y] = map[x, y];
                objectMap[x, y] = null;
            }
        }
    }

    /// <summary>
    /// Returns the array itself rather than a copy, so a caller's writes change the live map.
    /// </summary>
    public int[,] TerrainMap()
    {
        return terrainMap;
    }

    public int[,] VerboseMap()
    {
        return verboseMap;
    }

    public GameObject[,] ObjectMap()
    {
        return objectMap;
    }

    /// <summary>
    /// Writes no bounds check and leaves terrainMap untouched; the caller supplies a valid cell and
    /// the coded value.
    /// </summary>
    public void ChangeMap(int x, int y, int num, GameObject obj)
    {
        verboseMap[x, y] = num;
        objectMap[x, y] = obj;
    }
}
