/*
 * Sets a 120 frame-rate target, logs the operating system, requests an interstitial ad, then loads
 * build scene 2 through the loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Preload : MonoBehaviour
{
    void Start()
    {

#pragma warning disable CS0618 // Type or member is obsolete
        Application.targetFrameRate = 120;
#pragma warning restore CS0618 // Type or member is obsolete

        Debug.Log(" ======OPERATING SYSTEM ID===== : " + SystemInfo.operatingSystem);

        AdMobController.Instance.RequestIntersitial();
        LoadingScreenManager.LoadScene(2);
    }
}
