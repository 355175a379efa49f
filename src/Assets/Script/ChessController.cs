/*
 * Runs one unit on a grid board: each call to TikTok makes one decision to blink, attack or step,
 * and coroutines then animate that choice. Start reads the unit's stats into its fields, and
 * Initialize gives it a side, a grid cell and a code. All decisions read MapController's shared
 * grids: VerboseMap holds cell codes, where 0 means free; ObjectMap holds the object in each cell;
 * TerrainMap holds the value to put back when a cell is left. The attacking, blinking and rotating
 * flags are set by coroutines and hold off new decisions until the current one ends. OnDestroy
 * clears the unit's cell and reports the kill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChessController : MonoBehaviour
{
    /// <summary>
    /// In Attack, the clip's name picks where the sound plays and how loud; a clip with any other
    /// name is not played.
    /// </summary>
    public AudioClip attackSound;
    private Rigidbody2D rb;
    /// <summary>
    /// Set at the end of Start, so TikTok does nothing until the components are fetched and the
    /// stats are loaded.
    /// </summary>
    private bool ready;
    /// <summary>
    /// Side flag. Cold units treat codes of 200 and up as enemies, march toward +x and face +x.
    /// Other units treat codes 100 to 199 as enemies and march toward -x.
    /// </summary>
    private bool isCold;
    /// <summary>
    /// A tower never moves (Move returns at once) and never turns (RotateToward skips its loop),
    /// but it still attacks.
    /// </summary>
    public bool isTower;
    /// <summary>
    /// The target is kept across ticks and is never set back to null here. A destroyed target
    /// compares equal to null through Unity's object equality, which sends TikTok back to
    /// searching.
    /// </summary>
    private GameObject target;
    private bool attacking;
    private bool blinking;
    private bool rotating;
    private HPManager hPManager;
    public float attackInterval = 1.0f;

    public GameObject deathBlastPrefab;
    public Vector3 deathBlastColor;

    /// <summary>
    /// Units per second. MoveToward multiplies a direction by this to set the velocity, and one
    /// grid cell is one world unit.
    /// </summary>
    private float movementSpeed = 3.5f;
    /// <summary>
    /// Degrees per second used by RotateToward.
    /// </summary>
    private float angularSpeed = 240f;
  
    /// <summary>
    /// The values from damage to AOE are defaults; MountInfo overwrites them from InfoKeeper when a
    /// match is found.
    /// </summary>
    private int damage = 1;
    private int searchRange = 3;
    private int attackRange = 1;
    /// <summary>
    /// A one-shot flag: it is cleared after the first successful blink and is not set again here.
    /// </summary>
    private bool holdBlink;
    private bool AOE;

    /// <summary>
    /// posX is the column index, checked against col, and posY is the row index, checked against
    /// row. chessCode is the value written into VerboseMap for the unit's cell.
    /// </summary>
    int posX, posY, chessCode;

    /// <summary>
    /// Optional attack components. Attack calls each one that is present, so a unit may fire more
    /// than one.
    /// </summary>
    private SaberController saberController;
    private ArcherController archerController;
    private MageAttack mageAttack;
    private AssasinAttack assasinAttack;

    // Start is called before the first frame update
    void Start()
    {
        // The components must be fetched before MountInfo, because MountInfo writes the max HP
        // through hPManager.
        rb = GetComponent<Rigidbody2D>();
        hPManager = GetComponent<HPManager>();
        saberController = GetComponent<SaberController>();
        archerController = GetComponent<ArcherController>();
        mageAttack = GetComponent<MageAttack>();
        assasinAttack = GetComponent<AssasinAttack>();

        MountInfo();

        ready = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. Destroy runs OnDestroy, and that frees the grid cell and awards
        // resources.
        if (hPManager.CurrentHP() <= 0)
        {
            if (deathBlastPrefab != null)
            {
                GameObject go = Instantiate(deathBlastPrefab, rb.transform.position, Quaternion.identity);
                go.GetComponent<DeathBlastController>().SetColor(deathBlastColor);
            }

            Destroy(gameObject);
        }
    }

    public int ChessCode()
    {
        return chessCode;
    }

    /// <summary>
    /// Static, so it is shared by every unit. It is cleared at the end of each TikTok, and nothing
    /// in this class sets it to true.
    /// </summary>
    public static bool tikToking = false;
    /// <summary>
    /// Unity runs a started coroutine at once up to its first yield. So BlinkCounter sets blinking
    /// before the second block is checked, and a blink uses up the whole tick.
    /// </summary>
    public void TikTok()
    {
        // blink
        if (ready && !attacking && !blinking && holdBlink)
        {
            GameObject farthestTarget = SearchForFarthestTarget();
            if(farthestTarget!= null)
                if (BlinkToward(farthestTarget))
                {
                    StartCoroutine(BlinkCounter());

                    holdBlink = false;
                }
        }

        //attack or move toward
        if (ready && !attacking && !blinking)
        {
            if (target != null)
            { // has target
                if (ChessDistance(target) <= attackRange)
                {
                    StartCoroutine(Attack());
                }
                else
                {
                    // The current target is out of attack range, so any enemy already in range
                    // takes its place. If there is none, the unit steps toward the old target.
                    GameObject potentialTarget = SearchForTarget(attackRange); //found target in range
                    if (potentialTarget != null)
                    {
                        target = potentialTarget;
                        StartCoroutine(Attack());
                    }
                    else Move();
                }
            }
            else
            { // no target
                GameObject newTarget = SearchForTarget(searchRange);
                if (newTarget != null)
                {
                    target = newTarget;
                    // The call recurses once with the new target set, so it goes to the has-target
                    // branch. It attacks in the same tick if the target is in range, and otherwise
                    // steps toward it.
                    this.TikTok();
                }
                else Move();
            }
        }

        tikToking = false;
    }

    IEnumerator Attack()
    {
        // FromToRotation turns the unit's forward axis toward the target. That axis is +x for cold
        // units and -x for the others, which matches the facings used in MoveToward.
        if(isCold)
            StartCoroutine(RotateToward(Quaternion.FromToRotation(Vector3.right, target.transform.position - rb.transform.position)));
        else
            StartCoroutine(RotateToward(Quaternion.FromToRotation(Vector3.left, target.transform.position - rb.transform.position)));
        
        // Waits frame by frame until the turn ends. The target may die during this wait, so it is
        // checked again below.
        while(rotating)
        {
            yield return 0;
        }

        if (target != null)
        {
            if(attackSound != null && attackSound.name == "archer_attack")
            {
                AudioSource.PlayClipAtPoint(attackSound, transform.position, 0.3f);
            }
            else if (attackSound != null && attackSound.name == "saber_attack")
            {
                // Saber and mage sounds play 10 units back along z, and the saber sound has a
                // volume of 2.0 instead of 0.3.
                AudioSource.PlayClipAtPoint(attackSound, transform.position - new Vector3(0.0f, 0.0f, 10.0f), 2.0f);
            }
            else if (attackSound != null && attackSound.name == "assasin_attack")
            {
                AudioSource.PlayClipAtPoint(attackSound, transform.position, 0.3f);
            }
            else if (attackSound != null && attackSound.name == "mage_attack")
            {
                AudioSource.PlayClipAtPoint(attackSound, transform.position - new Vector3(0.0f, 0.0f, 10.0f), 0.3f);
            }
            

            // The cooldown starts before damage is dealt. The attacking flag then blocks TikTok
            // for attackInterval seconds.
            StartCoroutine(AttackCounter());
            
            if (saberController)
            {
                saberController.SaberAttack(target.transform.position - transform.position);
            }
            if (archerController)
            {
                archerController.ArcherAttack(target.transform.position - transform.position);
            }
            if(mageAttack)
            {
                mageAttack.Attack();
            }
            if (assasinAttack)
            {
                assasinAttack.target = new Vector2(target.transform.position.x, target.transform.position.y);
                assasinAttack.Attack();
            }

            // AOE damage is centred on this unit's own cell, not on the target's, and it uses the
            // same attackRange diamond.
            if(!AOE)
            {
                target.GetComponent<HPManager>().Hurt(damage);
            }
            else
            {
                AOEAttack();
            }
        }
    }

    private void Move()
    {
        if (isTower) return;

        // Each step does its grid bookkeeping right away. The old cell gets its terrain value
        // back, the new cell gets chessCode and this object, and posX or posY changes, all before
        // the animation ends. Other units therefore see the new cell as taken at once.
        int[,] map = MapController.instance.VerboseMap();
        GameObject[,] objMap = MapController.instance.ObjectMap();
        int[,] terrainMap = MapController.instance.TerrainMap();

        if (target == null)
        { //move to row
            bool moved = false;
            // With no target, the unit moves one cell along its row: +x for cold units and -x for
            // the others, and only into a cell inside the board whose value is 0.
            if (isCold && posX + 1 < MapController.instance.col && map[posX + 1, posY] == 0) //can move to right
            {
                moved = true;
                StartCoroutine(MoveToward(new Vector2(1, 0)));

                map[posX, posY] = terrainMap[posX, posY];
                map[posX + 1, posY] = chessCode;

                objMap[posX, posY] = null;
                objMap[posX + 1, posY] = gameObject;
                posX += 1;
            }
            else if (!isCold && posX - 1 >= 0 && map[posX - 1, posY] == 0)   //can move to left
            {
                moved = true;
                StartCoroutine(MoveToward(new Vector2(-1, 0)));

                map[posX, posY] = terrainMap[posX, posY];
                map[posX - 1, posY] = chessCode;

                objMap[posX, posY] = null;
                objMap[posX - 1, posY] = gameObject;
                posX -= 1;
            }

            // If the row step is blocked, the unit steps sideways in y. It picks at random when
            // both ways are free. If neither is free, direction stays -1 and the unit waits.
            if (!moved)
            { //can't move horizontally
                int direction = -1;
                bool canMoveUp = (posY - 1 >= 0 && map[posX, posY - 1] == 0);
                bool canMoveDown = (posY + 1 < MapController.instance.row && map[posX, posY + 1] == 0);
                if (canMoveDown && canMoveUp)
                {
                    direction = Random.Range(0, 2);
                }
                else if (canMoveUp)
                {
                    direction = 0;
                }
                else if (canMoveDown)
                {
                    direction = 1;
                }

                if (direction == 0)
                {
                    StartCoroutine(MoveToward(new Vector2(0, -1)));
                    map[posX, posY] = terrainMap[posX, posY];
                    map[posX, posY - 1] = chessCode;
                    objMap[posX, posY] = null;
                    objMap[posX, posY - 1] = gameObject;
                    posY -= 1;
                }
                else if (direction == 1)
                {
                    StartCoroutine(MoveToward(new Vector2(0, 1)));
                    map[posX, posY] = terrainMap[posX, posY];
                    map[posX, posY + 1] = chessCode;
                    objMap[posX, posY] = null;
                    objMap[posX, posY + 1] = gameObject;
                    posY += 1;
                }
            }
        }
        else
        { //move to target
            int dx, dy;
            // A Base target has no ChessController, so fixed cells stand in for it: (14,4) for
            // codes below 200 and (1,4) for the rest. dx and dy are signed offsets from the unit
            // to that cell.
            if (target.CompareTag("Base"))
            {
                if (chessCode < 200)
                {
                    dx = 14 - posX;
                    dy = 4 - posY;
                }
                else
                {
                    dx = 1 - posX;
                    dy = 4 - posY;
                }
            }
            else
            {
                dx = target.GetComponent<ChessController>().posX - posX;
                dy = target.GetComponent<ChessController>().posY - posY;
            }
            
            int direction = -1; //0 = posX, 1 = posY, -1 = no
            // Each flag is true when a one-cell step along that axis would shrink the offset and
            // the cell is free.
            bool deDirX = (dx != 0 && map[posX + (int)Mathf.Sign(dx), posY] == 0);
            bool deDirY = (dy != 0 && map[posX, posY + (int)Mathf.Sign(dy)] == 0);
            if (deDirX && deDirY)
            {
                direction = Random.Range(0, 2);
            }
            else if (deDirX)
            {
                direction = 0;
            }
            else if (deDirY)
            {
                direction = 1;
            }

            //If target aligns, move verticle
            if (direction == -1)
            {
                if (dx == 0)
                {
                    bool canMoveLeft = (posX - 1 >= 0 && map[posX - 1, posY] == 0);
                    bool canMoveRight = (posX + 1 < MapController.instance.col && map[posX + 1, posY] == 0);
                    if (canMoveLeft && canMoveRight)
                    {
                        direction = 0;
                        dx = Random.Range(0, 2) * 2 - 1;
                    }
                    else if (canMoveLeft)
                    {
                        direction = 0;
                        dx = -1;
                    }
                    else if (canMoveRight)
                    {
                        direction = 0;
                        dx = 1;
                    }
                }
                else if (dy == 0)
                {
                    bool canMoveDown = (posY - 1 >= 0 && map[posX, posY - 1] == 0);
                    bool canMoveUp = (posY + 1 < MapController.instance.row && map[posX, posY + 1] == 0);
                    if (canMoveDown && canMoveUp)
                    {
                        direction = 1;
                        dy = Random.Range(0, 2) * 2 - 1;
                    }
                    else if (canMoveDown)
                    {
                        direction = 1;
                        dy = -1;
                    }
                    else if (canMoveUp)
                    {
                        direction = 1;
                        dy = 1;
                    }
                }
            }

            //move
            if (direction == 0)
            {
                // Mathf.Sign returns 1 for 0, but direction 0 is picked only when dx is nonzero,
                // so the step always follows dx's sign.
                StartCoroutine(MoveToward(new Vector2(Mathf.Sign(dx), 0)));
                map[posX, posY] = terrainMap[posX, posY];
                map[posX + (int)Mathf.Sign(dx), posY] = chessCode;

                objMap[posX, posY] = null;
                objMap[posX + (int)Mathf.Sign(dx), posY] = gameObject;
                posX += (int)Mathf.Sign(dx);
            }
            else if (direction == 1)
            {
                StartCoroutine(MoveToward(new Vector2(0, Mathf.Sign(dy))));
                map[posX, posY] = terrainMap[posX, posY];
                map[posX, posY + (int)Mathf.Sign(dy)] = chessCode;

                objMap[posX, posY] = null;
                objMap[posX, posY + (int)Mathf.Sign(dy)] = gameObject;
                posY += (int)Mathf.Sign(dy);
            }
        }
    }

    /// <summary>
    /// Scans a diamond of Manhattan radius `range` by taking absolute offsets with all four sign
    /// pairs, so cells on an axis are visited twice. A match replaces the result only at a strictly
    /// smaller distance, so the first cell found at the smallest distance wins. targetDistance
    /// starts at 100, above any radius used here.
    /// </summary>
    private GameObject SearchForTarget(int range)
    {
        int[,] map = MapController.instance.VerboseMap();
        GameObject[,] objMap = MapController.instance.ObjectMap();
        int targetDistance = 100;
        GameObject target = null;

        for (int abs_dx = 0; abs_dx <= range; abs_dx++)
        {
            for (int abs_dy = 0; abs_dy <= range - abs_dx; abs_dy++)
            {
                for (int dirX = -1; dirX <= 1; dirX += 2)
                {
                    for (int dirY = -1; dirY <= 1; dirY += 2)
                    {
                        if (posX + abs_dx * dirX >= 0 && posX + abs_dx * dirX < MapController.instance.col &&
                            posY + abs_dy * dirY >= 0 && posY + abs_dy * dirY < MapController.instance.row)
                        {
                            if ((isCold && map[posX + abs_dx * dirX, posY + abs_dy * dirY] >= 200)
                                || (!isCold && map[posX + abs_dx * dirX, posY + abs_dy * dirY] >= 100 && map[posX + abs_dx * dirX, posY + abs_dy * dirY] < 200))
                            {
                                if (abs_dx + abs_dy < targetDistance)
                                {
                                    targetDistance = abs_dx + abs_dy;
                                    target = objMap[posX + abs_dx * dirX, posY + abs_dy * dirY];
                                }
                            }
                        }
                    }
                }
            }
        }

        return target;
    }

    /// <summary>
    /// Walks along the unit's own row in its facing direction. It stops at the board edge or at a
    /// cell holding exactly 100 or 200, and records each enemy cell it passes, so the last one
    /// recorded is the farthest. Example for a non-cold unit at x=10 with cells 9:0, 8:150, 7:0,
    /// 6:120, 5:100: it records 8, then 6, stops at 5, and returns the object at 6.
    /// </summary>
    private GameObject SearchForFarthestTarget()  //For blink only
    {
        int[,] map = MapController.instance.VerboseMap();
        GameObject[,] objMap = MapController.instance.ObjectMap();
        GameObject target = null;
        int dir = 0;
        int fDx = posX;

        if (isCold) dir = 1;
        else dir = -1;

        for(; ;)
        {
            fDx += dir;
            if (fDx < 0 || fDx >= MapController.instance.col) break;
            if (map[fDx,posY] == 100 || map[fDx, posY] == 200) break;

            // Cold units keep only values above 200. Non-cold units keep only 101 to 199.
            if (isCold && map[fDx, posY] <= 200) continue;
            else if (!isCold && map[fDx, posY] <= 100) continue;
            else if (!isCold && map[fDx, posY] >= 200) continue;

            target = objMap[fDx, posY];
        }

        return target;
    }

    /// <summary>
    /// Holds blinking for one frame and raises movementSpeed tenfold for that frame only.
    /// MoveToward reads movementSpeed once, at the moment it sets the velocity.
    /// </summary>
    IEnumerator BlinkCounter()
    {
        blinking = true;

        movementSpeed *= 10;
        yield return 0;
        movementSpeed /= 10;

        blinking = false;
    }

    /// <summary>
    /// Keeps TikTok from starting a new attack, blink or move until attackInterval seconds have
    /// passed.
    /// </summary>
    IEnumerator AttackCounter()
    {
        attacking = true;
        yield return new WaitForSeconds(attackInterval);
        attacking = false;
    }

    /// <summary>
    /// Sets side, cell and code. Start and MountInfo do not touch these, and every search and move
    /// reads them, so they must be set before the first TikTok.
    /// </summary>
    public void Initialize(bool cold, int positionX, int positionY, int codeForChess)
    {
        isCold = cold;
        posX = positionX;
        posY = positionY;
        chessCode = codeForChess;
    }

    private void OnDestroy()
    {
        // Because posX and posY are updated when a step begins, the cell cleared here is the one
        // the unit was moving into. The other side (!isCold) gets the kill, keyed by chessCode %
        // 100; for example, code 203 gives 3.
        SpawnController.instance.RemoveChess(isCold, gameObject);
        MapController.instance.ObjectMap()[posX, posY] = null;
        MapController.instance.VerboseMap()[posX, posY] = MapController.instance.TerrainMap()[posX, posY];
        ResourceController.instance.KillForResource(!isCold,chessCode % 100);
    }

    /// <summary>
    /// The distance to a Base uses the same fixed cells as Move and takes one off dy when dy is
    /// above 1. For example, code 150 at (12,7) gives dx = 2 and dy = 3 - 1 = 2, a distance of 4.
    /// The distance to another unit is plain Manhattan distance.
    /// </summary>
    private int ChessDistance(GameObject chess)
    {
        int dx, dy;

        if (chess.CompareTag("Base"))
        {
            if (chessCode < 200)
            {
                dx = Mathf.Abs(posX - 14);
                dy = Mathf.Abs(posY - 4);
                if (dy > 1)
                {
                    dy--;
                }

                return dx + dy;
            }
            else
            {
                dx = Mathf.Abs(posX - 1);
                dy = Mathf.Abs(posY - 4);
                if (dy > 1)
                {
                    dy--;
                }

                return dx + dy;
            }
        }
        else
        {
            ChessController cc = chess.GetComponent<ChessController>();
            dx = Mathf.Abs(posX - cc.posX);
            dy = Mathf.Abs(posY - cc.posY);
            return dx + dy;
        }   
    }

    private IEnumerator MoveToward(Vector2 direction)
    {
        // Usually one cell away. A blink passes the full offset to a cell next to its target, so
        // aim may be several cells off on both axes.
        Vector3 aim = rb.transform.position + new Vector3(direction.x, direction.y, 0);

        // The branch is picked by the first sign that passes the 0.1 threshold, in the order -x,
        // +x, -y, +y. The velocity still carries both parts of a diagonal blink offset, and only
        // that axis is watched for the stop.
        if (direction.x < -0.1f)
        {
            if (isCold) StartCoroutine(RotateToward(Quaternion.Euler(0, 0, 180)));
            else StartCoroutine(RotateToward(Quaternion.Euler(0, 0, 0)));

            while (rotating)
            {
                yield return null;
            }

            rb.velocity = direction * movementSpeed;
            while (rb.transform.position.x > aim.x)
            {
                yield return null;
            }
        }
        else if (direction.x > 0.1f)
        {
            if (isCold) StartCoroutine(RotateToward(Quaternion.Euler(0, 0, 0)));
            else StartCoroutine(RotateToward(Quaternion.Euler(0, 0, 180)));

            while (rotating)
            {
                yield return null;
            }

            rb.velocity = direction * movementSpeed;
            while (rb.transform.position.x < aim.x)
            {
                yield return null;
            }
        }
        else if (direction.y < -0.1f)
        {
            if (isCold) StartCoroutine(RotateToward(Quaternion.Euler(0, 0, -90)));
            else StartCoroutine(RotateToward(Quaternion.Euler(0, 0, 90)));

            while (rotating)
            {
                yield return null;
            }

            rb.velocity = direction * movementSpeed;
            while (rb.transform.position.y > aim.y)
            {
                yield return null;
            }
        }
        else if (direction.y > 0.1f)
        {
            if (isCold) StartCoroutine(RotateToward(Quaternion.Euler(0, 0, 90)));
            else StartCoroutine(RotateToward(Quaternion.Euler(0, 0, -90)));

            while (rotating)
            {
                yield return null;
            }

            rb.velocity = direction * movementSpeed;
            while (rb.transform.position.y < aim.y)
            {
                yield return null;
            }
        }

        // The loop stops on the first frame past aim, so the position is snapped to aim exactly.
        // This keeps world positions in line with grid cells.
        rb.velocity = Vector2.zero;
        rb.transform.position = aim;

        yield return null;
    }

    private IEnumerator RotateToward(Quaternion aim)
    {
        rotating = true;
        // Turns by at most angularSpeed * deltaTime degrees per frame until it is within 1 degree
        // of the aim. At 240 degrees per second and 60 fps, that is 4 degrees per frame, about 45
        // frames for a half turn. Towers skip the loop, so rotating is cleared at once.
        while (!isTower && Mathf.Abs(Quaternion.Angle(rb.transform.rotation, aim)) > 1)
        {
            float step = Time.deltaTime * angularSpeed;
            rb.transform.rotation = Quaternion.RotateTowards(rb.transform.rotation, aim, step);
            yield return 0;
        }
        rotating = false;
    }

    private bool BlinkToward(GameObject obj)
    {
        int[,] map = MapController.instance.VerboseMap();
        GameObject[,] objMap = MapController.instance.ObjectMap();
        int[,] terrainMap = MapController.instance.TerrainMap();

        bool[] canMove = new bool[4];
        bool hasChoice = false;

        int tPosX = obj.GetComponent<ChessController>().posX;
        int tPosY = obj.GetComponent<ChessController>().posY;

        // Indices 0 to 3 stand for the free cells left, right, below and above the target.
        if (tPosX - 1 >= 0 && map[tPosX - 1, tPosY] == 0)
        {
            canMove[0] = true;
            hasChoice = true;
        }
        if (tPosX + 1 < MapController.instance.col && map[tPosX + 1, tPosY] == 0)
        {
            canMove[1] = true;
            hasChoice = true;
        }
        if (tPosY - 1 >= 0 && map[tPosX, tPosY - 1] == 0)
        {
            canMove[2] = true;
            hasChoice = true;
        }
        if (tPosY + 1 < MapController.instance.row && map[tPosX, tPosY + 1] == 0)
        {
            canMove[3] = true;
            hasChoice = true;
        }

        if (!hasChoice) 
            return false;

        int tryTime = 0;
        int choice = -1;
        bool validResult = false;
        // Tries random sides up to 20 times. If only one side is free, all 20 tries miss with
        // chance 0.75^20, about 0.3%, and the blink fails for this tick.
        do
        {
            choice = Random.Range(0, 4);
            validResult = canMove[choice];
            tryTime++;
        }
        while (tryTime < 20 && !validResult); //safe time

        if (!validResult)
            return false;

        Vector2 direction = Vector2.zero;
        if (choice == 0)
        {
            // The direction is the full offset from this unit's cell to the chosen free cell next
            // to the target, not a single step.
            direction = new Vector2(tPosX - 1 - posX, tPosY - posY);
        }
        else if (choice == 1)
        {
            direction = new Vector2(tPosX + 1 - posX, tPosY - posY);
        }
        else if (choice == 2)
        {
            direction = new Vector2(tPosX - posX, tPosY - 1 - posY);
        }
        else if (choice == 3)
        {
            direction = new Vector2(tPosX - posX, tPosY + 1 - posY);
        }
        else
        {
            Debug.LogError("Blink Target Reachable but choice of direction is -1");
            return false;
        }

        StartCoroutine(MoveToward(direction));
        map[posX, posY] = terrainMap[posX, posY];
        map[posX + (int)direction.x, posY + (int)direction.y] = chessCode;
        objMap[posX, posY] = null;
        objMap[posX + (int)direction.x, posY + (int)direction.y] = gameObject;
        posX += (int)direction.x;
        posY += (int)direction.y;

        return true;
    }

    private void AOEAttack()
    {
        int[,] map = MapController.instance.VerboseMap();
        GameObject[,] objMap = MapController.instance.ObjectMap();

        // Scans the same diamond as SearchForTarget. When an absolute offset is 0, only the +1
        // sign is tried, so each cell is visited exactly once and no enemy is hurt twice. For
        // attackRange 1, it visits (0,0), (0,-1), (0,1), (-1,0) and (1,0) relative to this unit.
        for (int abs_dx = 0; abs_dx <= attackRange; abs_dx++)
        {
            for (int abs_dy = 0; abs_dy <= attackRange - abs_dx; abs_dy++)
            {
                for (int dirX = abs_dx == 0 ? 1 : -1; dirX <= 1; dirX += 2)
                {
                    for (int dirY = abs_dy == 0 ? 1 : -1; dirY <= 1; dirY += 2)
                    {
                        if (posX + abs_dx * dirX >= 0 && posX + abs_dx * dirX < MapController.instance.col &&
                            posY + abs_dy * dirY >= 0 && posY + abs_dy * dirY < MapController.instance.row)
                        {
                            if ((isCold && map[posX + abs_dx * dirX, posY + abs_dy * dirY] >= 200)
                                || (!isCold && map[posX + abs_dx * dirX, posY + abs_dy * dirY] >= 100 && map[posX + abs_dx * dirX, posY + abs_dy * dirY] < 200))
                            {
                                objMap[posX + abs_dx * dirX, posY + abs_dy * dirY].GetComponent<HPManager>().Hurt(damage);
                            }
                        }
                    }
                }
            }
        }

    }

    private bool MountInfo()
    {
        // Stats are looked up by the object's tag. On failure, the field defaults stay in place,
        // the max HP is not set, and Start ignores the returned false.
        InfoKeeper.ChessInfo info = InfoKeeper.instance.GetInfo(gameObject.tag);
        if(info == null)
        {
            Debug.LogError("" + gameObject.name + " MountInfo failed!");
            return false;
        }

        hPManager.SetMaxHP(info.maxHP);
        damage = info.damage;
        attackRange = info.attackRange;
        searchRange = info.searchRange;
        holdBlink = info.blinkOnBirth;
        AOE = info.AOE;

        return true;
    }

}
