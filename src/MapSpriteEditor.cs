/*
 * Shows one human object and one pair of light objects for the current game level. Awake hides
 * everything, then shows the first human and, only in the game scene, the first light. SpawnSprite
 * is called from MyGameManager.LevelIncrease. It hides all objects again and shows the set for
 * levels 1 to 4, so HumanObjects needs at least four entries and LightObjects at least eight.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapSpriteEditor : MonoBehaviour
{
    MyGameManager gameManager;
    public GameObject[] HumanObjects;
    public GameObject[] LightObjects;
    bool isDisabled = true;

    public void Awake()
    {
        gameManager = FindObjectOfType<MyGameManager>();
        for (int i = 0; i < HumanObjects.Length; i++)
        {
           HumanObjects[i].SetActive(false);         
        }
        for (int i = 0; i < LightObjects.Length; i++)
        {
            LightObjects[i].SetActive(false);
        }
        // Index 0 is read here, so an empty HumanObjects array throws on wake.
        HumanObjects[0].SetActive(true);
        if(gameManager.currentSceneName == gameManager.gameLevelName) LightObjects[0].SetActive(true);
    }
   


    public void SpawnSprite()
    {
       
        // For level n it shows HumanObjects[n-1] and LightObjects[2n-2] and [2n-1], e.g. level 3
        // shows human 2 and lights 4 and 5. Any other level, including the 0 sent on game over,
        // leaves the current objects as they are.
        if (gameManager.currentLevel == 1)
         { for (int i = 0; i < HumanObjects.Length; i++) HumanObjects[i].SetActive(false);
            for (int i = 0; i < LightObjects.Length; i++) LightObjects[i].SetActive(false);
            HumanObjects[0].SetActive(true);
            LightObjects[0].SetActive(true);
            LightObjects[1].SetActive(true);

        }
        else if (gameManager.currentLevel == 2)
        {
            for (int i = 0; i < HumanObjects.Length; i++) HumanObjects[i].SetActive(false);
            for (int i = 0; i < LightObjects.Length; i++) LightObjects[i].SetActive(false);
            HumanObjects[1].SetActive(true);
            LightObjects[2].SetActive(true);
            LightObjects[3].SetActive(true);
            Debug.Log("Rendered second sprite");
        }
        else if (gameManager.currentLevel == 3)
        {
            for (int i = 0; i < HumanObjects.Length; i++) HumanObjects[i].SetActive(false);
            for (int i = 0; i < LightObjects.Length; i++) LightObjects[i].SetActive(false);
            HumanObjects[2].SetActive(true);
            LightObjects[4].SetActive(true);
            LightObjects[5].SetActive(true);
            Debug.Log("Rendered second sprite");

        }
        else if (gameManager.currentLevel == 4)
        {
            for (int i = 0; i < HumanObjects.Length; i++) HumanObjects[i].SetActive(false);
            for (int i = 0; i < LightObjects.Length; i++) LightObjects[i].SetActive(false);
            HumanObjects[3].SetActive(true);
            LightObjects[6].SetActive(true);
            LightObjects[7].SetActive(true);
            Debug.Log("Rendered second sprite");
        }

    }
}
