using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The camera aims one unit toward negative z from the turtle so it stays in front of the 2D
        // scene.
        int depthOffset = 1;
        Vector3 tarpos = GameObject.Find("TurtleBoi").transform.position;
        Vector3 campos = GameObject.Find("Main Camera").transform.position;
        Vector3 dest = new Vector3(tarpos.x, tarpos.y, tarpos.z- depthOffset);

        // Each frame the camera closes 10% of the remaining gap. For a gap of 10 units, 9 remain
        // after one frame and about 8.1 after two. The pace therefore depends on frame rate.
        GameObject.Find("Main Camera").transform.position = new Vector3(campos.x*0.9f + dest.x*0.1f, campos.y*0.9f + dest.y*0.1f, campos.z*0.9f + dest.z*0.1f);
    }
}
