using UnityEngine;

/// <summary>
/// Has no behavior yet and can be attached without side effects.
/// </summary>
public class WalkingCrab : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
