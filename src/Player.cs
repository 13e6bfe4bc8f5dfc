/*
 * Controls the turtle: WASD movement in physics steps, a hunger meter that drops by one each
 * second, and the collision rules. Horizontal keys move and flip this object, while vertical keys
 * move PlayerParent and tilt this object. Food and plastic change hunger, food raises
 * GameManager.food, objects tagged Tr1 to Tr4 start GameManager's waves, and a net loads the next
 * scene. The static hunger is copied to ScoreScript for display and read by GameManager to detect
 * starvation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    public float speed;
    public GameObject PlayerParent;
    /// <summary>
    /// Static so GameManager and the score display can read it; Start sets it to 100. The timer
    /// stops at 0, but a plastic hit can push it lower, e.g. 3 - 5 = -2.
    /// </summary>
    public static float hunger;
    /// <summary>
    /// Set by a plastic hit and cleared by PlasticSlowdown five seconds after the latest hit;
    /// PlayerMovement reads it to pick the slowed speeds.
    /// </summary>
    private bool plasticcollision;
    /// <summary>
    /// Handle of the running slowdown, kept so a new hit can stop it.
    /// </summary>
    private Coroutine slowdown;
    // Start is called before the first frame update
    void Start()
    {
        speed = 3;
        hunger = 100;
        // First call comes one second after Start, then one per second; the call is by name, so
        // the method must keep the name DecreaseHunger.
        InvokeRepeating("DecreaseHunger", 1.0f, 1.0f);
    }
    
    void DecreaseHunger()
    {
        if (hunger > 0)
        {
            hunger--;
        }
    }

    void Update()
    {
        // The cast truncates the float hunger for the on-screen text.
        ScoreScript.scoreValue = (int)hunger;
    }
    
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so each step moves speed
        // times that step.
        PlayerMovement();
    }
    
    public void PlayerMovement()
    {
        if(Input.GetKey(KeyCode.D)) //Right
        {   
            transform.Translate(Vector3.right * Time.deltaTime * speed);
            // Facing is kept in the sign of localScale.x, 1.66 for right and -1.66 for left; the W
            // and S branches read that sign.
            Vector3 curScale = transform.localScale;
            curScale.x = 1.66f;
            transform.localScale=curScale;
            transform.rotation=Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z);
        }
        if(Input.GetKey(KeyCode.A)) //Left
        {   
            transform.Translate(Vector3.left * Time.deltaTime * speed);
            Vector3 curScale = transform.localScale;
            curScale.x = -1.66f;
            transform.localScale=curScale;
            transform.rotation=Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z);

        }
        // Vertical moves translate PlayerParent rather than this object.
        if(Input.GetKey(KeyCode.W)) //Up
        {   PlayerParent.transform.Translate(Vector3.up * Time.deltaTime * speed);
            Vector3 curScale = transform.localScale;
            // Tilts the nose upward: +30 about z when facing right, -30 when facing left; a zero
            // scale gives no tilt.
            if(curScale.x > 0){
                transform.rotation=Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z+30);
            }
            else if(curScale.x < 0){
                transform.rotation=Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z-30);
            }
        }
        if(Input.GetKey(KeyCode.S)) //Down
        {   PlayerParent.transform.Translate(Vector3.down * Time.deltaTime * speed);
            Vector3 curScale = transform.localScale;
            // Mirror of the W tilt, pointing the nose downward.
            if(curScale.x > 0){
                transform.rotation=Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z-30);
            }
            else if(curScale.x < 0){
                transform.rotation=Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z+30);
            }
        }
        // Speed is set after this step's translation, so it applies from the next physics step.
        // Diagonals run at 1.5, half the straight 3, or 0.75 while slowed.
        if(Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.W)) //Left + Up
        {
            if(plasticcollision == false)
                speed = 1.5f; //diag -> 1.5
            else if(plasticcollision == true){
                speed = .75f;
            }
        }
        else if(Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.W)) //Right + Up
        {
            if(plasticcollision == false)
                speed = 1.5f;
            else if(plasticcollision == true){
                speed = .75f;
            }
        }
        else if(Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.S)) //Left + Down
        {
            if(plasticcollision == false)
                speed = 1.5f;
            else if(plasticcollision == true){
                speed = .75f;
            }
        }
        else if(Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.S)) //Right + Down
        {
            if(plasticcollision == false)
                speed = 1.5f;
            else if(plasticcollision == true){
                speed = .75f;
            }
        }
        else{
            // The flag stays set for the whole coroutine, so straight moves keep the slowed pace
            // during those 5 seconds.
            if (plasticcollision == true)
            {
                speed = 0.5f;
                
            }
            else
            {
                // Normal straight pace, also used when no key is held.
                speed = 3f;
            }
        }
    }
    
    void OnCollisionEnter2D(Collision2D other)
    {
        // GameManager is looked up by name on every collision.
        GameManager GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        // A net ends the level the same way starvation does.
        if(other.gameObject.CompareTag("Net"))
        {   
            Destroy(other.gameObject);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        if (other.gameObject.CompareTag("Plastic")){
            hunger = hunger - 5;
            plasticcollision = true;
            // A new hit restarts the 5 seconds, so an earlier hit's coroutine can't end it early.
            if (slowdown != null) StopCoroutine(slowdown);
            slowdown = StartCoroutine(PlasticSlowdown());
        }
        // Repeat touches are ignored by GameManager's per-trigger flags, and the trigger object is
        // deactivated after the first.
        if (other.gameObject.CompareTag("Tr1"))
        {
            GM.Trigger1();
            Debug.Log("Trigger 1");
        }
        if (other.gameObject.CompareTag("Tr2"))
        {
            GM.Trigger2();
            Debug.Log("Trigger 2");
        }
        if (other.gameObject.CompareTag("Tr3"))
        {
            GM.Trigger3();
            Debug.Log("Trigger 3");
        }
        if (other.gameObject.CompareTag("Tr4"))
        {
            GM.Trigger4();
            Debug.Log("Trigger 4");
        }

        if (other.gameObject.CompareTag("Food")){
            var foodSource = GameObject.Find("AudioObjectFood").GetComponent<FoodAudioScript> ();
            Destroy(other.gameObject);
            // Hunger has no upper cap, so 98 becomes 103.
            hunger = hunger + 5;
            // Each piece counts toward GameManager's maxFood win check.
            GM.food=GM.food+1;
            foodSource.FoodBite();
        }
        
    }
    
    /// <summary>
    /// PlayerMovement overwrites the speeds written here on the next physics step, so what lasts is
    /// the flag, cleared after five seconds of scaled game time.
    /// </summary>
    IEnumerator PlasticSlowdown()
    {
        // Wait for five seconds.
        speed = 0.5f;
        yield return new WaitForSeconds(5);

        // Execute the rest of the method.
        speed = 2f;
        plasticcollision = false;
    }
}
