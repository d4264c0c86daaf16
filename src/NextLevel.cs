/*
 * Level loads the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevel : MonoBehaviour
{
    public void Level()
    {
        SceneManager.LoadScene(0);
    }
}
