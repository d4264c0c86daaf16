/*
 * Sets the FadeOut animator trigger and then loads the scene by build index in the same call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelFade : MonoBehaviour
{

    public Animator animator;

    // Update is called once per frame
    void Update()
    {
        
    }

    public void FadeToLevel(int levelIndex)
    {
        animator.SetTrigger("FadeOut");
        SceneManager.LoadScene(levelIndex);
    }
}
