using UnityEngine;

/// <summary>
/// Food wanders between random points near where it spawned.
/// </summary>
public class Food : MonoBehaviour
{
    public Vector3 spawnPoint;
    public Vector3 newPoint;
    public float speed = 0.2f;

    // Start is called before the first frame update
    void Start()
    {
        spawnPoint = transform.position;
        // The int overload of Random.Range excludes its maximum, so each offset is one of -2, -1,
        // 0 or 1. Targets never leave that box around spawnPoint.
        newPoint = new Vector3(Random.Range(-2,2), Random.Range(-2,2)) + spawnPoint;

    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, newPoint, speed * Time.deltaTime);
        // The exact equality holds because MoveTowards returns the target itself once it is within
        // one step.
        if (transform.position == newPoint){
            newPoint = new Vector3(Random.Range(-2,2), Random.Range(-2,2)) + spawnPoint;
        }
    }
}
