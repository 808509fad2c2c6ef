/*
 * Holds the round's score, level and mistake count. The two bubble classes report each answer
 * through AddToScore and SubstractfromScore. Every twelfth correct answer raises the level and
 * every third mistake lowers it. LevelIncrease turns the level into a Time.timeScale and the
 * matching MapSpriteEditor sprites. Reaching level 0 slows time and loads GameOver. In the
 * tutorial scene mistakes cost nothing, and ten correct answers return to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MyGameManager : MonoBehaviour
{
    public float timeFactor = 1f;
    public LevelManager levelManager;
    public Text scoreText;
    public MapSpriteEditor MapSpriteEditor;
    public GameObject UpperBubble;
    public GameObject LowerBubble;
    /// <summary>
    /// The upper bubble writes upperType each frame while inside its window, and BubbleLower
    /// compares its pressed key against it.
    /// </summary>
    public string upperType;
    public string lowerType;
    public string tutorialLevelName = "Tutorial";
    public string gameLevelName = "SampleScene";
    public string currentSceneName = "";

    public Spawner upperSpawner;
    public Spawner lowerSpawner;

    public int currentScore;
    public int currentLevel;
    public int currentLives;
    public int mistakesMade;

    public static int finalScore;
    /// <summary>
    /// This starts at 0 and is only written when it already equals or exceeds the level's factor,
    /// so with the positive factors below Time.timeScale is set on each level change.
    /// </summary>
    private float currentSpeed;
    
   

    void Start()
    {
        currentSceneName = levelManager.getScene();
        if(currentSceneName != tutorialLevelName && currentSceneName != gameLevelName) Debug.LogWarning("SCENES GOT MESSED UP");
        DisplayScore(currentScore);
        // LevelIncrease calls SpawnSprite on this reference, so a MapSpriteEditor must exist in
        // the scene.
        MapSpriteEditor = FindObjectOfType<MapSpriteEditor>();

        currentLevel = 1;
        currentScore = 0;
        mistakesMade = 0;
        finalScore = 0;

        Debug.Log("Current Level " + currentLevel);
        Debug.Log("Current Score " + currentScore);
        // This applies level 1: a time scale of 0.8 in the game scene or 1.25 in the tutorial.
        LevelIncrease();
    }

    public void AddToScore()
    {
        if (currentSceneName == gameLevelName)
        {
            currentScore++;
            // The shown score is ten points per correct answer, e.g. 3 answers display as 0030.
            DisplayScore(currentScore * 10);
            Debug.Log(currentScore);
            // Levels rise at 12, 24, 36 answers and so on; LevelIncrease clamps anything above 4
            // back to 4.
            if (currentScore % 12 == 0)
            {
                currentLevel++;
                LevelIncrease();
                Debug.LogWarning("Current level" + currentLevel);
            }
        }
        else if (currentSceneName == tutorialLevelName)
        {
            currentScore++;
            DisplayScore(currentScore * 10);
            if (currentScore == 10)
            {
                levelManager.LoadScene("menu");
            }
        }
    }

    public void SubstractfromScore()
    {
        if (currentSceneName == gameLevelName)
        {
            mistakesMade++;
            if (mistakesMade % 3 == 0) // every third mistake, the level decreases
            {
                currentLevel--;
                Debug.LogWarning(currentLevel);
                // mistakesMade is never reset, so the count carries across levels. On losing, the
                // raw answer count is stored, and DisplayScore multiplies it by ten.
                if (currentLevel == 0)
                {
                    Debug.LogWarning("CURRENT LEVEL: " + currentLevel + ", YOU LOST");
                    PlayerPrefs.SetInt("PointsScored", currentScore);
                }
                LevelIncrease();

            }
        }
        else if (currentSceneName == tutorialLevelName)
        {
            Debug.LogWarning("That's where you would lose points/levels if it wasn't for the tutorial");
        }
    }

    void LoadGameOverLevel()
    {
        levelManager.LoadScene("GameOver");
    }

    public void DisplayScore(int score)
    {
        // Four digits are zero-padded, e.g. 30 becomes 0030; larger values print in full.
        scoreText.text = "Score: " + score.ToString("0000");
    }

    public void LevelIncrease()
    {
        float levelTimeFactor = 0;
        if (currentSceneName == gameLevelName)
        {
            // A negative level is raised to 0, but nothing else happens on that call.
            if (currentLevel < 0)
            { currentLevel = 0; }

            else if (currentLevel == 0)
            {
                // Invoke runs on scaled time, so at a 0.1 time scale the 0.1 second delay is about
                // one real second before GameOver loads.
                levelTimeFactor = 0.1f;
                Time.timeScale = levelTimeFactor;
                MapSpriteEditor.SpawnSprite();
                Invoke("LoadGameOverLevel", 0.1f);
                return;
            }

            else if (currentLevel == 1)
            {
                levelTimeFactor = 0.8f;
                if (currentSpeed < levelTimeFactor) Time.timeScale = levelTimeFactor;
                else currentSpeed = levelTimeFactor;
                MapSpriteEditor.SpawnSprite();
            }
            else if (currentLevel == 2)
            {
                levelTimeFactor = 1.25f;
                if (currentSpeed < levelTimeFactor) Time.timeScale = levelTimeFactor;
                else currentSpeed = levelTimeFactor;
                MapSpriteEditor.SpawnSprite();
            }
            else if (currentLevel == 3)
            {
                levelTimeFactor = 1.8f;
                if (currentSpeed < levelTimeFactor) Time.timeScale = levelTimeFactor;
                else currentSpeed = levelTimeFactor;
                MapSpriteEditor.SpawnSprite();
            }
            else if (currentLevel == 4)
            {
                levelTimeFactor = 2.25f;
                if (currentSpeed < levelTimeFactor) Time.timeScale = levelTimeFactor;
                else currentSpeed = levelTimeFactor;
                MapSpriteEditor.SpawnSprite();
            }
            else if (currentLevel > 4) currentLevel = 4;
        }
        else if (currentSceneName == tutorialLevelName)
        {
            // The tutorial always runs at a fixed 1.25 whatever currentLevel holds.
            levelTimeFactor = 1.25f;           
            Time.timeScale = levelTimeFactor;
            MapSpriteEditor.SpawnSprite();
        }
            
        
            
    }



}
