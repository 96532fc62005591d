/*
 * Runs one answer tile: the Player standing in its trigger for 3 s submits the tile's answer to
 * coreTLTN. The tile then shows its verdict, tints green or red and releases its boulder from
 * boulderSpawnPoint. Init prepares the tile for a new question and ResetBoulder puts the boulder
 * back, frozen, so Init must run before each round.
 */
using UnityEngine;


public class TLTNAnswer : MonoBehaviour {

    public string answer;
    public ParticleSystem effects;
    public Transform boulderSpawnPoint;
    public GameObject boulder;
    public bool isCorrect = false;
    public TextMesh correctInCorrect;
    public TextMesh answerText;
    public TLTNScript coreTLTN;

    /// <summary>
    /// Clears and rescales the text from zero, hides the panel and the verdict, sets the label and
    /// re-arms the boulder.
    /// </summary>
    public void Init(string _answer, bool _isCorrect) {
        // Both texts start at zero scale; the answer grows in over 0.25 s, while the verdict stays
        // hidden until CheckAnswer.
        answerText.transform.localScale = Vector3.zero;
        correctInCorrect.transform.localScale = Vector3.zero;
        answerText.text = string.Empty;
        answer = _answer;
        answerText.text = answer;
        GetComponent<BoxCollider2D>().enabled = true;
        LeanTween.scale(answerText.gameObject, Vector3.one, 0.25f).setEase(LeanTweenType.easeOutQuad);
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        // The verdict label and isCorrect come from the caller, while CheckAnswer's colour and
        // timing follow coreTLTN's own result.
        if (_isCorrect) {
            correctInCorrect.text = "Benar";
            isCorrect = true;
        }
        else {
            correctInCorrect.text = "Salah";
            isCorrect = false;
        }
        GetComponent<Collider2D>().enabled = true;
        ResetBoulder();
    }
    public void ResetBoulder() {
        boulder.GetComponent<Rigidbody2D>().isKinematic = true;
        boulder.transform.position = boulderSpawnPoint.position;
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("Player")) {
            // Cancelling first keeps an earlier fade from overriding this one; leaving before 3 s
            // cancels both the fade and the pending check.
            LeanTween.cancel(this.gameObject);
            LeanTween.alpha(this.gameObject, 0.35f, 0.25f);
            Invoke("CheckAnswer", 3f);
        }
    }
    private void OnTriggerExit2D(Collider2D col) {
        if (col.CompareTag("Player")) {
            LeanTween.cancel(this.gameObject);
            LeanTween.alpha(this.gameObject, 0f, 0.25f);
            CancelInvoke("CheckAnswer");
        }
    }

    public void CheckAnswer() {
        if (coreTLTN.CheckAnswer(answer)) {
            LeanTween.scale(correctInCorrect.gameObject, Vector3.one, 0.15f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.color(this.gameObject, new Color(Color.green.r, Color.green.g, Color.green.b, 0.25f), 0.15f);
            // A right answer drops the boulder 0.5 s after the green tint, a wrong one at once.
            Invoke("BoulderTopMove", 0.5f);
        }
        else {
            LeanTween.scale(correctInCorrect.gameObject, Vector3.one, 0.15f).setEase(LeanTweenType.easeOutQuad);
            LeanTween.color(this.gameObject, new Color(Color.red.r, Color.red.g, Color.red.b, 0.25f), 0.15f);
            BoulderTopMove();
        }

    }
    /// <summary>
    /// Sets the tint directly rather than tweening it, and waits 0.65 s instead of 0.5 s on a right
    /// answer.
    /// </summary>
    public void RespondToAnswer(bool isRight) {
        if (isRight) {
            GetComponent<SpriteRenderer>().color = new Color(Color.green.r, Color.green.g, Color.green.b, 0.35f);
            Invoke("BoulderTopMove", 0.65f);
        }
        else {
            GetComponent<SpriteRenderer>().color = new Color(Color.red.r, Color.red.g, Color.red.b, 0.35f);
            BoulderTopMove();
        }
    }
    public void BoulderTopMove() {
        // Making the body dynamic lets gravity act, and the 200-unit downward force starts the
        // drop.
        boulder.GetComponent<Rigidbody2D>().isKinematic = false;
        boulder.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -200f));
    }
}
