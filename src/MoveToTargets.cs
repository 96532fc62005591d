/*
 * Moves an object through the target list in order, 5 s per leg, each finished leg starting the
 * next. Disabling cancels, snaps back to the parent and resets the index to the first target.
 */
using System.Collections.Generic;
using UnityEngine;


public class MoveToTargets : MonoBehaviour {

    public List<Transform> target;
    public int currentTarget = 0;

    private void OnEnable() {
        MoveNow(currentTarget);
    }

    private void MoveNow(int indexOfTarget) {
        LeanTween.move(this.gameObject, target[indexOfTarget].position, 5f).setOnComplete(() => {
            currentTarget++;
            // With three targets, legs run for indices 0, 1 and 2; then currentTarget becomes 3
            // and the chain stops. An empty list makes target[0] throw.
            if (currentTarget < target.Count) {
                MoveNow(currentTarget);
            }
        });
    }

    private void OnDisable() {
        LeanTween.cancel(this.gameObject);
        transform.position = transform.parent.position;
        currentTarget = 0;
    }

    public void Action() {

    }
    public void Restore() {
        
    }
}
