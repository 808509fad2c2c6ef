using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Reset keeps the scene builders, and Register only writes the same ones again. The one Step
    /// runs Start on the new behaviours. A scene with no MyGameManager, such as menu, gives null.
    /// </summary>
    static MyGameManager Load(string scene)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Load(scene);
        Engine.Step();
        return Object.FindObjectOfType<MyGameManager>();
    }

    static void Until(Func<bool> done)
    {
        // 5000 frames is 100 seconds at time scale 1; passing it fails the test instead of looping
        // forever.
        for (int frames = 0; !done(); frames++)
        {
            Assert.True(frames < 5000, "waited too long");
            Engine.Step();
        }
    }

    static string Partner(string type) => type switch { "A" => "T", "T" => "A", "G" => "C", _ => "G" };

    static string Shown(Component c) => c.GetComponent<SpriteRenderer>().sprite.name;

    static string[] ShownPictures() => Object.FindObjectsOfType(typeof(SpriteRenderer)).Select(o => o.name)
        .Where(n => n.StartsWith("Human") || n.StartsWith("Light")).ToArray();

    // Runs frames until an unanswered lower bubble is in the input zone, then presses the key
    // chosen from the upper bubble's type.
    static BubbleLower Type(MyGameManager gameManager, Func<string, string> key, bool typesLetter = true)
    {
        // Requiring both accessible and hidden makes the press land on a bubble in the zone that
        // has not been answered or failed yet.
        Until(() => gameManager.LowerBubble?.GetComponent<BubbleLower>() is { isAccessible: true, type: "hidden" });
        string pressed = key(gameManager.upperType);
        // With typesLetter false the KeyCode is down but inputString is empty, as for Shift.
        Engine.Press(typesLetter ? pressed : "", Enum.Parse<KeyCode>(pressed));
        Engine.Step();
        return gameManager.LowerBubble.GetComponent<BubbleLower>();
    }

    [Fact]
    public void MenuButtonsLoadScenesAndQuit()
    {
        Load("menu");
        Object.FindObjectOfType<LevelManager>().LoadScene("SampleScene");
        // LoadScene only sets the pending scene; this Step loads it at the end of the frame.
        Engine.Step();
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
        Assert.NotNull(Object.FindObjectOfType<MyGameManager>());
        Object.FindObjectOfType<LevelManager>().Quit();
        Assert.True(Engine.Ended);
    }

    [Fact]
    public void OnlyTheFirstAudioManagerLives()
    {
        Load("menu");
        Object first = Object.FindObjectOfType<AudioManager>();
        foreach (string scene in new[] { "SampleScene", "menu" })
        {
            // Returning to menu builds a second AudioManager, which the check below expects to be
            // gone.
            SceneManager.LoadScene(scene);
            Engine.Step();
        }
        Assert.Equal(new[] { first }, Object.FindObjectsOfType(typeof(AudioManager)));
    }

    [Fact]
    public void SpawnersKeepTheLanesMoving()
    {
        // Missed bubbles cost no level here.
        Load("Tutorial");
        Spawner spawner = Object.FindObjectOfType<Spawner>();
        // Spacing counts from the spawn point, wherever the spawner itself stands.
        spawner.transform.position = new Vector3(0, 0);
        Bubble first = Object.FindObjectOfType<Bubble>();
        Assert.Equal(1.5f, first.transform.position.y);
        Assert.Single(Object.FindObjectsOfType(typeof(BubbleLower)));
        float x = first.transform.position.x;
        for (int i = 0; i < 100; i++) Engine.Step();
        // Tutorial runs at time scale 1.25 with bubbleSpeed 2, so each frame moves 2 × 1.25 × 0.02
        // = 0.05 units, and 100 frames move 5.
        Assert.Equal(x + 100 * 2 * 1.25f * 0.02f, first.transform.position.x, 3);
        Until(() => Object.FindObjectsOfType(typeof(Bubble)).Length == 2);
        // The second bubble is expected once the first is about 7 units right of the spawn x of
        // -10, though the spawner now stands at 0.
        Assert.InRange(first.transform.position.x, -3f, -2.95f);
        Until(() => !Object.FindObjectsOfType(typeof(Bubble)).Contains(first));
        // 8.89 is the view's half width in Engine.Step, so the bubble goes only after passing the
        // right edge.
        Assert.True(first.transform.position.x > 8.89f);

        // Spaced wider than the view, the newest bubble leaves before the next one is due.
        spawner.spawnDistance = 20;
        Object newest = Object.FindObjectsOfType(typeof(Bubble)).Last();
        Until(() => !Object.FindObjectsOfType(typeof(Bubble)).Contains(newest));
        Engine.Step();
        Assert.Single(Object.FindObjectsOfType(typeof(Bubble)));
    }

    [Fact]
    public void RightBaseScores()
    {
        MyGameManager gameManager = Load("SampleScene");
        BubbleLower lower = Type(gameManager, Partner);
        // One match scores 10, padded to four digits.
        Assert.Equal("Score: 0010", gameManager.scoreText.text);
        Assert.Equal(Partner(gameManager.upperType) + " right", Shown(lower));
        Assert.StartsWith("Correct", lower.audioSource.clip.name);
        Assert.Equal(gameManager.upperType + " matched", Shown(gameManager.UpperBubble.transform));
    }

    [Fact]
    public void WrongBaseCostsOneMistakeAndOtherKeysNothing()
    {
        MyGameManager gameManager = Load("SampleScene");
        BubbleLower lower = Type(gameManager, t => t);
        Assert.Equal(gameManager.upperType + " wrong", Shown(lower));
        Assert.StartsWith("Incorrect", lower.audioSource.clip.name);
        string partner = Partner(gameManager.upperType);
        Engine.Press(partner, Enum.Parse<KeyCode>(partner));
        Engine.Step();
        Assert.Equal(gameManager.upperType + " wrong", Shown(lower));

        Until(() => !lower.isAccessible);
        // A press after the bubble leaves the zone must add no mistake, as the last check shows.
        Engine.Press("T", KeyCode.T);
        Engine.Step();
        // T is down but nothing is typed, and the bubble is expected to stay hidden.
        Assert.Equal("hidden", Type(gameManager, Partner, typesLetter: false).type);
        Assert.Equal((1, 0), (gameManager.mistakesMade, gameManager.currentScore));
    }

    [Fact]
    public void MissedBubbleFailsOnce()
    {
        MyGameManager gameManager = Load("SampleScene");
        BubbleLower lower = Object.FindObjectOfType<BubbleLower>();
        Until(() => lower.type != "hidden");
        Assert.True(lower.transform.position.x > 1.5f);
        Assert.Equal(("failed", "Fail"), (Shown(lower), lower.audioSource.clip.name));
        for (int i = 0; i < 10; i++) Engine.Step();
        // Ten more frames still show one mistake, so a miss counts once.
        Assert.Equal(1, gameManager.mistakesMade);
    }

    [Fact]
    public void TwelfthMatchRaisesTheLevel()
    {
        MyGameManager gameManager = Load("SampleScene");
        for (int i = 0; i < 11; i++) Type(gameManager, Partner);
        Assert.Equal(1, gameManager.currentLevel);
        Type(gameManager, Partner);
        Assert.Equal((2, 1.25f), (gameManager.currentLevel, Time.timeScale));
        Assert.Equal(new[] { "Human 2", "Light 3", "Light 4" }, ShownPictures());
    }

    [Fact]
    public void LevelStopsAtFour()
    {
        MyGameManager gameManager = Load("SampleScene");
        for (int i = 0; i < 60; i++) Type(gameManager, Partner);
        // Sixty matches leave level 4 and time scale 2.25.
        Assert.Equal((4, 2.25f), (gameManager.currentLevel, Time.timeScale));
        Assert.Equal(new[] { "Human 4", "Light 7", "Light 8" }, ShownPictures());
    }

    [Fact]
    public void MistakesCarryAcrossALevelRise()
    {
        MyGameManager gameManager = Load("SampleScene");
        for (int i = 0; i < 2; i++) Type(gameManager, t => t);
        for (int i = 0; i < 12; i++) Type(gameManager, Partner);
        // The two earlier mistakes carry over the rise to level 2, so this third one drops back to
        // level 1 and time scale 0.8.
        Type(gameManager, t => t);
        Assert.Equal((1, 0.8f), (gameManager.currentLevel, Time.timeScale));
        Assert.Equal(new[] { "Human 1", "Light 1", "Light 2" }, ShownPictures());
    }

    [Fact]
    public void ThirdMistakeAtLevelOneEndsTheGame()
    {
        MyGameManager gameManager = Load("SampleScene");
        Type(gameManager, Partner);
        for (int i = 0; i < 3; i++) Type(gameManager, t => t);
        Assert.Equal((1, 0.1f), (PlayerPrefs.GetInt("PointsScored"), Time.timeScale));
        int frame = Engine.Frame;
        Until(() => SceneManager.GetActiveScene().name == "GameOver");
        // At time scale 0.1 each frame adds 0.02 × 0.1 = 0.002 seconds of scaled time, so about 50
        // frames make 0.1 seconds before GameOver loads.
        Assert.InRange(Engine.Frame - frame, 49, 51);
        // DisplayScore's Start runs only on the frame after the load, so one more Step comes
        // before the text is read.
        Engine.Step();
        Assert.Equal("Your score: 0010", Object.FindObjectOfType<DisplayScore>().scoreText.text);
    }

    [Fact]
    public void TutorialCostsNoLevelAndEndsAtTenMatches()
    {
        MyGameManager gameManager = Load("Tutorial");
        Assert.Equal(1.25f, Time.timeScale);
        for (int i = 0; i < 3; i++) Type(gameManager, t => t);
        // Three wrong bases in the tutorial leave level 1 and no mistakes.
        Assert.Equal((1, 0), (gameManager.currentLevel, gameManager.mistakesMade));
        for (int i = 0; i < 9; i++) Type(gameManager, Partner);
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        Type(gameManager, Partner);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }
}
