/*
 * Shows the stored PointsScored count times ten as a four-digit final score.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayScore : MonoBehaviour
{
    public Text scoreText;

    void Start()
    {
        scoreText = GetComponent<Text>();
        scoreText.text = "Your score: " + (PlayerPrefs.GetInt("PointsScored")*10).ToString("0000");
    }

}
