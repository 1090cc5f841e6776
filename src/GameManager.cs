/*
 * Runs one game scene as a singleton. A real-time coroutine adds score and raises Time.timeScale
 * on each unpaused tick, and LateUpdate refreshes the score and record text every frame. Escape
 * toggles a pause that zeroes timeScale and later restores it. Settings open as an additive scene,
 * and a coroutine waits for that scene to unload before showing the pause menu again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    public static GameManager Manager { get; private set; }

    public int score;


    [SerializeField] private GameObject gameOverMenu;
    [SerializeField] private GameObject pauseMenu;
    [SerializeField] private GameObject gameMenu;
    [SerializeField] private Text scoreText, resultScoreText, recordScoreText_1, recordScoreText_2, HPText, coinsText;
    [SerializeField] private AudioClip backgroundMusic;

    [SerializeField] private int scorePerSecond;
    [SerializeField] private float reloadScorePerSecond;
    [SerializeField] private float speedingGamePerSecond;
    [SerializeField] private float mutingMusicPerProcientAtPause;

    private Vector3 pauseMenuStartPos;
    private float beforePausedGameSpeed;
    private int recordScore;
    private bool gameIsPaused;

    public bool gameIsActive = true;
    bool thisMenuIsActive = true;


    private void Awake()
    {
        Manager = this;
        pauseMenuStartPos = pauseMenu.transform.position;
        AudioManager.Manager.PlayBackgroundMusic(backgroundMusic);
        mutingMusicPerProcientAtPause /= 100;

        score = 0;
        // Saved upgrades adjust the score per tick and the speed-up once per scene load, because
        // Awake runs again on every reload.
        recordScore = SaveProgressManager.RecordScoreGameScene1;
        scorePerSecond += SaveProgressManager.AddScorePerSecond;
        speedingGamePerSecond *= SaveProgressManager.SpeedingGamePerSecondModifier;
        StartCoroutine(GameTimer());
        ReloadCoinsText();
    }

    

    private void Start()
    {
        // timeScale is global and survives scene loads, so without this a restart would keep the
        // sped-up value.
        Time.timeScale = 1f;
    }

    void LateUpdate()
    {
        // thisMenuIsActive is false while the settings scene is open, so Escape is ignored there.
        if (Input.GetKeyDown(KeyCode.Escape) && thisMenuIsActive)
        {
            PauseCuntinue();
        }
        ReloadScore();
    }

    public void GameOver()
    {
        gameIsActive = false;
        gameMenu.SetActive(false);
        pauseMenu.SetActive(false);
        gameOverMenu.SetActive(true);

        resultScoreText.text = "Счет: " + score;
        recordScoreText_2.text = "Рекорд: " + recordScore;  

        // recordScore has already followed the score in ReloadScore, so this saves it only when it
        // beats the stored record.
        if (SaveProgressManager.RecordScoreGameScene1 < recordScore)
        {
            SaveProgressManager.RecordScoreGameScene1 = recordScore;
        }
    }

    public void RestartGame()
    {
        AudioManager.Manager.ButtonOnClick();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void PauseCuntinue()
    {
        if(gameIsActive == true)
        {
            if(gameIsPaused == false)
            {
                gameIsPaused = true;
                gameMenu.SetActive(false);
                pauseMenu.SetActive(true);
                // TimeUpdate has raised the current timeScale, so it is kept here and restored on
                // resume rather than reset to 1.
                beforePausedGameSpeed = Time.timeScale;
                Time.timeScale = 0;
                AudioManager.Manager.GameIsPause(mutingMusicPerProcientAtPause);
            }
            else
            {
                Time.timeScale = beforePausedGameSpeed;
                pauseMenu.transform.position = pauseMenuStartPos;
                pauseMenu.SetActive(false);
                gameMenu.SetActive(true);
                gameIsPaused = false;
                AudioManager.Manager.GameContinue(mutingMusicPerProcientAtPause);
            }
            AudioManager.Manager.ButtonOnClick();
        }
        
    }

    public void SettingsButton()
    {
        AudioManager.Manager.ButtonOnClick();
        thisMenuIsActive = false;
        pauseMenu.SetActive(false);
        SceneManager.LoadScene("_Settings", LoadSceneMode.Additive);
        // OutSettings uses real-time waits because timeScale may be 0 here, and scaled waits would
        // never end.
        StartCoroutine(OutSettings());
    }

    public void ReturnMainMenu()
    {
        AudioManager.Manager.ButtonOnClick();
        if(gameIsPaused == true)
        {
            AudioManager.Manager.GameContinue(mutingMusicPerProcientAtPause); 
        }
        AudioManager.Manager.StopBackgroundMusic();
        Time.timeScale = 1;
        SceneManager.LoadScene("_MainMenu1");
    } 

    public void ReloadHPText(int HP)
    {
        HPText.text = HP.ToString();
    }

    public void ReloadCoinsText()
    {
        coinsText.text = SaveProgressManager.Coins.ToString();
    }


    IEnumerator GameTimer()
    {
        AudioManager.Manager.PlayBackgroundMusic(backgroundMusic);
        do
        {
            if(gameIsPaused == false)
            {
                IncreaseScorePerSecond();
                TimeUpdate();
            }
            // Real-time waits keep the loop ticking while timeScale is 0, and the pause check
            // skips the work. For example, a reloadScorePerSecond of 4 gives a tick every 0.25 s.
            // The loop ends at the first check after gameIsActive turns false.
            yield return new WaitForSecondsRealtime(1 / reloadScorePerSecond);
        }
        while(gameIsActive == true);
        
    }

    IEnumerator OutSettings()
    {
        do
        {
            yield return new WaitForSecondsRealtime(0.05f);

        } while (SceneManager.sceneCount > 1);

        pauseMenu.SetActive(true);
        thisMenuIsActive = true;
        // Picks up any change made to the saved record while the settings scene was open.
        recordScore = SaveProgressManager.RecordScoreGameScene1;
        
    }
    void IncreaseScorePerSecond()
    {
        // Rounding happens on each tick: a scorePerSecond of 10 with 4 ticks per second gives 2.5,
        // which rounds to 2 (halves go to even), so the score rises by 8 per second.
        float scorePerUpdate = scorePerSecond / reloadScorePerSecond;
        score += Mathf.RoundToInt(scorePerUpdate);
    }

    void TimeUpdate()
    {
        // The speed-up is applied per tick, so timeScale rises by speedingGamePerSecond ×
        // reloadScorePerSecond each second.
        Time.timeScale += speedingGamePerSecond;
    }

    void ReloadScore()
    {
        scoreText.text = "Счет:" + score;
        recordScoreText_1.text = "Рекорд:" + recordScore;

        // Once the score reaches the record, the record tracks the live score.
        if(score >= recordScore)
        {
            recordScore = score;
        }
    }
}
