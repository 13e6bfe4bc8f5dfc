using UnityEngine;

/// <summary>
/// Plays the bite sound on demand. The clip is bound once in Start.
/// </summary>
public class FoodAudioScript : MonoBehaviour
{
    public AudioClip ambientClip1;
    public AudioSource ambientSource1;
    // Start is called before the first frame update
    void Start()
    {
        ambientSource1.clip = ambientClip1;
    }
    public void FoodBite()
    {
        ambientSource1.Play();
    }
}
