/*
 * Runs the match clock and end screen as a singleton. Until the game ends, Update adds frame time
 * and every clockInterval seconds calls ExecuteChess, which goes through both sides' chess lists
 * from SpawnController. GameEnd shows the winner once; after that, any key hides the panel and
 * loads the Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static GameController instance;
    public float clockInterval = 1.0f;
    public Image endPanel;
    public Text endText;
    private float clockCounter = 0;
    private bool gameEnded = false;


    void Awake()
    {
        // The first instance stays; any later copy destroys its own GameObject.
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (gameEnded)
        {
            if (Input.anyKeyDown)
            {
                endPanel.gameObject.SetActive(false);
                SceneManager.LoadScene(SceneManager.GetSceneByName("Main").buildIndex);
            }
        }
        else
        {
            clockCounter += Time.deltaTime;
            if (clockCounter >= clockInterval)
            {
                // Resetting to zero throws away any overshoot, so ticks come slightly later than
                // exact multiples of clockInterval.
                clockCounter = 0;
                ExecuteChess();
            }
        }
    }

    private void ExecuteChess()
    {
        foreach (GameObject go in SpawnController.instance.GetChessList(true))
        {
            // Setting the static flag before TikTok means later pieces in this pass, on either
            // side, are skipped unless the flag is cleared during TikTok.
            if (go != null && !ChessController.tikToking)
            {
                ChessController.tikToking = true;
                go.GetComponent<ChessController>().TikTok();
            }
        }
        foreach (GameObject go in SpawnController.instance.GetChessList(false))
        {
            if (go != null && !ChessController.tikToking)
            {
                ChessController.tikToking = true;
                go.GetComponent<ChessController>().TikTok();
            }
        }
    }

    public void GameEnd(bool coldWon)
    {
        if (!gameEnded)
        {
            if (coldWon)
            {
                endText.text = "Cold won!";
                endText.color = Color.blue;
            }
            else
            {
                endText.text = "Warm won!";
                endText.color = Color.red;
            }
            endPanel.gameObject.SetActive(true);

            gameEnded = true;
        }
    }
}
