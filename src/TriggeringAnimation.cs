/*
 * Forwards Action and Restore to the TrapWithAnimator on each listed object, which GeneralTrap's
 * animate type calls; each object must carry that component.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggeringAnimation : MonoBehaviour
{


    public List<GameObject> animatedGameObject;

    public void Action()
    {


        foreach (GameObject ob in animatedGameObject)
        {

            ob.GetComponent<TrapWithAnimator>().Action();

        }

    }


    public void Restore()
    {


        foreach (GameObject ob in animatedGameObject)
        {

            ob.GetComponent<TrapWithAnimator>().Restore();

        }

    }

}
