/*
 * Lets one rune win each frame. It copies the four buttons' runeActive flags into public fields
 * that Lift, Place, Turn and Revert read, then, taking lift, place, turn and revert in that
 * priority, clears every other button's flag and resets its scale.
 */
using UnityEngine;

public class RuneManager : MonoBehaviour
{
    public bool liftActive = false;
    public bool placeActive = false;
    public bool turnActive = false;
    public bool revertActive = false;

    public ButtonActivate liftButton;
    public ButtonActivate placeButton;
    public ButtonActivate turnButton;
    public ButtonActivate revertButton;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
        // The copies are taken before the clearing below, so in a frame where two buttons are on,
        // both fields can read true until the next Update.
        liftActive = liftButton.runeActive;
        placeActive = placeButton.runeActive;
        turnActive = turnButton.runeActive;
        revertActive = revertButton.runeActive;

        // Example: with lift active, pressing E turns place on and grows it by 1.2; lift wins
        // here, so place is cleared and its scale reset, undoing that press.
        if (liftActive)
        {
            placeButton.runeActive = false;
            placeButton.ResetScale();

            turnButton.runeActive = false;
            turnButton.ResetScale();

            revertButton.runeActive = false;
            revertButton.ResetScale();
        }
        else if (placeActive)
        {
            liftButton.runeActive = false;
            liftButton.ResetScale();

            turnButton.runeActive = false;
            turnButton.ResetScale();

            revertButton.runeActive = false;
            revertButton.ResetScale();
        }
        else if (turnActive)
        {
            liftButton.runeActive = false;
            liftButton.ResetScale();

            placeButton.runeActive = false;
            placeButton.ResetScale();

            revertButton.runeActive = false;
            revertButton.ResetScale();
        }
        else if (revertActive)
        {
            liftButton.runeActive = false;
            liftButton.ResetScale();

            turnButton.runeActive = false;
            turnButton.ResetScale();

            placeButton.runeActive = false;
            placeButton.ResetScale();
        }

    }
}
