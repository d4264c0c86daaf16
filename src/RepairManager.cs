using UnityEngine;

/// <summary>
/// Shows the next-scene button once all four repairs are flagged; flags are never cleared here.
/// </summary>
public class RepairManager : MonoBehaviour
{

    public bool screwDone = false;
    public bool hiltDone = false;
    public bool gemDone = false;
    public bool nickDone = false;

    public GameObject button;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (gemDone && hiltDone && screwDone && nickDone)
        {
            button.SetActive(true);
        }
    }
}
