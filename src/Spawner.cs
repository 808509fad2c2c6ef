using UnityEngine;

public class Spawner : MonoBehaviour
{

    [SerializeField] GameObject bubblePrefab;
    GameObject lastBubble;
    Rigidbody2D rb;
    public float xpos;
    public float ypos;
    public float bubbleSpeed;
    public float spawnDistance = 7;
    public void Start()
    {
        // rb is assigned here but not read elsewhere in this class.
        rb = FindObjectOfType<Rigidbody2D>();
        SpawnEnemy();
    }
    void SpawnEnemy()
    {
        Vector3 newPos = new Vector3(xpos, ypos); 
        lastBubble = Instantiate(bubblePrefab, newPos, Quaternion.identity);
        lastBubble.GetComponent<Rigidbody2D>().velocity = new Vector2(bubbleSpeed, 0f);
    }

    public void Update()
    {
        // A new bubble appears once the last one has moved spawnDistance units from the spawn
        // point, or has gone, so spacing stays constant whatever the speed.
        if (lastBubble == null || Vector3.Distance(new Vector3(xpos, ypos), lastBubble.transform.position) >= spawnDistance)
        {
            SpawnEnemy();
        }
    }
}
