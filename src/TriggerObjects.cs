/*
 * Disables its own box collider and activates every listed object. Restore re-enables the collider
 * and calls Restoring on each, so every object needs a TriggeredObject component.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerObjects : MonoBehaviour {


    public List<GameObject> objectToBeTriggered;


    public void TriggerTheObject()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        foreach (GameObject o in objectToBeTriggered) {


            o.SetActive(true);
        
        }
    }

    public void Restore()
    {

        GetComponent<BoxCollider2D>().enabled = true;
        foreach (GameObject o in objectToBeTriggered)
        {

            o.GetComponent<TriggeredObject>().Restoring();

        }


    }
}
