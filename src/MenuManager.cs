/*
 * Menu button handlers: Play fades to build index 1, PlayWait to index 2, and Quit closes the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public LevelFade levelFade;

    public void Play() 
    {
        levelFade.FadeToLevel(1);
    }

    public void Quit() 
    { 
        Application.Quit();
    }

    public void PlayWait()
    {
        levelFade.FadeToLevel(2);
    }

}
