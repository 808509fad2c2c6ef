/*
 * Wraps Unity's scene and application calls: it reads the active scene name, loads a scene by name
 * and quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public string getScene()
    {
        return SceneManager.GetActiveScene().name;
    }
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
