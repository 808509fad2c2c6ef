// The start: plays Unity's part on the stand-in engine. It builds the four scenes as the Inspector
// wires them, starts at "menu", and reads lines "<frame> <word>" from standard input: the frames
// run up to that frame, where a one-character word is a key typed and a longer word is a click on
// the scene's LevelManager (Quit, or the scene to load).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Engine.Load("menu");
string line;
while (!Engine.Ended && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length != 2 || !int.TryParse(words[0], out int frame)) continue;
    while (Engine.Frame < frame - 1) Engine.Step();
    string word = words[1];
    if (word.Length == 1)
    {
        bool isBase = Enum.TryParse(word.ToUpper(), out KeyCode key) && char.IsLetter(word[0]);
        Engine.Press(word, isBase ? new[] { key } : new KeyCode[0]);
    }
    else if (word == "Quit") UnityEngine.Object.FindObjectOfType<LevelManager>().Quit();
    else UnityEngine.Object.FindObjectOfType<LevelManager>().LoadScene(word);
    Engine.Step();
}

public static class Scenes
{
    public static void Register()
    {
        Engine.Register("menu", Menu);
        Engine.Register("Tutorial", Game);
        Engine.Register("SampleScene", Game);
        Engine.Register("GameOver", GameOver);
    }

    public static void Menu()
    {
        new GameObject("Level manager").AddComponent<LevelManager>();
        new GameObject("Audio manager").AddComponent<AudioManager>();
    }

    public static void Game()
    {
        MyGameManager gameManager = new GameObject("Game manager").AddComponent<MyGameManager>();
        gameManager.levelManager = new GameObject("Level manager").AddComponent<LevelManager>();
        gameManager.scoreText = new GameObject("Score").AddComponent<Text>();
        MapSpriteEditor map = new GameObject("Map").AddComponent<MapSpriteEditor>();
        map.HumanObjects = Enumerable.Range(1, 4).Select(i => Pictured(new GameObject("Human " + i))).ToArray();
        map.LightObjects = Enumerable.Range(1, 8).Select(i => Pictured(new GameObject("Light " + i))).ToArray();

        GameObject upper = Pictured(Engine.Prefab("Upper bubble"));
        Bubble bubble = upper.AddComponent<Bubble>();
        bubble.sprites = Art<Sprite>("A", "A matched", "T", "T matched", "G", "G matched", "C", "C matched");
        bubble.inputStartCoordinate = -1;
        bubble.inputStopCoordinate = 1;
        GameObject lower = Pictured(Engine.Prefab("Lower bubble"));
        lower.AddComponent<AudioSource>();
        BubbleLower bubbleLower = lower.AddComponent<BubbleLower>();
        bubbleLower.sprites = Art<Sprite>("hidden", "A wrong", "A right", "T wrong", "T right", "C wrong", "C right", "G wrong", "G right", "failed");
        bubbleLower.audioClips = Art<AudioClip>("CorrectAT", "IncorrectAT", "CorrectTA", "IncorrectTA", "CorrectGC", "IncorrectGC", "CorrectCG", "IncorrectCG", "Fail");
        bubbleLower.inputStartCoordinate = -1;
        bubbleLower.inputStopCoordinate = 1;
        Lane("Upper spawner", 1.5f, upper);
        Lane("Lower spawner", -1.5f, lower);
    }

    public static void GameOver()
    {
        new GameObject("Score").AddComponent<Text>().gameObject.AddComponent<DisplayScore>();
        new GameObject("Level manager").AddComponent<LevelManager>();
    }

    static GameObject Pictured(GameObject picture)
    {
        picture.AddComponent<SpriteRenderer>();
        return picture;
    }

    // Missing art and sound are blank placeholders with only a name.
    static T[] Art<T>(params string[] names) where T : UnityEngine.Object, new() =>
        names.Select(n => new T { name = n }).ToArray();

    // Just off the left edge of the view; bubbles glide right.
    static void Lane(string name, float y, GameObject prefab)
    {
        Spawner spawner = new GameObject(name).AddComponent<Spawner>();
        spawner.transform.position = new Vector3(-10, y);
        spawner.xpos = -10;
        spawner.ypos = y;
        spawner.bubbleSpeed = 2;
        typeof(Spawner).GetField("bubblePrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(spawner, prefab);
        prefab.AddComponent<Rigidbody2D>();
    }
}
