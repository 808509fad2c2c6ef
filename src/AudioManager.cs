/*
 * Keeps one of these objects alive across scene loads and destroys any copy that wakes while
 * another already exists.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private void Awake()
    {
        SetUpSingleton();
    }
    private void SetUpSingleton()
    {
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
