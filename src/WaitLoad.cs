using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cutscene scene that moves on after a fixed delay.
/// </summary>
public class WaitLoad : MonoBehaviour
{

    public MenuManager menuManager;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitToLoadScene());

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private IEnumerator WaitToLoadScene()
    {
        // Real time is used so the wait is unaffected by Time.timeScale; 27.45 seconds before
        // loading scene 2.
        yield return new WaitForSecondsRealtime(27.45f);
        menuManager.PlayWait();
    }

}
