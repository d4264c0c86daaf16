/*
 * Clicking while the turn rune is active shows the arrow and starts a two-second turn. Update then
 * lowers the arrow's z angle by 2 degrees per second, and afterwards hides the arrow and marks the
 * screw repair done.
 */
using UnityEngine;

public class Turn : MonoBehaviour
{

    public GameObject arrow;

    public RuneManager runeManager;

    public RepairManager repairManager;

    private bool turn = false;

    private float start_time;
    private float elapsed_time;

    private void Update()
    {
        if (turn)
        {

            elapsed_time = Time.time - start_time;

            arrow.transform.eulerAngles = new Vector3(arrow.transform.eulerAngles.x, arrow.transform.eulerAngles.y, arrow.transform.eulerAngles.z - 2 * Time.deltaTime);

            // Clicking again during the turn resets start_time, which restarts the two seconds.
            if (elapsed_time >= 2)
            {
                turn = false;
                arrow.SetActive(false);
                repairManager.screwDone = true;
            }

        }

    }

    private void OnMouseDown()
    {
        if (runeManager.turnActive)
        {
            arrow.SetActive(true);
            turn = true;
            start_time = Time.time;
        }
    }
}
