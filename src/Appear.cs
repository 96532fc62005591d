/*
 * Keeps an object invisible while its collider stays enabled. When the Player touches it, by
 * trigger or by collision, the sprite appears and the collider becomes solid. Disabling the object
 * hides it and turns the collider off.
 */
using UnityEngine;


public class Appear : MonoBehaviour {

    private void OnEnable() {
        GetComponent<PolygonCollider2D>().enabled = true;
        GetComponent<SpriteRenderer>().enabled = false;
    }

    private void OnDisable() {
        GetComponent<PolygonCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D Col) {
        if (Col.CompareTag("Player")) {
            Appearing();
        }
    }

    private void OnCollisionEnter2D(Collision2D Col) {
        if (Col.gameObject.CompareTag("Player")) {
            Appearing();
        }
    }

    public void Appearing() {
        GetComponent<SpriteRenderer>().enabled = true;
        // Once isTrigger is false, later contacts arrive as collisions, which OnCollisionEnter2D
        // also answers.
        GetComponent<PolygonCollider2D>().isTrigger = false;
    }
    
    public void Restore() {
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
