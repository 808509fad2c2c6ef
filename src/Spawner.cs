using UnityEngine;

public class Spawner : MonoBehaviour
{

    [SerializeField] GameObject bubblePrefab;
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
        // The field is overwritten with the new instance, so later spawns clone the previous
        // bubble and distance is measured from the newest one.
        bubblePrefab = Instantiate(bubblePrefab, newPos, Quaternion.identity);
        bubblePrefab.GetComponent<Rigidbody2D>().velocity = new Vector2(bubbleSpeed, 0f);
    }

    public void Update()
    {
        // A new bubble appears once the last one has moved spawnDistance units from the spawner,
        // so spacing stays constant whatever the speed.
        if (Vector3.Distance(transform.position, bubblePrefab.transform.position) >= spawnDistance)
        {
            SpawnEnemy();
        }
    }
}
