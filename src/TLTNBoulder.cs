/*
 * Animates a rolling boulder: Launch loops its sound and, over 2.5 s, slides it to local x 0 while
 * shrinking it to 0.35. falseDestroy then parks it at (-100, -100, 1) with its collider off. Reset
 * must run before reuse to restore position, scale and collider.
 */
using UnityEngine;


public class TLTNBoulder : MonoBehaviour {

    public int ID;

    public Vector3 defaultPosition;

    private void Awake() {
        // ID 0 starts at local x 10.5 and ID 1 at -10.5, both at y -2; any other ID keeps the
        // inspector value.
        if (ID == 0) {
            defaultPosition = new Vector3(10.5f, -2, 0);
        }
        else if (ID == 1) {
            defaultPosition = new Vector3(-10.5f, -2, 0);
        }
    }
    public void Reset() {
        transform.localPosition = defaultPosition;
        transform.localScale = Vector3.one;
        GetComponent<Collider2D>().enabled = true;
    }

    public void Launch() {
        
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().Play();
        LeanTween.moveLocalX(this.gameObject, 0f, 2.5f);
        LeanTween.scale(this.gameObject, new Vector3(.35f, .35f, .35f), 2.5f).setOnComplete(() => {
            falseDestroy();
        });
    }

    private void OnCollisionEnter2D(Collision2D Col) {
        if (Col.gameObject.CompareTag("Killing")) {
            Physics2D.IgnoreCollision(Col.collider, GetComponent<Collider2D>());
        }
        if (Col.gameObject.CompareTag("TLTNBoulder")) {
        }
    }

    public void falseDestroy() {
        GetComponent<AudioSource>().Stop();
        LeanTween.cancel(this.gameObject);
        GetComponent<Collider2D>().enabled = false;
        transform.localPosition = new Vector3(-100, -100, 1);
    }
}
