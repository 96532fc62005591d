/*
 * Action fires the Animator's Move trigger; Restore stops playback and fires Default instead.
 */
using UnityEngine;

public class TrapWithAnimator : MonoBehaviour
{

    public void Action()
    {

        GetComponent<Animator>().SetTrigger("Move");
    }

    public void Restore()
    {
        GetComponent<Animator>().StopPlayback();
        GetComponent<Animator>().SetTrigger("Default");
    }

}
