/*
 * Holds level-wide state that other scripts reach through the static instance. This covers coin
 * and death counters with their TextMeshPro labels, key and sandwich UI flags, a level timer,
 * pausing, and which player the Cinemachine camera follows. Coins drive the end condition: once
 * ChestHasBeenOpened is true, each coin lowers CoinsToCollectToEnd, and reaching zero sets
 * EndGameReached. From then on Update keeps time frozen.
 */
using TMPro;
using Cinemachine;
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, which Unity runs before any Start, so other scripts can use it from their
    /// own Start.
    /// </summary>
    public static GameManager instance;
    public CinemachineVirtualCamera cinemaMachineCamera;

    [Header("---PLAYER OBJECTS---")]
    [SerializeField] private GameObject player1;
    [SerializeField] private GameObject player2;

    [Header("---UI ELEMENTS---")]
    public int totalCoins;
    [SerializeField] TextMeshProUGUI totalCoinsText;
    public int totalDeaths;
    [SerializeField] TextMeshProUGUI totalDeathsText;
    [HideInInspector] public bool hasSandwhich = false;
    [SerializeField] GameObject sandwhichUI;
    [HideInInspector] public bool hasKey = false;
    [SerializeField] GameObject keyUI;

    
    

    [Header("---PAUSE MENU---")]
    [SerializeField] GameObject PauseMenu;
    bool isPaused;

    [HideInInspector] public float levelTimer = 0;
    [HideInInspector] public int totalScore = 0;

    public int GetTotalCoins { get { return totalCoins; }}
    public int GetTotalDeaths { get { return totalDeaths; }}
    public int TotalScore { get { return totalScore; } set { totalScore = value; } }

    private bool chestHasBeenOpened = false;
    public bool ChestHasBeenOpened { get { return chestHasBeenOpened; } set { chestHasBeenOpened = value; } }
    private int coinsToCollectToEnd = 0;
    public int CoinsToCollectToEnd { get { return coinsToCollectToEnd; } set { coinsToCollectToEnd = value; } }
    private bool endGameReached = false;
    public bool EndGameReached { get { return endGameReached; } set { endGameReached = value; } }

    
    private enum CameraFocus
    {
        Player1,
        Player2,
        
    }
    CameraFocus cameraFocus = CameraFocus.Player1;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        levelTimer = 0;
        endGameReached = false;
        coinsToCollectToEnd = 0;

        totalCoins = 0;
        totalDeaths = 0;
        totalScore = 0;
        cameraFocus = CameraFocus.Player1;

        cinemaMachineCamera.Follow = player1.transform;

        PauseMenu.SetActive(false);

        Cursor.visible = false;

        totalCoinsText.text = totalCoins.ToString();
        totalDeathsText.text = totalDeaths.ToString();

        // Time.timeScale is global and survives a scene load, so this undoes a pause left in place
        // when RestartGame reloads the scene.
        Time.timeScale = 1;

        chestHasBeenOpened = false;
        endGameReached = false;
        coinsToCollectToEnd = 0;
    }

    /// <summary>
    /// Performs the same steps as the unpause branch of the Escape key handling in Update.
    /// </summary>
    public void UnpauseGame()
    {
        Time.timeScale = 1;
        PauseMenu.SetActive(false);
        Cursor.visible = false;
        isPaused = false;
    }

    public void RestartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void Update()
    {
        if (!endGameReached)
        {
            // Time.deltaTime is scaled, so the timer also stops while the game is paused.
            levelTimer += Time.deltaTime;
        }

        if (endGameReached)
        {
            // This runs every frame after the end is reached. An Escape press that resumes time in
            // the same frame is undone on the next frame.
            Time.timeScale = 0;
            Cursor.visible = true;
            isPaused = true;
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (isPaused)
            {
                Time.timeScale = 1;
                PauseMenu.SetActive(false);
                Cursor.visible = false;
                isPaused = false;
            } else
            {
                Time.timeScale = 0;
                PauseMenu.SetActive(true);
                Cursor.visible = true;
                isPaused = true;
            }
        }

        // code to change camera focus when pressing F
        if(Input.GetKeyDown(KeyCode.F)) {
            // F flips between the two players, and the switch below points the camera's Follow at
            // the chosen player's transform.
            if(cameraFocus == CameraFocus.Player1)
            {
                cameraFocus = CameraFocus.Player2;
            }
            else
            {
                cameraFocus = CameraFocus.Player1;
            }

            switch (cameraFocus)
            {
                case CameraFocus.Player1:
                    cinemaMachineCamera.Follow = player1.transform;
                    break;
                case CameraFocus.Player2:
                    cinemaMachineCamera.Follow = player2.transform;
                    break;
                
                default:
                    break;
            }
        }
    }

    public void IncrementTotalCoins()
    {
        totalCoins++;
        totalCoinsText.text = totalCoins.ToString();

        // Example: if CoinsToCollectToEnd is set to 3 when the chest opens, the third coin after
        // that brings it to 0 and ends the game. Coins collected before the chest opens only raise
        // the total.
        if(chestHasBeenOpened)
        {
            coinsToCollectToEnd--;
            
            if(coinsToCollectToEnd <= 0)
            {
                endGameReached = true;
            }
        }
    }

    public void IncrementTotalDeaths()
    {
        totalDeaths++;
        totalDeathsText.text = totalDeaths.ToString();
    }

    public void ActivateSandwhichUI()
    {
        sandwhichUI.SetActive(true);
        hasSandwhich = true;
    }

    /// <summary>
    /// The hasKey flag mirrors the key icon, and DeactivateKeyUI clears both.
    /// </summary>
    public void ActivateKeyUI() 
    {
        keyUI.SetActive(true);
        hasKey = true;
    }

    public void DeactivateKeyUI()
    {
        keyUI.SetActive(false);
        hasKey = false;
    }

}
