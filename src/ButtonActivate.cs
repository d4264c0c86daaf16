/*
 * Toggles a rune flag and shows its state by scale. Turning it on multiplies the object's local
 * scale by 1.2, turning it off divides by 1.2, and ResetScale restores the scale captured in
 * Start.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class ButtonActivate : MonoBehaviour
{

    public bool runeActive;
    private Vector3 initScale;

    // Start is called before the first frame update
    void Start()
    {
        initScale = this.gameObject.transform.localScale;
    }

    public void SetActive()
    {
        runeActive = !runeActive;

        if (runeActive)
        {
            MakeBig();
        }
        else
        {
            MakeSmall();
        }
    }

    public void MakeBig()
    {
        this.gameObject.transform.localScale *= 1.2f;
    }

    public void MakeSmall()
    {
        this.gameObject.transform.localScale /= 1.2f;
    }

    public void ResetScale()
    {
        this.gameObject.transform.localScale = initScale;
    }
}
