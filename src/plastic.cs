/*
 * Floating plastic that drifts between random points near its spawn and, with a sound, removes
 * itself when the player touches it; Player's own handler applies the hunger loss and slowdown.
 */
using UnityEngine;

public class Plastic : MonoBehaviour
{
    public Vector3 spawnPoint;
    public Vector3 newPoint;
    public float speed = 0.2f;
    // Start is called before the first frame update
    void Start()
    {
        spawnPoint = transform.position;
        // Integer Random.Range(-2,2) gives -2, -1, 0 or 1 on each axis, so targets lie up to two
        // units left or down and one unit right or up.
        newPoint = new Vector3(Random.Range(-2,2), Random.Range(-2,2)) + spawnPoint;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, newPoint, speed * Time.deltaTime);
        // MoveTowards lands exactly on the target, so this check fires and picks a new point.
        if (transform.position == newPoint){
            newPoint = new Vector3(Random.Range(-2,2), Random.Range(-2,2)) + spawnPoint;
        }
        
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        
            if(other.gameObject.CompareTag("Player"))
            {   
                GameObject.Find("AudioObjectPlas").GetComponent<PlasticAudioScript> ().PlasBite();
                // Destroy takes effect at the end of the frame, so Player's handler for the same
                // collision still runs.
                Destroy(gameObject);
                
            }
    }
}
