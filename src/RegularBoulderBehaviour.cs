/*
 * Drops a boulder as soon as it is enabled. On hitting Ground it plays dust, shake and sound,
 * freezes its physics and runs a scripted slide chosen by actionID, which ends by calling Restore
 * on the parent's TriggerObject. Hitting a Wall breaks it through SuddenWall.DisableWall and
 * deactivates the boulder. Disabling snaps the boulder back to its parent, frozen.
 */
using UnityEngine;


public class RegularBoulderBehaviour : MonoBehaviour {

    public int actionID;

    public void Active() {
        GetComponent<Rigidbody2D>().isKinematic = false;
    }

    private void OnCollisionEnter2D(Collision2D Col) {
        if (Col.gameObject.CompareTag("Ground")) {
            transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            // The body is kinematic after landing, so gravity no longer acts while the tweens move
            // it.
            GetComponent<Rigidbody2D>().isKinematic = true;
            iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(0.15f, 0.15f, 0.15f), "time", 0.25f));
            GetComponent<AudioSource>().Play();
            NextEffect();
        }
        if (Col.gameObject.CompareTag("Killing")) {
            Physics2D.IgnoreCollision(Col.collider, GetComponent<Collider2D>());
        }
        if (Col.gameObject.CompareTag("Wall")) {
            Col.gameObject.GetComponent<SuddenWall>().DisableWall();
            gameObject.SetActive(false);
        }
    }
    public void NextEffect() {
        // actionID 0 slides 15 units right after 2 s, and 1 slides 15 left after 1.25 s. actionID
        // 2 shrinks to 0.25 while sliding 7 right, then resets its scale to 1.8. Other values
        // leave the boulder in place and never call Restore.
        if (actionID == 0) {
            LeanTween.moveLocalX(this.gameObject, transform.localPosition.x + 15f, 3f).setDelay(2f).setOnComplete(() => {
                transform.parent.GetComponent<TriggerObject>().Restore();
            });
        }
        else if (actionID == 1) {
            LeanTween.moveLocalX(this.gameObject, transform.localPosition.x - 15f, 3f).setDelay(1.25f).setOnComplete(() => {
                transform.parent.GetComponent<TriggerObject>().Restore();
            });
        }
        else if (actionID == 2) {
            LeanTween.scale(this.gameObject, new Vector3(0.25f, 0.25f, 0.25f), 2f).setDelay(1.25f);
            LeanTween.moveLocalX(this.gameObject, transform.localPosition.x + 7f, 2f).setDelay(1.25f).setOnComplete(() => {
                transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
                transform.parent.GetComponent<TriggerObject>().Restore();
            });
        }
    }


    private void OnEnable() {
        Active();
    }
    private void OnDisable() {
        LeanTween.cancel(this.gameObject);
        transform.position = transform.parent.position;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }
}
