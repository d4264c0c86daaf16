/*
 * Marks a connector and reports when it points at its placement object. Every frame a ray of up to
 * 100 units goes forward from the connector, and once it hits placement, isPlaceHit is set for
 * Place to read.
 */
using UnityEngine;

public class ModuleConnector : MonoBehaviour {
	public string[] Tags;
	public bool IsDefault = false;

	public bool isPlaceHit = false;

	public GameObject placement;



	void OnDrawGizmos() {
		float LineLength = 1f;
		Gizmos.color = Color.blue;
		Gizmos.DrawLine (this.transform.position, this.transform.position + this.transform.forward * LineLength);
		Gizmos.color = Color.red;
		Gizmos.DrawLine (this.transform.position, this.transform.position - this.transform.right * LineLength);
		Gizmos.DrawLine (this.transform.position, this.transform.position + this.transform.right * LineLength);
		Gizmos.color = Color.green;
		Gizmos.DrawLine (this.transform.position, this.transform.position + Vector3.up * LineLength);

		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere (this.transform.position, 0.125f);
	}

    private void Update()
    {
        RaycastHit hit;
        // isPlaceHit is only ever set here, never cleared, so one hit keeps it true after the ray
        // moves away.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, 100))
        {
            if (hit.collider.gameObject == placement)
            {
                isPlaceHit = true;
            }
        }

    }

}
