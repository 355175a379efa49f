/*
 * Drives one player's hero. Each frame it moves the hero from the left stick, spawns units from
 * the face buttons, and runs a four-way build board on the right stick. isCold picks suffix "1" or
 * "2" for every input name, so the same script serves both players. Board selections show the
 * chosen type's stats from InfoKeeper in screen-space labels that follow the hero. All spawns go
 * through ResourceController at the hero's position.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroController : MonoBehaviour
{
    public float movementSpeed = 4f;
    public bool isCold = true;

    private Rigidbody2D rb;

    // label
    public string[] chessNames = new string[] {"Saber","Archer","Assasin","Mage"};

    // control the building board
    public GameObject[] spawnList;
    public float boardDisappearTime;
    public GameObject board;
    public GameObject arrow;
    public SpriteRenderer boardSpriteRenderer;
    public Sprite [] boardSprites;

    /// <summary>
    /// -1 means no hide countdown is running; otherwise it holds the time the stick was released.
    /// </summary>
    private float boardCurrentTime;
    /// <summary>
    /// 0 means none; 1 to 4 mean up, right, down and left.
    /// </summary>
    private int chooseDirection;
    private bool boardActive;
    /// <summary>
    /// Mirrors the direction and indexes boardSprites, so that array needs five sprites, slot 0
    /// being the neutral board.
    /// </summary>
    private int imageType;

    // label
    public RectTransform textRectTransform;
    public Text nameText;
    public Text hpText;
    public Text dmgText;
    public Text rangeText;
    public Text costText;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        boardCurrentTime = -1f;
        boardActive = false;
        imageType = 0;
        chooseDirection = 0;
        SetName("");
    }

    // Update is called once per frame
    void Update()
    {
        // label
        textRectTransform.position = (Vector2)Camera.main.WorldToScreenPoint(transform.position);

        string coldWarmY_key;
        if(isCold)
        {
            coldWarmY_key = "1";
        } else {
            coldWarmY_key = "2";
        }

        string horizontal_key = "Horizontal" + coldWarmY_key;
        string vertical_key = "Vertical" + coldWarmY_key;
        string X_key = "X" + coldWarmY_key;
        string Y_key = "Y" + coldWarmY_key;
        string spawn_key = "SpawnKey" + coldWarmY_key;

        // normal spawn
        string[] YBAX = {"_Y", "_B", "_A", "_X"};
        int order = 0;
        foreach (string keyName in YBAX) 
        {
            order ++;
            if(Input.GetButtonDown(keyName+coldWarmY_key))
            {
                ResourceController.instance.SpawnWithResource(isCold, order, transform.position);
            }
        }

        // Move
        float x = Input.GetAxis(horizontal_key);
        float y = Input.GetAxis(vertical_key);

        // Snaps each axis to -1, 0 or 1, so movement is eight-way at a fixed speed.
        y = Round(y);
        x = Round(x);

        // A diagonal has length √2, and 0.707 ≈ 1/√2 brings it back to movementSpeed.
        if(Mathf.Approximately(y,0) || Mathf.Approximately(x,0)){
            rb.velocity = new Vector2(x, y) * movementSpeed;
        } else {
            rb.velocity = new Vector2(x, y) * 0.707f * movementSpeed;
        }

        float X;
        float Y;

        X = Input.GetAxisRaw(X_key);
        Y = Input.GetAxisRaw(Y_key);

        // for low threshold
        if(Mathf.Abs(X) + Mathf.Abs(Y) > 0.8f)
        {
            // when press   
            if(!boardActive)
            {
                boardActive = true;
                board.SetActive(true);
            }
            boardCurrentTime = -1f;
        } else {
            // when release
            if(imageType != 0)
            {
                imageType = 0;
                chooseDirection = 0;
                boardSpriteRenderer.sprite = boardSprites[0];
                
                SetName("");
            }
            // The first released frame starts the countdown; the board hides once
            // boardDisappearTime has passed without the stick being held again.
            if(boardActive && boardCurrentTime < 0) 
            {
                boardCurrentTime = Time.time;
                // register the building board disappearing time
            } else if(boardActive && Time.time - boardCurrentTime > boardDisappearTime) 
            {
                // when time's out
                boardActive = false;
                board.SetActive(false);
                boardCurrentTime = -1f;
            }
        }

        if(boardActive)
        {
            X = Round(X);
            Y = Round(Y);
            
            int direction = 0;
            // Horizontal wins on a diagonal: (1, 1) becomes (1, 0) and selects right.
            if(Mathf.Abs(X) > 0.5f)
            {
                Y = 0;
            }
            if(-0.5f < X && X < 0.5f && Y > 0.5f)
            {
                arrow.transform.rotation = Quaternion.Euler(0, 0, 0) ;
                direction = 1;
            }
            else if(X > 0.5f && -0.5f < Y && Y < 0.5f)
            {
                arrow.transform.rotation = Quaternion.Euler(0, 0, -90) ;
                direction = 2;
            }
            else if(-0.5f < X && X < 0.5f && Y < -0.5f)
            {
                arrow.transform.rotation = Quaternion.Euler(0, 0, 180) ;
                direction = 3;
            }
            else if(X < -0.5f  && -0.5f < Y && Y < 0.5f)
            {
                arrow.transform.rotation = Quaternion.Euler(0, 0, 90) ;
                direction = 4;
            }



            // A change of selection only updates the sprite and labels, so a spawn press in that
            // same frame is ignored.
            if(direction != chooseDirection)
            {
                chooseDirection = direction;
                imageType = direction;
                Debug.Log(imageType);
                boardSpriteRenderer.sprite = boardSprites[imageType];

                if(imageType != 0)
                {
                    SetName(chessNames[imageType - 1]);
                } else {
                    SetName("");
                }
            }
            else
            {
                if(Input.GetButtonDown(spawn_key))
                {
                    switch(chooseDirection)
                    {
                        case 1:
                            ResourceController.instance.SpawnWithResource(isCold, 1, transform.position);
                            break;
                        case 2:
                            ResourceController.instance.SpawnWithResource(isCold, 2, transform.position);
                            break;
                        case 3:
                            ResourceController.instance.SpawnWithResource(isCold, 3, transform.position);
                            break;
                        case 4:
                            ResourceController.instance.SpawnWithResource(isCold, 4, transform.position);
                            break;
                        default:                            
                            break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Values strictly between -0.8 and 0.8 become 0: 0.5 gives 0, 0.9 gives 1 and -0.95 gives -1.
    /// </summary>
    float Round(float a)
    {
        if(a < 0.8f && a > -0.8f)
        {
            return 0;
        } else if(a > 0.8f){
            return 1;
        } else {
            return -1;
        }

    }

    /// <summary>
    /// An empty string clears every label. Any other name must be a key InfoKeeper knows, because
    /// each stat line reads a field straight off GetInfo's result. The range line shows
    /// attackRange.
    /// </summary>
    void SetName(string type)
    {
        if(type == "")
        {
            nameText.text = "";
            hpText.text = "";
            dmgText.text = "";
            rangeText.text = "";
            costText.text = "";
        } else {
            nameText.text = type;

            if(type == "Assasin")
            {
                nameText.text = "Assasin(Blink)";
            }
            else if(type == "Mage")
            {
                nameText.text = "Mage(AOE)";
            }

            hpText.text = "HP: " + InfoKeeper.instance.GetInfo(type).maxHP.ToString();
            dmgText.text = "Dmg: " + InfoKeeper.instance.GetInfo(type).damage.ToString();
            rangeText.text = "Range: " + InfoKeeper.instance.GetInfo(type).attackRange.ToString();
            costText.text = "Cost: " + InfoKeeper.instance.GetInfo(type).cost.ToString();
        }
    }
}
