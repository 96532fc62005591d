/*
 * Cancels tweens on this object and on a chain of first children carrying this component,
 * deactivating each child before its parent.
 */
using UnityEngine;

public class TriggeredObject : MonoBehaviour {

    public void Restoring() {
        LeanTween.cancel(this.gameObject);
        if (transform.childCount > 0 && transform.GetChild(0).GetComponent<TriggeredObject>()) {
            transform.GetChild(0).GetComponent<TriggeredObject>().Restoring();
        }
        this.gameObject.SetActive(false);
    }
}
