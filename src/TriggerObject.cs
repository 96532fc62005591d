/*
 * Acts as a one-shot trigger: it disables its own box collider and activates the target if
 * inactive. Restore re-arms the collider and, only when the target is active, asks its
 * TriggeredObject to restore.
 */
using UnityEngine;

public class TriggerObject : MonoBehaviour {

    public GameObject objectToBeTriggered;




    public void TriggerTheObject()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        if (!objectToBeTriggered.activeSelf)
        {

            objectToBeTriggered.SetActive(true);
        }
        else
        {


        }
    }

    public void Restore()
    {
        GetComponent<BoxCollider2D>().enabled = true;
        if (objectToBeTriggered.activeSelf) {

            objectToBeTriggered.GetComponent<TriggeredObject>().Restoring();
        }
    }
}
