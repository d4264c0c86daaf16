using UnityEngine;

/// <summary>
/// Draws a laser from this object's forward direction while the lift is held, and marks its end
/// with a spawned point object.
/// </summary>
public class LaserScript : MonoBehaviour
{
    // we choose laser width and max laser range here
    public float laserWidth = 0.1f;
    public float laserMaxLength = 5f;

    // to tell the code where to make the laser from, the position of this object
    public LineRenderer laserLineRenderer;
    public GameObject point;

    public Lift lift;

    private GameObject newPoint;

    // Start is called before the first frame update
    void Start()
    {
        // sets the initial position of the laser start and end, and the initial laser width from the inspectors
        Vector3[] initLaserPositions = new Vector3[2] { Vector3.zero, Vector3.zero };
        laserLineRenderer.SetPositions(initLaserPositions);
        laserLineRenderer.startWidth = laserWidth;

    }

    // Update is called once per frame
    void Update()
    {
        // The marker is recreated every frame at the new end position, so the previous frame's
        // copy is destroyed first.
        if (newPoint != null)
        {
            Destroy(newPoint);
        }

        if (lift.laser)
        {
            // first a laser is shot from our target's position, with the direction we tell it and with our specified max length variable
            ShootLaserFromTargetPosition(transform.position, transform.forward, laserMaxLength);

            // we make the laser able to be seen
            laserLineRenderer.enabled = true;
        }
        else
        {
            laserLineRenderer.enabled = false;
        }

    }

    /// <summary>
    /// The laser stops at the first collider within length; otherwise it ends exactly length units
    /// along direction, e.g. 5 units ahead.
    /// </summary>
    void ShootLaserFromTargetPosition(Vector3 targetPosition, Vector3 direction, float length)
    {
        // we make a new ray that is equal to the targetPosition with the position and direction given
        Ray ray = new Ray(targetPosition, direction);
        RaycastHit hit;

        // in case nothing is hit, the laser ends at its max length
        Vector3 endPosition = targetPosition + (length * direction);

        // if the raycast hits something, our end position is whatever our raycast hits
        if (Physics.Raycast(ray, out hit, length))
        {
            endPosition = hit.point;
        }

        // we set the positions of our laser
        laserLineRenderer.SetPosition(0, targetPosition);
        laserLineRenderer.SetPosition(1, endPosition);
        // Spawned without a parent, so OnDestroy must remove the last copy.
        newPoint = Instantiate(point, endPosition, point.transform.rotation);
        
    }

    private void OnDestroy()
    {
        if (newPoint != null)
        {
            Destroy(newPoint);
        }
    }


}
