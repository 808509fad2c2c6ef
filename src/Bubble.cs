/*
 * Each upper bubble picks a random base (A, T, G or C) and its sprite when it wakes. It destroys
 * itself once off-screen. While its x lies inside its input window, it reports its type and itself
 * to MyGameManager every frame. Pressing the complementary letter then swaps it to its matched
 * sprite. Scoring is left to BubbleLower, which reads the reported upperType.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
    MyGameManager gameManager;
    SpriteRenderer spriteRenderer;
    public Sprite[] sprites;
    public bool isAccessible;
    public float inputStartCoordinate;
    public float inputStopCoordinate;
    public string type;
    private void Awake()
    {
        gameManager = FindObjectOfType<MyGameManager>();

        // Each base covers a quarter of the range, e.g. 0.6 falls in (0.5, 0.75] and gives G.
        float randomType = Random.Range(0f, 1f);

        if (randomType <= 0.25f) type = "A";

        else if (randomType > 0.25f && randomType <= 0.5f) type = "T";

        else if (randomType > 0.5f && randomType <= 0.75f) type = "G";

        else if (randomType > 0.75f) type = "C";

        spriteRenderer = GetComponent<SpriteRenderer>();


        // Sprites come in pairs: the even index is the plain base and the next index is its
        // matched look, e.g. T uses 2, then 3.
        if (type == "A") spriteRenderer.sprite = sprites[0];

        else if (type == "T") spriteRenderer.sprite = sprites[2];

        else if (type == "C") spriteRenderer.sprite = sprites[6];

        else if (type == "G") spriteRenderer.sprite = sprites[4];
    }
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
    void BeAccessed()
    {
        if (transform.position.x >= inputStartCoordinate && transform.position.x <= inputStopCoordinate) isAccessible = true;

        else isAccessible = false;

        // The window bounds are inclusive, and the last bubble inside it each frame becomes
        // upperType.
        if (isAccessible)
        {
            gameManager.upperType = type;
            gameManager.UpperBubble = gameObject;
        }
    }
    private void Update()
    {
        BeAccessed();
        if (isAccessible)
        {
            if (type == "A")
            {
                if (Input.GetKeyDown(KeyCode.T)) spriteRenderer.sprite = sprites[1];
            }
            else if (type == "T")
            {
                if (Input.GetKeyDown(KeyCode.A)) spriteRenderer.sprite = sprites[3];
            }
            else if (type == "G")
            {
                if (Input.GetKeyDown(KeyCode.C)) spriteRenderer.sprite = sprites[5];
            }
            else if (type == "C")
            {
                if (Input.GetKeyDown(KeyCode.G)) spriteRenderer.sprite = sprites[7];
            }
        }
    }
}
