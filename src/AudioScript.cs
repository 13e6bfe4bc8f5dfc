using UnityEngine;

/// <summary>
/// Starts the ambient loop once when the scene loads. Whether it repeats depends on the
/// AudioSource's own loop setting.
/// </summary>
public class AudioScript : MonoBehaviour
{
    public AudioClip ambientClip1;
    public AudioSource ambientSource1;

    // Start is called before the first frame update
    void Start()
    {
        // The clip has to be assigned before Play, or the source plays whatever clip it held
        // before.
        ambientSource1.clip = ambientClip1;
        ambientSource1.Play();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
