/*
 * When the Player enters its trigger, the object fades to 45% opacity and its collider is
 * disabled, so nothing collides with it. Restore or disabling brings back full white and the
 * collider.
 */
using UnityEngine;


public class Dissapear : MonoBehaviour {

    private void OnEnable() {
        
    }
    private void OnDisable() {
        GetComponent<PolygonCollider2D>().enabled = true;
        GetComponent<SpriteRenderer>().color = Color.white;
    }
    private void OnTriggerEnter2D(Collider2D Col) {
        if (Col.CompareTag("Player")) {
            Dissapearing();
        }
    }

    public void Dissapearing() {
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.45f);
        GetComponent<PolygonCollider2D>().enabled = false;
    }

    public void Restore() {
        GetComponent<PolygonCollider2D>().enabled = true;
        GetComponent<SpriteRenderer>().color = Color.white;
    }
}
