/*
 * Runs the level's spawn waves and its end conditions. Player's collision handler calls Trigger1
 * to Trigger4 when the turtle touches an object tagged Tr1 to Tr4, and each wave fills one corner
 * region of the map with enemies, plastic and food. It then deactivates its trigger and raises
 * enNum, so later waves are larger. Each frame Update reads Player's static hunger and the food
 * count that Player raises, and loads another scene on starvation or when food reaches maxFood.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static copy of Player.hunger, refreshed at the start of every Update before the starvation
    /// check.
    /// </summary>
    public static float playerHunger;
    /// <summary>
    /// Food pieces eaten; Player adds one per Food collision, and Start resets it to 0.
    /// </summary>
    public int food;
    /// <summary>
    /// Enemies per wave. It starts at 1 and each first-time trigger adds 1, so waves in the order
    /// they fire bring 1, 2, 3, 4 enemies and 5, 6, 7, 8 plastic.
    /// </summary>
    public int enNum = 1;
    /// <summary>
    /// 24 matches the food spawned by all four waves at 6 each; half of it, 12 by integer division,
    /// turns the overlay green.
    /// </summary>
    public int maxFood = 24;
    /// <summary>
    /// One flag per trigger, set once its wave has spawned, so a repeat call spawns nothing.
    /// </summary>
    public bool t1 = false;
    public bool t2 = false;
    public bool t3 = false;
    public bool t4 = false;
    public GameObject enemy1Prefab;
    public GameObject plasticPrefab;
    public GameObject foodPrefab;
    public GameObject BGOverlay;
    public GameObject trigger1;
    public GameObject trigger2;
    public GameObject trigger3;
    public GameObject trigger4;

    // Start is called before the first frame update
    void Start()
    {
        food = 0;
    }

    public void Trigger1()
    {
        if(!t1)
        {
            for(int i = 0; i< enNum; i++)
            {
                // Integer arguments select Unity's integer Random.Range, so spawn points land on
                // whole-unit coordinates, and the Vector2 becomes z = 0 when passed to
                // Instantiate.
                Vector2 spawnPosition = new Vector2(Random.Range(-1, -21), Random.Range(1, 14));
                Instantiate(enemy1Prefab, spawnPosition, transform.rotation);
                
            }
            // Plastic always runs four ahead of the enemy count.
            for(int i = 0; i< enNum+4; i++)
            {
                Vector2 spawnPosition = new Vector2(Random.Range(-1, -21), Random.Range(1, 14));
                Instantiate(plasticPrefab, spawnPosition, transform.rotation);
                
            }
            // Food is a fixed 6 per wave, whatever enNum is.
            for(int i = 0; i<6; i++)
            {
                Vector2 spawnPosition = new Vector2(Random.Range(-1, -21), Random.Range(1, 14));
                Instantiate(foodPrefab, spawnPosition, transform.rotation);
                
            }
            // Mark the wave done, grow the next wave, and deactivate the trigger object so its
            // collider stops reacting.
            t1 = true;
            enNum++;
            trigger1.SetActive(false);
        }
    }

    public void Trigger2()
    {
        if(!t2)
        {
            for(int i = 0; i< enNum; i++)
            {
                // Same steps as Trigger1, but x is drawn from the positive range, so this wave
                // fills the upper-right region instead of the upper-left.
                Vector2 spawnPosition = new Vector2(Random.Range(1, 21), Random.Range(1, 14));
                Instantiate(enemy1Prefab, spawnPosition, transform.rotation);
                
            }

            for(int i = 0; i< enNum+4; i++)
            {
                Vector2 spawnPosition = new Vector2(Random.Range(1, 21), Random.Range(1, 14));
                Instantiate(plasticPrefab, spawnPosition, transform.rotation);
                
            }
            for(int i = 0; i<6; i++)
            {
                Vector2 spawnPosition = new Vector2(Random.Range(1, 21), Random.Range(1, 14));
                Instantiate(foodPrefab, spawnPosition, transform.rotation);
                
            }
            t2 = true;
            enNum++;
            trigger2.SetActive(false);
        }
    }

    public void Trigger3()
    {
        if(!t3)
        {
            for(int i = 0; i< enNum; i++)
            {
                // Negative y range puts this wave in the lower-left region.
                Vector2 spawnPosition = new Vector2(Random.Range(-1, -21), Random.Range(-10, -25));
                Instantiate(enemy1Prefab, spawnPosition, transform.rotation);
                
            }

            for(int i = 0; i< enNum+4; i++)
            {
                Vector2 spawnPosition = new Vector2(Random.Range(-1, -21), Random.Range(-10, -25));
                Instantiate(plasticPrefab, spawnPosition, transform.rotation);
                
            }
            for(int i = 0; i<6; i++)
            {
                Vector2 spawnPosition = new Vector2(Random.Range(-1, -21), Random.Range(-10, -25));
                Instantiate(foodPrefab, spawnPosition, transform.rotation);
                
            }
            t3 = true;
            enNum++;
            trigger3.SetActive(false);
        }
    }

    public void Trigger4()
    {
        if(!t4)
        {
            for(int i = 0; i< enNum; i++)
            {
                // Positive x and negative y put this wave in the lower-right region.
                Vector2 spawnPosition = new Vector2(Random.Range(1, 21), Random.Range(-10, -25));
                Instantiate(enemy1Prefab, spawnPosition, transform.rotation);
                
            }

            for(int i = 0; i< enNum+4; i++)
            {
                Vector2 spawnPosition = new Vector2(Random.Range(1, 21), Random.Range(-10, -25));
                Instantiate(plasticPrefab, spawnPosition, transform.rotation);
                
            }
            for(int i = 0; i<6; i++)
            {
                Vector2 spawnPosition = new Vector2(Random.Range(1, 21), Random.Range(-10, -25));
                Instantiate(foodPrefab, spawnPosition, transform.rotation);
                
            }
            t4 = true;
            enNum++;
            trigger4.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        playerHunger = Player.hunger;
        // Starvation loads the next scene by build index, the same scene Player loads when the
        // turtle touches a net.
        if (playerHunger <= 0){
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        // For example, with maxFood 24, eating the 12th piece turns the overlay green.
        if (food >= maxFood/2)
        {
            BGOverlay.GetComponent<Renderer>().material.SetColor("_Color", Color.green);

        }
        // Eating everything loads the scene two places ahead in build order, skipping the one used
        // for losing.
        if (food == maxFood){
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 2);
        }
    }
}
