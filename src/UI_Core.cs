/*
 * Drives the in-game HUD, the pause and help menus, and the end-of-game score panel. It reads run
 * statistics from the GameManager singleton, which it fetches in Start. Every frame after the
 * GameManager reports EndGameReached, Update swaps the HUD for the end panel, writes the totals,
 * recomputes TotalScore and passes it to SetValues and SetRankSprite. CheckClicked routes menu
 * buttons by comparing the clicked button's GameObject with the serialized references.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_Core : MonoBehaviour
{
    public GameManager gameManager;
    /// <summary>
    /// Assigned in Awake, so other scripts can use it from their Start onward; a second instance
    /// overwrites it.
    /// </summary>
    public static UI_Core Instance { get; private set; }


    [Header("---PAUSE MENU---")]
    [SerializeField] GameObject PauseMenu;
    [SerializeField] GameObject settingsButton;
    [SerializeField] GameObject restartButton;
    [SerializeField] GameObject helpButton;
    [SerializeField] GameObject closeButton;
    [SerializeField] GameObject exitButton;
    [SerializeField] GameObject closeHelpButton;
    [SerializeField] GameObject helpPanel;

    [Header("---IN GAME UI ELEMENTS---")]
    [SerializeField] GameObject inGameUI;

    [Header("---END GAME PANEL---")]
    [SerializeField] GameObject endGamePanel;
    [SerializeField] TextMeshProUGUI totalCoinTxt;
    [SerializeField] TextMeshProUGUI totalDeathsTxt;
    [SerializeField] TextMeshProUGUI totalTimeTxt;
    [SerializeField] GameObject endGameRestartButton;
    [SerializeField] GameObject endGameExitButton;
    [SerializeField] TextMeshProUGUI[] individualScoreValues;
    [SerializeField] Image RankA;
    [SerializeField] Image RankB;
    [SerializeField] Image RankC;
    [SerializeField] Image RankD;
    [SerializeField] Image RankS;
    [SerializeField] Image RankSS;

    [SerializeField]AudioSource winAudioSource;
    [SerializeField]AudioClip winSound;
    /// <summary>
    /// Keeps the win clip to a single play, since the end-game branch in Update runs on every
    /// frame.
    /// </summary>
    bool playedWinSound = false;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // Left null if GameManager.instance is not set yet, and Update then skips all of its work.
        gameManager = GameManager.instance;
    }

   
    void Update()
    {
        if (gameManager != null)
        {
            if (gameManager.EndGameReached)
            {
                inGameUI.SetActive(false);
                endGamePanel.SetActive(true);

                if(playedWinSound == false)
                {
                    winAudioSource.PlayOneShot(winSound);
                    playedWinSound = true;
                }
              
                totalCoinTxt.text = gameManager.GetTotalCoins.ToString();
                totalDeathsTxt.text = gameManager.GetTotalDeaths.ToString();
                totalTimeTxt.text = gameManager.levelTimer.ToString("F2");
                // Example: 20 coins, 50 s and 3 deaths give 2000 + 200 - 300 = 1900. The cast
                // truncates the fraction, and the value is recomputed every frame.
                gameManager.TotalScore = (int) ((gameManager.GetTotalCoins * 100) + (10000f / gameManager.levelTimer) -
                                          (gameManager.GetTotalDeaths * 100));
                SetValues(gameManager.TotalScore);
                SetRankSprite(gameManager.TotalScore);
                
                Debug.Log("Total Score: " + gameManager.TotalScore);
                Debug.Log("Coins: " + gameManager.GetTotalCoins);
                Debug.Log("Deaths: " + gameManager.GetTotalDeaths);
                Debug.Log("Time: " + gameManager.levelTimer);

            }
        }
    }

    /// <summary>
    /// Writes one character of the score into each text slot.
    /// </summary>
    void SetValues(int score)
    {
        // Any score of 9999 or more shows 9 in the first four slots and skips the digit split.
        if (gameManager.TotalScore >= 9999)
        {
            individualScoreValues[0].text = "9";
            individualScoreValues[1].text = "9";
            individualScoreValues[2].text = "9";
            individualScoreValues[3].text = "9";
            return;
        }
        if (individualScoreValues != null && individualScoreValues.Length > 0)
        {
            // Negative scores show as 0. Digits fill from the right and spare slots get "0", so 250
            // on four slots reads 0, 2, 5, 0.
            string scoreStr = Mathf.Max(0, gameManager.TotalScore).ToString().PadLeft(individualScoreValues.Length, '0');

            // PadLeft makes scoreStr at least as long as the array, so each slot takes one
            // character, left to right.
            for (int i = 0; i < individualScoreValues.Length; i++)
            {
                if (i < scoreStr.Length)
                {
                    individualScoreValues[i].text = scoreStr[i].ToString();
                }
                else
                {
                    individualScoreValues[i].text = "0";
                }
            }
        }
        else
        {
            Debug.LogError("Individual score values array is null or empty!");
        }
    }

    /// <summary>
    /// Acts only when button.IsClicked is true. The button's GameObject is then matched by
    /// reference against the serialized buttons, and at most one branch runs.
    /// </summary>
    public void CheckClicked(Button button)
    {
        if (button.IsClicked)
        {
            GameObject buttonObject = button.gameObject;

            if (buttonObject == settingsButton)
            {
               
                Debug.Log("Settings Button Clicked");
                Cursor.visible = true;
            }
            else if (buttonObject == restartButton)
            {
             
                Debug.Log("Restart Button Clicked");
                // Both restart buttons call RestartGame and then UnpauseGame, in that order.
                gameManager.RestartGame();
                gameManager.UnpauseGame();
            }
            else if (buttonObject == helpButton)
            {
                Debug.Log("Help Button Clicked");
                helpPanel.SetActive(true);
                Cursor.visible = true;

            } else if (buttonObject == closeButton)
            {
                Debug.Log("Close Button Clicked");
                helpPanel.SetActive(false);
                gameManager.UnpauseGame();
               
            } else if (buttonObject == exitButton)
            {
                Debug.Log("Exit Button Clicked");
                Application.Quit();
               
            } else if (buttonObject == closeHelpButton)
            {
                Debug.Log("Close Help Button Clicked");
                helpPanel.SetActive(false);
                Cursor.visible = true;
            }
            else if (buttonObject == endGameRestartButton)
            {
                Debug.Log("End Game Restart Button Clicked");
                gameManager.RestartGame();
                gameManager.UnpauseGame();
            }
            else if (buttonObject == endGameExitButton)
            {
                Debug.Log("End Game Exit Button Clicked");
                Application.Quit();
            }
        }
    }

    /// <summary>
    /// Tests thresholds from highest to lowest and returns at the first match. For example, 1900
    /// fails 2500 but passes 1500, so it shows RankC. Any score below 1500, negatives included,
    /// shows RankD. Rank images are only ever activated here, never hidden.
    /// </summary>
    void SetRankSprite(int totalScore)
    {
        if(totalScore >= 8500)
        {
            RankSS.gameObject.SetActive(true);
            return;
        }
        if(totalScore >= 6500)
        {
            RankS.gameObject.SetActive(true);
            return;
        }
        if(totalScore >= 4500)
        {
            RankA.gameObject.SetActive(true);
            return;
        }
        if(totalScore >= 2500)
        {
            RankB.gameObject.SetActive(true);
            return;
        }
        if(totalScore >= 1500)
        {
            RankC.gameObject.SetActive(true);
            return;
        }
           RankD.gameObject.SetActive(true);
    }

}
