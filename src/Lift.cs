/*
 * Lets the player pick up an object with the lift rune and steer it. A click while
 * RuneManager.liftActive is set turns the parent 90 degrees about y, moves it to spawnPoint and
 * sets laser, which LaserScript reads to draw its beam. While laser is set, W/S/A/D move the
 * parent within fixed bounds, and Space calls PlaceOnGround, which restores the Start pose and
 * clears laser.
 */
using UnityEngine;

public class Lift : MonoBehaviour
{
    public RuneManager runeManager;
    public Transform spawnPoint;
    public LaserScript laserScript;
    private bool onGround = true;

    public bool laser;

    public GameObject parent;

    private Vector3 groundPoint;
    private Vector3 groundPointRot;

    // Start is called before the first frame update
    void Start()
    {
        // The pose recorded here is the one PlaceOnGround returns to, so it is the parent's pose
        // at scene start.
        groundPoint = parent.gameObject.transform.position;

        groundPointRot = parent.gameObject.transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // Only one movement key acts per frame, because the else-if chain below gives W priority
        // over S, A and D.
        if (laser) 
        {
            // space bar puts lift back on ground
            if (Input.GetKeyDown(KeyCode.Space))
            {
                PlaceOnGround();
            }

            // up
            if (Input.GetKey(KeyCode.W))
            {
                // y rises by 2 * deltaTime, about 0.033 at 60 fps, and is then clamped to 12; S
                // below does the same downward with a floor of 1.
                parent.gameObject.transform.position = new Vector3(parent.gameObject.transform.position.x, parent.gameObject.transform.position.y + 2f * Time.deltaTime, parent.gameObject.transform.position.z);
                if (parent.gameObject.transform.position.y > 12) {
                    parent.gameObject.transform.position = new Vector3(parent.gameObject.transform.position.x, 12, parent.gameObject.transform.position.z);
                }
            }
            // down
            else if (Input.GetKey(KeyCode.S))
            {
                parent.gameObject.transform.position = new Vector3(parent.gameObject.transform.position.x, parent.gameObject.transform.position.y - 2f * Time.deltaTime, parent.gameObject.transform.position.z);
                if (parent.gameObject.transform.position.y < 1) 
                {
                    parent.gameObject.transform.position = new Vector3(parent.gameObject.transform.position.x, 1, parent.gameObject.transform.position.z);
                }
            }
            // left
            else if (Input.GetKey(KeyCode.A))
            {
                // Translate in world space adds to x here, while D below subtracts from it, so x
                // stays between 0.97 and 8.43.
                parent.transform.Translate(2f * Time.deltaTime, 0, 0, Space.World);
                // x is clamped to at most 8.43.
                if (parent.gameObject.transform.position.x > 8.43f) {
                    parent.gameObject.transform.position = new Vector3(8.43f, parent.gameObject.transform.position.y, parent.gameObject.transform.position.z);
                }
            }
            // right
            else if (Input.GetKey(KeyCode.D))
            {
                parent.transform.Translate(-2f * Time.deltaTime, 0, 0, Space.World);
                // x is clamped to at least 0.97.
                if (parent.gameObject.transform.position.x < 0.97f)
                {
                    parent.gameObject.transform.position = new Vector3(0.97f, parent.gameObject.transform.position.y, parent.gameObject.transform.position.z);
                }
            }
        }
    }

    void OnMouseDown() 
    {
        if (runeManager.liftActive) {
            laser = true;

            // Each click subtracts 90 from the current yaw, so repeated clicks keep turning until
            // PlaceOnGround restores the original angles.
            parent.gameObject.transform.eulerAngles = new Vector3(parent.gameObject.transform.eulerAngles.x, parent.gameObject.transform.eulerAngles.y - 90, parent.gameObject.transform.eulerAngles.z);

            parent.gameObject.transform.position = spawnPoint.position;

        }
    }


    public void PlaceOnGround()
    {
        parent.gameObject.transform.position = groundPoint;

        parent.gameObject.transform.eulerAngles = groundPointRot;

        laser = false;

    }

}
