using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keyboard shortcuts for the four rune buttons; each key press toggles, so pressing twice turns
/// the rune off again.
/// </summary>
public class KeyActivate : MonoBehaviour
{

    public ButtonActivate lift;
    public ButtonActivate place;
    public ButtonActivate turn;
    public ButtonActivate revert;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            lift.SetActive();
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            place.SetActive();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            turn.SetActive();
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            revert.SetActive() ;
        }

    }
}
