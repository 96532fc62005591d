/*
 * Each time it is enabled, a wall slides in from local x 1.5 to 0 over 0.15 s. On disable it is
 * hidden and reset to that start offset for the next appearance. A collision with anything whose
 * name contains "Boulder", or a call to DisableWall, deactivates it.
 */
using UnityEngine;


public class SuddenWall : MonoBehaviour {

    private void OnEnable() {
        LeanTween.moveLocalX(this.gameObject, 0f, 0.15f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() => {

        });
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<BoxCollider2D>().enabled = true;
    }

    private void OnDisable() {
        LeanTween.cancel(this.gameObject);
        transform.localPosition = new Vector3(1.5f, 0, 1f);
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
    }
    private void OnCollisionEnter2D(Collision2D col) {
        if (col.gameObject.name.Contains("Boulder")) {
            gameObject.SetActive(false);
        }
    }
    public void DisableWall() {
        gameObject.SetActive(false);
        
    }
}
