/*
 * Sets up each scene: outside the opening scene it finds the player and hands it to
 * GameplayController. It also offers scene advancing, player creation through GameplayController
 * and a stored game-over try count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{



    public bool isOpening;

    public Transform startPosition;
    public Transform playerParent;

    public PlayerBehaviour thePlayer;

    public GameObject playerPrefab;



    public int sceneID = 1;

    // Use this for initialization
    void Start()
    {
        if (isOpening)
        {




        }
        else
        {
            thePlayer = FindObjectOfType<PlayerBehaviour>();


            GameplayController.instance.thePlayer = thePlayer;

        }


    }

    public void PlayerDie()
    {

    }



    public void LoadNextScene()
    {


        // The field is incremented before loading, so sceneID 1 loads build index 2 and then holds
        // 2.
        SceneManager.LoadScene(sceneID += 1);



    }

    public void CreatePlayer()
    {

        GameplayController.instance.CreatePlayer(startPosition, playerParent);


    }

    public void PlayerGameOver()
    {

        int t = PlayerPrefs.GetInt("sessionTries", 0);

        t++;

        PlayerPrefs.SetInt("sessionTries", t);


    }


}
