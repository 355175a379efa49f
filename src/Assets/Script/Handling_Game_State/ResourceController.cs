/*
 * Keeps gold for the cold and warm sides, adds one gold per side at a fixed rate every frame and
 * shows the totals in two Text fields. A spawn request is charged only when SpawnController
 * reports success, and a kill pays back half the unit's cost. Costs are copied from InfoKeeper one
 * frame after Start, so until then every unit costs 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResourceController : MonoBehaviour
{
    public Text coldGoldText;
    public Text warmGoldText;

    public float coldGoldPerSecond = 1f;
    public float warmGoldPerSecond = 1f;
    public float killingBountyPercentage = 0.5f;

    /// <summary>
    /// Indexed by chess order, the same numbers InfoKeeper and SpawnController use.
    /// </summary>
    private int[] chessGoldCost = {0,0,0,0,0,0};
    private int coldGold = 15;
    private int warmGold = 15;

    // update the gold
    private float coldCounter = 0;
    private float warmCounter = 0;

    // Critical Data
    public static ResourceController instance;

    /// <summary>
    /// Pays floor(cost × 0.5) with the default percentage: a Mage (20) gives 10, a Saber (5) gives
    /// 2.
    /// </summary>
    public void KillForResource (bool isCold, int order)
    {
        if(isCold)
        {
            coldGold += Mathf.FloorToInt(chessGoldCost[order] * killingBountyPercentage);
        }
        else
        {
            warmGold += Mathf.FloorToInt(chessGoldCost[order] * killingBountyPercentage);
        }
    }

    /// <summary>
    /// Checks the balance first, then deducts only if SpawnChess placed the unit. It returns true
    /// on every path, so the result tells a caller nothing about success.
    /// </summary>
    public bool SpawnWithResource(bool isCold, int order, Vector3 pos)
    {
        if(isCold)
        {
            if(coldGold >= chessGoldCost[order])
            {
                if(SpawnController.instance.SpawnChess(isCold, order, pos))
                {
                    coldGold -= chessGoldCost[order]; // only when spawning success
                }
            } 
            else
            {
                NotEnoughGold();
            }
        }
        else
        {
            if(warmGold >= chessGoldCost[order])
            {
                if(SpawnController.instance.SpawnChess(isCold, order, pos))
                {
                    warmGold -= chessGoldCost[order];
                }
            }
            else
            {
                NotEnoughGold();
            }
        }
        
        return true;    // failure prompt inside
    }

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

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(InitializeGoldList());
    }

    // Update is called once per frame
    void Update()
    {
        GoldGrow();
    }

    void GoldGrow()
    {
        coldCounter += Time.deltaTime;
        warmCounter += Time.deltaTime;

        // With 1 gold per second, a counter of 1.02 adds one gold and keeps 0.02, so the fraction
        // carries over. At most one gold per side is added each frame.
        if(coldCounter > 1f/coldGoldPerSecond)
        {
            coldGold += 1;
            coldCounter -= 1f/coldGoldPerSecond;
        }

        if(warmCounter > 1f/warmGoldPerSecond)
        {
            warmGold += 1;
            warmCounter -= 1f/warmGoldPerSecond;
        }

        coldGoldText.text = "Gold: " + coldGold;
        warmGoldText.text = "Gold: " + warmGold;
    }

    void NotEnoughGold()
    {

    }

    // initialize the list
    IEnumerator InitializeGoldList()
    {
        // Waiting one frame lets InfoKeeper's Start fill its table before it is read.
        yield return 0;

        for(int i = 0; i < chessGoldCost.Length; i++)
        {
            chessGoldCost[i] = InfoKeeper.instance.GetInfo(i).cost;
        }

        yield return 0;
    }
}
