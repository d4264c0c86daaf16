/*
 * Clicking the object while the revert rune is active hides it and marks the nick repair done.
 */
using UnityEngine;

public class Revert : MonoBehaviour
{

    public RuneManager runeManager;

    public RepairManager repairManager;

    private void OnMouseDown()
    {
        if (runeManager.revertActive)
        {
            this.gameObject.SetActive(false);
            repairManager.nickDone = true;
        }
    }
}
