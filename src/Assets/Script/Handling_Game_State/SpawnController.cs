/*
 * Places units for both sides on the map grid and keeps a list of each side's live units.
 * SpawnChess snaps a world position to a cell, accepts it only if the cell is empty and on that
 * side's half, then instantiates the prefab. It records the unit in MapController with a
 * side-coded value and initializes its ChessController. One frame after Start it places the two
 * 2×3 home bases and four archer towers, after MapController has reset its grids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnController : MonoBehaviour
{
    public static SpawnController instance;

    private List<GameObject> coldList = new List<GameObject>();
    private List<GameObject> warmList = new List<GameObject>();

    /// <summary>
    /// Added to the chess order to mark owner in the map: a cold Archer (2) is stored as 102, a
    /// warm one as 202.
    /// </summary>
    private readonly int coldOffset = 100;
    private readonly int warmOffset = 200;
    public GameObject[] coldPrefab;
    public GameObject[] warmPrefab;
    public GameObject coldHomePrefab;
    public GameObject warmHomePrefab;

    private GameObject coldHome;
    private GameObject warmHome;
    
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
        StartCoroutine(SpawnBuildings());
    }

    void Update()
    {
    }

    public bool SpawnChess(bool isCold, int order, Vector3 pos)
    {
        if(isCold)
        {
            return SpawnCold(order, pos);
        }
        else
        {
            return SpawnWarm(order, pos);
        }
    }

    bool SpawnCold(int order, Vector3 pos)
    {
        // Rounds to the nearest cell, so a hero at (3.4, 6.6) spawns at (3, 7).
        int x = Mathf.RoundToInt(pos.x);
        int y = Mathf.RoundToInt(pos.y);

        
        // Only empty cells in columns 0 to 7, the cold half, are accepted.
        if(MapController.instance.VerboseMap()[x, y] == 0 && x <= 7)
        {
            // Orders start at 1, so order 1 uses coldPrefab[0] and ArcherTower (5) uses
            // coldPrefab[4].
            GameObject temp = Instantiate(
                coldPrefab[order - 1], 
                new Vector3(x, y, 0),
                Quaternion.identity
            );

            MapController.instance.ChangeMap(x, y, order + coldOffset, temp);
            temp.GetComponent<ChessController>().Initialize(true, x, y, order + coldOffset);

            coldList.Add(temp);
            return true;
        }
        else
        {
            Fail();
            return false;
        }
    }

    bool SpawnWarm(int order, Vector3 pos)
    {
        int x = Mathf.RoundToInt(pos.x);
        int y = Mathf.RoundToInt(pos.y);

        
        // The warm side may only use columns 8 to 15.
        if(MapController.instance.VerboseMap()[x, y] == 0 && x >= 8)
        {
            GameObject temp = Instantiate(
                warmPrefab[order - 1], 
                new Vector3(x, y, 0),
                Quaternion.identity
            );

            MapController.instance.ChangeMap(x, y, order + warmOffset, temp);
            temp.GetComponent<ChessController>().Initialize(false, x, y, order + warmOffset);

            warmList.Add(temp);
            return true;
        }
        else
        {
            Fail();
            return false;
        }
    }

    // Remove destroied chess from the list
    public void RemoveChess(bool isCold, GameObject obj)
    {
        if(isCold)
        {
            coldList.Remove(obj);
        }
        else
        {
            warmList.Remove(obj);
        }
    }

    /// <summary>
    /// Returns the live list, so changes made by SpawnChess and RemoveChess show up in it.
    /// </summary>
    public List<GameObject> GetChessList(bool isCold)
    {
        if(isCold == true)
        {
            return coldList;
        }
        else
        {
            return warmList;
        }
    }
    
    // Failure prompt
    void Fail()
    {

    }

    IEnumerator SpawnBuildings()
    {
        // Waits a frame so MapController.Start has already run GenerateMap, which would otherwise
        // wipe the entries written below.
        yield return 0;

        // cold home
        coldHome = Instantiate(
            coldHomePrefab,
            new Vector3(0.5f, 4),
            Quaternion.identity
        );
        // The cold base covers columns 0–1 and rows 3–5; its centre (0.5, 4) is the middle of
        // those six cells.
        MapController.instance.ChangeMap(0, 3, coldOffset, coldHome);
        MapController.instance.ChangeMap(0, 4, coldOffset, coldHome);
        MapController.instance.ChangeMap(0, 5, coldOffset, coldHome);
        MapController.instance.ChangeMap(1, 3, coldOffset, coldHome);
        MapController.instance.ChangeMap(1, 4, coldOffset, coldHome);
        MapController.instance.ChangeMap(1, 5, coldOffset, coldHome);
        coldHome.GetComponent<BaseController>().Initialize(true, coldOffset);

        // warm home
        warmHome = Instantiate(
            warmHomePrefab,
            new Vector3(14.5f, 4),
            Quaternion.identity
        );
        MapController.instance.ChangeMap(14, 3, warmOffset, warmHome);
        MapController.instance.ChangeMap(14, 4, warmOffset, warmHome);
        MapController.instance.ChangeMap(14, 5, warmOffset, warmHome);
        MapController.instance.ChangeMap(15, 3, warmOffset, warmHome);
        MapController.instance.ChangeMap(15, 4, warmOffset, warmHome);
        MapController.instance.ChangeMap(15, 5, warmOffset, warmHome);
        warmHome.GetComponent<BaseController>().Initialize(false, warmOffset);

        // Spawn archer towers
        SpawnChess(true, 5, new Vector3(3, 1, 0));
        SpawnChess(true, 5, new Vector3(3, 7, 0));
        SpawnChess(false, 5, new Vector3(12, 1, 0));
        SpawnChess(false, 5, new Vector3(12, 7, 0));

        yield return 0;
    }

}
