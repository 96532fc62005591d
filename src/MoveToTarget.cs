/*
 * Tweens an object toward target, either endlessly back and forth or once with optional looping
 * sound and camera shake. After a single move it can fire an AfterEffects effect, activate another
 * object and park itself far away. Disabling cancels the tween and snaps the object back to its
 * parent, which it must have.
 */
using UnityEngine;


public class MoveToTarget : MonoBehaviour {

    public Transform target;

    public bool isLoop = true;
    public bool isShake = false;
    public bool isAudioEnabled = false;

    public bool isTriggeringAnother = false;
    public GameObject anotherTrigger;

    private void OnEnable() {
        // In loop mode each enable picks a 2 to 3.5 s travel time and a 1.5 to 2.5 s start delay,
        // and ping-pongs toward the target position as it stood at enable.
        if (isLoop) {
            LeanTween.move(this.gameObject, target.position, Random.Range(2f, 3.5f)).setDelay(Random.Range(1.5f, 2.5f)).setLoopType(LeanTweenType.pingPong);
        }
        else {
            if (isAudioEnabled) {
                GetComponent<AudioSource>().loop = true;
                GetComponent<AudioSource>().Play();
            }
            if (isShake) {
                iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(0.15f, 0.15f, 0.15f), "time", 4.5f));
            }
            LeanTween.move(this.gameObject, target.position, 4.2f).setEase(LeanTweenType.easeOutSine).setOnComplete(() => {
                iTween.Stop(Camera.main.gameObject);
                if (isAudioEnabled) {
                    GetComponent<AudioSource>().Stop();
                }
                if (GetComponent<AfterEffects>()) {
                    Invoke("DoAfterEffect", Random.Range(1.25f, 2f));
                }
            });
        }
    }
    public void DoAfterEffect() {
        GetComponent<AfterEffects>().Effect(transform.position);
        if (isTriggeringAnother) {
            anotherTrigger.SetActive(true);
        }
        // The object is moved far off rather than deactivated, so it stays active after the
        // effect.
        gameObject.transform.position = new Vector3(-1000f, 0, 0);
    }

    private void OnDisable() {
        LeanTween.cancel(this.gameObject);
        transform.position = transform.parent.position;
    }

    public void Action() {

    }
    public void Restore() {
        
    }
}
