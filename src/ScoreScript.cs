using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the hunger value that Player writes into scoreValue every frame.
/// </summary>
public class ScoreScript : MonoBehaviour
{
    /// <summary>
    /// Static so Player can write to it without holding a reference to this component.
    /// </summary>
    public static int scoreValue;
    Text score;
    // Start is called before the first frame update
    void Start()
    {
        score = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilt each frame from the static value, so there is no need to notify this script of
        // changes.
        score.text = "Hunger: "+ scoreValue;
    }
}
