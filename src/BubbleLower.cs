/*
 * Each lower bubble starts as a hidden slot and accepts one answer while its x lies inside its
 * input window. The answer key is compared with MyGameManager.upperType, which then picks a clip
 * and sprite and adds or subtracts score. The type field acts as the state: input and the miss
 * check only run while it is "hidden". Once answered or failed, a bubble never scores again.
 */
using UnityEngine;

public class BubbleLower : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    public AudioSource audioSource;
    public AudioClip[] audioClips; //CorrectAT, IncorrectAT, CorrectTA, IncorrectTA, CorrectGC, IncorrectGC, CorrectCG, IncorrectCG, Fail
    MyGameManager gameManager;
    /// <summary>
    /// Index 0 is hidden and 9 is failed; for each letter the wrong sprite directly precedes the
    /// right one (A 1/2, T 3/4, C 5/6, G 7/8).
    /// </summary>
    public Sprite[] sprites;
    public bool isAccessible;
    public float inputStartCoordinate;
    public float inputStopCoordinate;
    public string type;
    private void Awake()
    {
        gameManager = FindObjectOfType<MyGameManager>();

        audioSource = GetComponent<AudioSource>();

        // Both the answer check and the miss check below require this value, so each bubble is
        // scored at most once.
        type = "hidden";

        spriteRenderer = GetComponent<SpriteRenderer>();

        spriteRenderer.sprite = sprites[0];
    }
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
    void BeAccessed()
    {
        if (transform.position.x >= inputStartCoordinate && transform.position.x <= inputStopCoordinate) isAccessible = true;

        else isAccessible = false;

        if (isAccessible)
        {
            // This reference is not cleared when the bubble leaves the window, so it keeps
            // pointing at the last bubble that was inside.
            gameManager.LowerBubble = gameObject;
        }
    }
    private void Update()
    {
        BeAccessed();
        if (isAccessible)
        {
            InputLetters();
        }
        // A bubble still unanswered once its x passes 1.5 counts as a mistake, with the last clip
        // and the failed sprite; switching type to "failed" keeps this from firing again on the
        // next frame.
        if (transform.position.x > 1.5 && type == "hidden")
        {
            gameManager.SubstractfromScore();
            type = "failed";
            audioSource.clip = audioClips[8];
            audioSource.Play();
            spriteRenderer.sprite = sprites[9];
        }
    }
    public void InputLetters()
    {
        // A keypress that produces no text, or a letter other than T, A, G or C, leaves the bubble
        // hidden and still answerable.
        if (Input.anyKeyDown && type == "hidden" && Input.inputString != "")
        {
            // If several letters go down in the same frame, the first one matched in this order
            // (T, A, G, C) is taken.
            if (Input.GetKeyDown(KeyCode.T))
            {
                type = "T";
                gameManager.lowerType = type;
                // Example: the upper bubble is A and T is pressed, so clip 0 plays, sprite 4 is
                // shown and the score goes up; any other upper type plays clip 1 with sprite 3 and
                // costs a mistake.
                if (gameManager.upperType == "A")
                {
                    audioSource.clip = audioClips[0];
                    spriteRenderer.sprite = sprites[4];
                    audioSource.Play();
                    gameManager.AddToScore();
                }
                else
                {
                    audioSource.clip = audioClips[1];
                    spriteRenderer.sprite = sprites[3];
                    audioSource.Play();
                    gameManager.SubstractfromScore();
                }
            }
            else if (Input.GetKeyDown(KeyCode.A))
            {
                type = "A";
                gameManager.lowerType = type;
                if (gameManager.upperType == "T")
                {
                    audioSource.clip = audioClips[2];
                    spriteRenderer.sprite = sprites[2];
                    audioSource.Play();
                    gameManager.AddToScore();
                }
                else
                {
                    audioSource.clip = audioClips[3];
                    spriteRenderer.sprite = sprites[1];
                    audioSource.Play();
                    gameManager.SubstractfromScore();
                }
            }

            else if (Input.GetKeyDown(KeyCode.G))
            {
                type = "G";
                gameManager.lowerType = type;
                if (gameManager.upperType == "C")
                {
                    audioSource.clip = audioClips[4];
                    spriteRenderer.sprite = sprites[8];
                    audioSource.Play();
                    gameManager.AddToScore();
                }
                else
                {
                    audioSource.clip = audioClips[5];
                    spriteRenderer.sprite = sprites[7];
                    audioSource.Play();
                    gameManager.SubstractfromScore();
                }
            }

            else if (Input.GetKeyDown(KeyCode.C))
            {
                type = "C";
                gameManager.lowerType = type;
                if (gameManager.upperType == "G")
                {
                    audioSource.clip = audioClips[6];
                    spriteRenderer.sprite = sprites[6];
                    audioSource.Play();
                    gameManager.AddToScore();
                }
                else
                {
                    audioSource.clip = audioClips[7];
                    spriteRenderer.sprite = sprites[5];
                    audioSource.Play();
                    gameManager.SubstractfromScore();
                }
            }
        }
    }
}
