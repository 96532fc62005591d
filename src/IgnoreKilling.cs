/*
 * After the first contact, this collider ignores any Killing-tagged collider it touches.
 */
using UnityEngine;

public class IgnoreKilling : MonoBehaviour {
    

    private void OnCollisionEnter2D(Collision2D Col) {
        if (Col.gameObject.CompareTag("Killing")) {
            Physics2D.IgnoreCollision(Col.collider, GetComponent<Collider2D>());
        }
    }
}
