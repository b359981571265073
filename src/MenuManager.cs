/*
 * Runs the screens of a run: start, pause and resume, game over with a countdown, continue, and
 * return to the first scene. Pausing and the final stop both set Time.timeScale to 0, and
 * ResumeGame and both continue paths set it back to 1. Each frame Update re-finds the player,
 * rider and enemy objects by tag, reads their components and writes the distance labels. It then
 * calls PremiumUser, GameOver and DisableContinue in that order. The ad counter comes from the
 * data reference, while the tutorial flag is read from SaveData.Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{

    public SaveData data;

    /// <summary>
    /// Set by either continue path; once true, DisableContinue hides the replay purchase button on
    /// every frame.
    /// </summary>
    public bool noMorePlays;
    HorseSounds soundFX;

    [Header("Score")]
    public float distance;
    public Text distanceText;
    public Text gameOverDistance;
    public Text pauseGameDistance;
    ScoreManager scoreManager;

    public GameObject igAndScore;
    public GameObject startScore;
    public Text gameOverCountDown;
    /// <summary>
    /// Seconds left on the game-over timer; it only decreases on frames where the player's gameOver
    /// flag is set.
    /// </summary>
    public float countDown;

    [Header("UI Screens")]
    public GameObject IngameUI;
    public GameObject gameOverUI;
    public GameObject pauseUI;
    public GameObject StartUI;
    public GameObject tutUI;

    [Header("Game Objects")]
    public GameObject player;
    public GameObject rider;
    public MovementController playerMovementControl;
    public MovementController riderMovementControl;
    public Damaged playerDeath;
    public GameObject startMap;
    public GameObject watchAdButton;
    public GameObject purchaseReplayButton;
    public GameObject premiumButton;


    [Header("AI")]
    public AIHorse aiHorse;
    public AIHorse aiRider;
    public Animator aiHorseAnimator;
    public Animator aiRiderAnimator;
    public GameObject aiDeathTrap;
    public GameObject ai;
    public GameObject aiEnemyRider;

    // Start is called before the first frame update
    void Start()
    {
        IngameUI.SetActive(false);

        // Time.timeScale is static and survives scene loads, so a 0 left by a pause or by the
        // game-over stop would otherwise freeze the loaded scene.
        Time.timeScale = 1f;

        soundFX = GetComponent<HorseSounds>();
    }


    public void PauseGame()
    {
        pauseUI.SetActive(true);
        IngameUI.SetActive(false);
        igAndScore.SetActive(true);
        Time.timeScale = 0f;

        myAdController._AdController.ShowAD(); //show ad when pause game
    }

    public void ResumeGame()
    {
        pauseUI.SetActive(false);
        IngameUI.SetActive(true);
        igAndScore.SetActive(false);
        Time.timeScale = 1f;


    }

    /// <summary>
    /// The branch depends on the ad counter and the ad mode. Below 2 the run starts and the counter
    /// rises. At exactly 2 in ShowAds mode the counter resets and no run starts, and in NoAds mode
    /// the run starts without counting. ShowAds trace: 0→1 start, 1→2 start, 2→0 no start.
    /// </summary>
    public void StartGame()
    {

        if (data.adDisplayed < 2)
        {

            // ON holds time at 0 behind the tutorial screen; a value other than ON or OFF leaves
            // timeScale as it was.
            if (SaveData.Instance.tutScreen == "ON")
            {
                tutUI.SetActive(true);
                Time.timeScale = 0f;
            }
            else if (SaveData.Instance.tutScreen == "OFF")
            {
                Time.timeScale = 1f;
            }


            StartUI.SetActive(false);
            IngameUI.SetActive(true);
            riderMovementControl.run = true;
            playerMovementControl.run = true;
            Destroy(startMap, 20);
            igAndScore.SetActive(false);
            startScore.SetActive(false);
            aiHorse.forward = 1f;
            aiRider.forward = 1f;
            data.adDisplayed++;
            data.Save();

         
        }
        else if (data.adDisplayed == 2 && data.Ads == "ShowAds")
        {
            data.adDisplayed = 0;
            data.Save();

            Debug.Log("Show Video Ad");

        }
        else if (data.Ads == "NoAds")
        {
            if (SaveData.Instance.tutScreen == "ON")
            {
                tutUI.SetActive(true);
                Time.timeScale = 0f;
            }
            else if (SaveData.Instance.tutScreen == "OFF")
            {
                Time.timeScale = 1f;
            }

            StartUI.SetActive(false);
            IngameUI.SetActive(true);
            riderMovementControl.run = true;
            playerMovementControl.run = true;
            Destroy(startMap, 20);
            igAndScore.SetActive(false);
            startScore.SetActive(false);
            aiHorse.forward = 1f;
            aiRider.forward = 1f;
            data.Save();
        }
    }


    /// <summary>
    /// Polled from Update, so while gameOver stays true the screens are re-shown, the countdown
    /// ticks and PlayNeighSound is called on every frame. The AI is held in Idle with its death
    /// trap off until StopAIMovement reverses both.
    /// </summary>
    public void GameOver()
    {
        if (playerDeath.gameOver == true)
        {
            gameOverUI.SetActive(true);
            IngameUI.SetActive(false);
            igAndScore.SetActive(true);
            DeadCountDown();
            soundFX.PlayNeighSound();



            aiHorseAnimator.SetBool("Idle", true);
            aiRiderAnimator.SetBool("Idle", true);
            aiDeathTrap.SetActive(false);

          
        }

    }

    /// <summary>
    /// Clearing gameOver stops GameOver from acting. The cont flag stays on for 6 seconds through
    /// DisableShield, and the AI restarts half a second later.
    /// </summary>
    public void Continue()
    {
        playerDeath.cont = true;
        playerDeath.gameOver = false;

        gameOverUI.SetActive(false);
        IngameUI.SetActive(true);
        igAndScore.SetActive(false);
        Time.timeScale = 1f;

        StartCoroutine(DisableShield());

        gameOverCountDown.enabled = false;
        noMorePlays = true;
        soundFX.play = true;

        StartCoroutine(StopAIMovement());
    }

    public void PremiumUserContinue()
    {
        playerDeath.cont = true;
        playerDeath.gameOver = false;

        gameOverUI.SetActive(false);
        IngameUI.SetActive(true);
        igAndScore.SetActive(false);
        Time.timeScale = 1f;

        StartCoroutine(DisableShield());
        purchaseReplayButton.SetActive(false);
        noMorePlays = true;
        soundFX.play = true;

        StartCoroutine(StopAIMovement());
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so if time is stopped again within the 6 seconds, cont
    /// stays true until time runs again.
    /// </summary>
    IEnumerator DisableShield()
    {
        yield return new WaitForSeconds(6f);
        playerDeath.cont = false;
    }

    public void Instagram() //webpage instragram reference
    {
        Application.OpenURL("https://www.instagram.com/examplestudio/");
    }
    IEnumerator DeathStopTime()
    {
        yield return new WaitForSeconds(4f);
        Time.timeScale = 0f; //stop game
    }

    public void Restart()
    {
        // Saved first, because loading the scene reloads the profile from the file.
        data.Save();
        SceneManager.LoadScene(0); //menu

    }

    void UpdateScore()
    {
        distance = scoreManager.distanceTraveled;
    }

    /// <summary>
    /// Example: countDown 3 at 60 frames per second reaches 0 after about 180 game-over frames, and
    /// then time stops. With timeScale 0, deltaTime is 0, so the value stays where it ended.
    /// </summary>
    void DeadCountDown()
    {
        countDown -= Time.deltaTime;
        if (countDown <= 0)
        {
            
            gameOverCountDown.enabled = false;
            Time.timeScale = 0f; //stop game

        }
    }

    /// <summary>
    /// Runs every frame: ShowAds hides the purchase button and shows the countdown text, and NoAds
    /// does the reverse.
    /// </summary>
    void PremiumUser()
    {
        if (data.Ads == "ShowAds")
        {
            purchaseReplayButton.SetActive(false);
            gameOverCountDown.enabled = true;
        }
        else if (data.Ads == "NoAds")
        {
            purchaseReplayButton.SetActive(true);
            gameOverCountDown.enabled = false;
        }
    }

    /// <summary>
    /// Called after PremiumUser in Update, so this hide overrides the button activation that
    /// PremiumUser applies in NoAds mode.
    /// </summary>
    void DisableContinue()
    {
        if (noMorePlays == true)
        {
            
            purchaseReplayButton.SetActive(false);
        }
    }
    /// <summary>
    /// Half a second after a continue, takes both AI animators out of Idle and turns the death trap
    /// back on.
    /// </summary>
    IEnumerator StopAIMovement()
    {
        yield return new WaitForSeconds(0.5f);
        aiHorseAnimator.SetBool("Idle", false);
        aiRiderAnimator.SetBool("Idle", false);
        aiDeathTrap.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        // Each lookup needs objects tagged Player, Rider, Enemy and EnemyRider; if one is missing,
        // the null result is dereferenced by the GetComponent call that follows it.
        player = GameObject.FindGameObjectWithTag("Player");
        rider = GameObject.FindGameObjectWithTag("Rider"); 

        playerMovementControl = player.GetComponent<MovementController>();
        riderMovementControl = rider.GetComponent<MovementController>();
        playerDeath = player.GetComponent<Damaged>();
        scoreManager = player.GetComponent<ScoreManager>();


        // F0 rounds to a whole number, so 12.6 shows as 13.
        distanceText.text = scoreManager.distanceTraveled.ToString("F0");
        gameOverDistance.text = scoreManager.distanceTraveled.ToString("F0");
        pauseGameDistance.text = scoreManager.distanceTraveled.ToString("F0");

        gameOverCountDown.text = countDown.ToString("F0");

        ai = GameObject.FindGameObjectWithTag("Enemy");
        aiEnemyRider = GameObject.FindGameObjectWithTag("EnemyRider");
        aiHorseAnimator = ai.GetComponent<Animator>();
        aiRiderAnimator = aiEnemyRider.GetComponent<Animator>();

        PremiumUser();
        GameOver();
        DisableContinue();
    }
}
