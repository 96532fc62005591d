/*
 * Passes a build index straight to SceneManager.LoadScene, with nothing done in between.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreenManager : MonoBehaviour
{
    public static void LoadScene(int levelNum)
    {
        SceneManager.LoadScene(levelNum);
    }
}
