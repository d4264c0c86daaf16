/*
 * Completes a placement once its ModuleConnector has hit placement while the place rune is active:
 * it plays a sound, shows placeObject, marks the matching repair part done by this object's name,
 * and destroys itself.
 */
using UnityEngine;

public class Place : MonoBehaviour
{

    public ModuleConnector moduleConnector;

    public RuneManager runeManager;

    public GameObject placeObject;

    public RepairManager repairManager;

    public AudioSource audioSource;

    public Lift lift;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (moduleConnector.isPlaceHit && runeManager.placeActive) 
        {
            audioSource.Play();
            placeObject.SetActive(true);
            Debug.Log(this.gameObject.name);

            if (this.gameObject.name == "gem")
            {
                repairManager.gemDone = true;
            }
            if (this.gameObject.name == "hiltPiece")
            {
                repairManager.hiltDone = true;
            }


            // Destroying itself stops further Update calls, so the sound and flags happen once.
            Destroy(this.gameObject);

        }
    }
}
