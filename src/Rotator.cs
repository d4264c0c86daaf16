using UnityEngine;

/// <summary>
/// Turns the object in 45-degree steps around world y, animating smoothly at rotationSpeed degrees
/// per second.
/// </summary>
public class Rotator : MonoBehaviour
{

    public float rotationSpeed = 180f; // Speed of the slow rotation
    private Quaternion _targetRotation; // Target rotation
    private Vector3 _localOffset; // Offset of the object's origin from its center
    private Coroutine _rotationCoroutine; // Current rotation coroutine
    
    void Update()
    {
        // Check for left arrow key press
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Returning here means a frame with both arrows pressed only applies the left turn.
            RotateLeft();
            return;
        }

        // Check for right arrow key press
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            RotateRight();
        }
    }

    // Start is called before the first frame update
    public void Start()
    {
        // Calculate the local offset once
        _localOffset = transform.InverseTransformPoint(transform.position);

        // Initialize the target rotation to the current rotation
        _targetRotation = transform.rotation;
    }

    // Call this method to rotate the object 45 degrees to the left
    public void RotateLeft()
    {
        // Rotate the target rotation by 45 degrees on the y-axis
        Rotate(45f);
    }

    // Call this method to rotate the object 45 degrees to the right
    public void RotateRight()
    {
        // Rotate the target rotation by -45 degrees on the y-axis
        Rotate(-45f);
    }

    // Private method to rotate the object by a given increment
    private void Rotate(float increment)
    {
        // Calculate the new target rotation by adding the rotation increment to the current target rotation
        _targetRotation = Quaternion.Euler(0f, increment, 0f) * _targetRotation;

        // If a rotation coroutine is not already running, start a new one
        if (_rotationCoroutine == null)
        {
            // Only one coroutine runs; it reads _targetRotation every frame, so later presses just
            // extend the running turn.
            _rotationCoroutine = StartCoroutine(RotationCoroutine());
        }
    }

    // Coroutine to handle the slow rotation from the current rotation to the target rotation
    private System.Collections.IEnumerator RotationCoroutine()
    {
        // Continue rotating until the current rotation is equal to the target rotation
        while (Quaternion.Dot(transform.rotation, _targetRotation) < 1f)
        {
            // Calculate the new rotation by interpolating between the current rotation and the target rotation
            transform.rotation = Quaternion.RotateTowards(transform.rotation, _targetRotation, rotationSpeed * Time.deltaTime);

            // Return null to continue rotating on the next frame
            yield return null;
        }

        // Reset the rotation coroutine variable
        _rotationCoroutine = null;
    }

}
