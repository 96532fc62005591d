/*
 * A spike pops to its parent-local origin when the player enters, and disabling the box collider
 * makes it fire once. Restore, which also runs on disable, re-arms the trigger and parks the spike
 * at (-50, -50).
 */
using UnityEngine;

public class SpikeTriggerUp : MonoBehaviour {
    public GameObject objectToMove;

    public bool isTriggered;

    void OnTriggerEnter2D(Collider2D Col)
    {
        if (Col.CompareTag("Player"))
        {

            MoveObjectUpSurprise();
        }
    }

    public void MoveObjectUpSurprise()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        objectToMove.transform.localPosition = Vector3.zero;
        isTriggered = true;
    }

    public void Restore()
    {

        isTriggered = false;
        GetComponent<BoxCollider2D>().enabled = true;

        objectToMove.transform.localPosition = new Vector3(-50, -50, 0);
    }

    private void OnDisable()
    {
        Restore();
    }


}
