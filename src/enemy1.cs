/*
 * Enemy that chases the object named TurtleBoi while it is within MinDis units and otherwise walks
 * back to where it appeared, flipping its sprite toward the way it moves.
 */
using UnityEngine;

public class Enemy1 : MonoBehaviour
{
    /// <summary>
    /// Units per second; MoveTowards never overshoots its target.
    /// </summary>
    public int MoveSpeed = 2;
    public int MinDis = 5;
    public Vector2 spawnPoint;
    // Start is called before the first frame update
    void Start()
    {
        // Home point is wherever Instantiate placed the enemy.
        spawnPoint = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 tarpos = GameObject.Find("TurtleBoi").transform.position;
        Vector3 curScale = transform.localScale;
        // Vector2.Distance ignores z, and at exactly MinDis the enemy still chases.
        if (Vector2.Distance(transform.position, tarpos) <= MinDis)
        {
            Vector2 target= GameObject.Find("TurtleBoi").transform.position;
            // Equal x leaves the current facing unchanged.
            if(tarpos.x < transform.position.x){
                curScale.x = -1.5f;
                transform.localScale=curScale;
            } else if(tarpos.x > transform.position.x){
                curScale.x = 1.5f;
                transform.localScale=curScale;
            }
            transform.position = Vector2.MoveTowards(this.transform.position, target, MoveSpeed * Time.deltaTime);
        }
        else {
            if(spawnPoint.x < transform.position.x){
                curScale.x = -1.5f;
                transform.localScale=curScale;
            } else if(spawnPoint.x > transform.position.x){
                curScale.x = 1.5f;
                transform.localScale=curScale;
            }
            transform.position = Vector2.MoveTowards(this.transform.position, spawnPoint, MoveSpeed * Time.deltaTime);
        }
    }
}
