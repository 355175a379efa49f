/*
 * Holds the stat table for every chess type, reached through a static instance. Awake picks that
 * instance; Start then fills a six-slot array whose indices follow the ChessList enum. Callers
 * read entries by name or by index through GetInfo. The table is empty until this Start has run,
 * so other scripts wait a frame before reading it, as ResourceController does when it copies the
 * costs.
 */
using UnityEngine;

public class InfoKeeper : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; every other script reaches the table through this field.
    /// </summary>
    public static InfoKeeper instance;
    
    [System.Serializable]
    public class ChessInfo
    {
        public int maxHP;
        public int damage;
        public int searchRange;
        public int attackRange;
        public bool blinkOnBirth;
        public bool AOE;
        public bool isTower;
        public int cost;
    };

    /// <summary>
    /// One entry per ChessList value, and each index is the enum's integer value. SpawnController
    /// uses the same numbers as its spawn order, with 0 for the home base.
    /// </summary>
    private ChessInfo[] infos = new ChessInfo[6];

    /// <summary>
    /// The order of these names fixes the array slots: Base is 0 and ArcherTower is 5.
    /// </summary>
    enum ChessList{
        Base, Saber, Archer, Assasin, Mage, ArcherTower
    }
    
    void Awake()
    {
        // The first object to wake keeps the instance, and any later copy destroys its own
        // GameObject, so one table is shared.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        // Base = 0
        // Saber = 1
        // Archer = 2
        // Assasin = 3
        // Mage = 4
        // ArcherTower = 5
    }
    
    void Start()
    {
        infos[(int)ChessList.Base] = new ChessInfo();
        ChessInfo bse = infos[(int)ChessList.Base];
        bse.maxHP = 30;
        bse.damage = 0;
        bse.searchRange = 0;
        bse.attackRange = 0;
        bse.blinkOnBirth = false;
        bse.AOE = false;
        bse.isTower = true;
        bse.cost = 0;

        infos[(int)ChessList.Saber] = new ChessInfo();
        ChessInfo saber = infos[(int)ChessList.Saber];
        saber.maxHP = 10;
        saber.damage = 1;
        saber.searchRange = 3;
        saber.attackRange = 1;
        saber.blinkOnBirth = false;
        saber.AOE = false;
        saber.isTower = false;
        saber.cost = 5;

        infos[(int)ChessList.Archer] = new ChessInfo();
        ChessInfo archer = infos[(int)ChessList.Archer];
        archer.maxHP = 4;
        archer.damage = 2;
        archer.searchRange = 3;
        archer.attackRange = 2;
        archer.blinkOnBirth = false;
        archer.AOE = false;
        archer.isTower = false;
        archer.cost = 8;

        infos[(int)ChessList.Assasin] = new ChessInfo();
        ChessInfo assasin = infos[(int)ChessList.Assasin];
        assasin.maxHP = 5;
        assasin.damage = 2;
        assasin.searchRange = 3;
        assasin.attackRange = 1;
        assasin.blinkOnBirth = true;
        assasin.AOE = false;
        assasin.isTower = false;
        assasin.cost = 10;

        infos[(int)ChessList.Mage] = new ChessInfo();
        ChessInfo mage = infos[(int)ChessList.Mage];
        mage.maxHP = 6;
        mage.damage = 1;
        mage.searchRange = 4;
        mage.attackRange = 3;
        mage.blinkOnBirth = false;
        mage.AOE = true;
        mage.isTower = false;
        mage.cost = 20;

        infos[(int)ChessList.ArcherTower] = new ChessInfo();
        ChessInfo archerTower = infos[(int)ChessList.ArcherTower];
        archerTower.maxHP = 15;
        archerTower.damage = 1;
        archerTower.searchRange = 3;
        archerTower.attackRange = 3;
        archerTower.blinkOnBirth = false;
        archerTower.AOE = false;
        archerTower.isTower = true;
        archerTower.cost = 25;
    }
    
    /// <summary>
    /// Looks a type up by its exact, case-sensitive name, spelled as the enum spells it, for
    /// example "Assasin". Any other string logs an error and returns null, so callers that read a
    /// field straight off the result fail on a bad name.
    /// </summary>
    public ChessInfo GetInfo(string chessName)
    {
        if(chessName == "Base")
        {
            return infos[(int)ChessList.Base];
        }
        else if(chessName == "Saber")
        {
            return infos[(int)ChessList.Saber];
        }
        else if(chessName == "Archer")
        {
            return infos[(int)ChessList.Archer];
        }
        else if(chessName == "Assasin")
        {
            return infos[(int)ChessList.Assasin];
        }
        else if(chessName == "Mage")
        {
            return infos[(int)ChessList.Mage];
        }
        else if(chessName == "ArcherTower")
        {
            return infos[(int)ChessList.ArcherTower];
        }
        else
        {
            Debug.LogError("Trying to get the info of an non-existing chess " + chessName + "!");
            return null;
        }
    }

    public ChessInfo GetInfo(int order)
    {
        // Only 0 to 5 are valid; for example, 6 or -1 logs an error and returns null.
        if(order >= 0 && order < infos.Length)
        {
            return infos[order];
        }
        else
        {
            Debug.LogError("Trying to get the info of an non-existing chess No." + order + "!");
            return null;
        }
    }
}
