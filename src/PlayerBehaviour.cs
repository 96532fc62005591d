/*
 * Drives the player: input methods set a direction, and FixedUpdate applies it as a per-step
 * position offset. Contacts with tagged objects handle grounding, moving platforms, scene change,
 * traps and death. isGrounded, isAlive and isCrouching gate most actions, and the walk, jump and
 * death sounds share one AudioSource. Die hands off to GameplayController, whose Dead() result
 * picks Respawn or GameOver two seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerBehaviour : MonoBehaviour {

    /// <summary>
    /// FixedUpdate casts these to int, so each enum value's number is the step multiplier on its
    /// axis.
    /// </summary>
    public directionX xDir;
    public directionY yDir;
    public float speed = 2f;
    public bool isAlive = true;
    public bool isGrounded = false;
    public bool isCrouching = false;
    public Transform realParent;
    public AudioClip jumpSfx;
    public AudioClip walkSfx;
    public AudioClip deadSfx;

    private SpriteRenderer thisSR;
    private Rigidbody2D thisRigidBody;
    private AudioSource thisSource;

    private void Awake() {
        xDir = directionX.none;
        yDir = directionY.none;
        thisSR = GetComponent<SpriteRenderer>();
        thisRigidBody = GetComponent<Rigidbody2D>();
        thisSource = GetComponent<AudioSource>();
        isAlive = true;
    }

    private void Start() {
        isAlive = true;
    }

    private void Update() {
        
    }
    /// <summary>
    /// Position is written directly rather than through velocity, and in FixedUpdate Time.deltaTime
    /// is the fixed step. At speed 2, a 0.02 s step and a multiplier of 1, the player moves 0.04
    /// units per step.
    /// </summary>
    private void FixedUpdate() {
        if (isAlive) {
            transform.position = new Vector3(transform.position.x + ((int)xDir * (Time.deltaTime * speed)),
            transform.position.y + ((int)yDir * (Time.deltaTime * speed)), transform.position.z);
        }
    }

    public void SignStageAttribute(float angle) {
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
    public void SignStageAttribute(float mass, float gravityScale) {

    }

    /// <summary>
    /// The walk clip starts only if nothing is playing, so a jump or walk sound is not cut off;
    /// facing and direction still change in mid-air.
    /// </summary>
    public void MoveRight() {
        if (!thisSource.isPlaying && isGrounded && isAlive && !isCrouching) {
            thisSource.clip = walkSfx;
            thisSource.loop = true;
            thisSource.clip = walkSfx;
            thisSource.Play();
        }
        if (!isCrouching) {
            if (isGrounded) {
                GetComponent<Animator>().SetBool("IsWalking", true);
            }
            xDir = directionX.right;
            thisSR.flipX = true;
        }
    }
    public void MoveLeft() {
        if (!thisSource.isPlaying && isGrounded && isAlive && !isCrouching) {
            thisSource.clip = walkSfx;
            thisSource.loop = true;
            thisSource.clip = walkSfx;
            thisSource.Play();
        }
        if (!isCrouching) {
            if (isGrounded) {
                GetComponent<Animator>().SetBool("IsWalking", true);
            }
            thisSR.flipX = false;
            xDir = directionX.left;
        }
    }

    public void Jump(float howHigh) {
        if (isGrounded && isAlive && !isCrouching) {
            
            GetComponent<Animator>().SetBool("IsWalking", false);
            GetComponent<Animator>().SetBool("IsJumping", true);
            thisSource.loop = false;
            thisSource.clip = jumpSfx;
            // Stop before Play restarts the jump clip from its beginning.
            thisSource.Stop();
            thisSource.Play();
            // Horizontal velocity is kept and only the vertical part becomes howHigh.
            thisRigidBody.velocity = new Vector2(thisRigidBody.velocity.x, howHigh);
        }
    }

    public void Crouch() {
        if (isGrounded && isAlive) {
            GetComponent<Animator>().SetBool("IsWalking", false);
            HorizontalStopMove();
            // Crouching shrinks the sprite height from 3 to 2 and clears horizontal direction;
            // while isCrouching is set, moving and jumping are refused until UnCrouch.
            GetComponent<SpriteRenderer>().size = new Vector2(3f, 2);
            isCrouching = true;
        }
    }
    public void HorizontalStopMove() {
        // Audio stops only on the ground, so a jump sound plays on in the air; the walk animation
        // and direction always clear.
        if (isGrounded) {
            thisSource.loop = false;
            thisSource.Stop();
        }
        
        GetComponent<Animator>().SetBool("IsWalking", false);
        xDir = directionX.none;
    }
    public void UnCrouch() {
        HorizontalStopMove();
        GetComponent<SpriteRenderer>().size = new Vector2(3, 3);
        isCrouching = false;
    }

    //#### SUPPORTING METHODS ####//

    private void OnCollisionEnter2D(Collision2D Col) {
        // Ground counts by tag or by name, on leaving as on landing.
        if ((Col.gameObject.CompareTag("Ground") || Col.gameObject.name.Contains("Ground"))) {
            // Landing clears the jump animation and resumes the walk animation if a direction is
            // still held.
            isGrounded = true;
            GetComponent<Animator>().SetBool("IsJumping", false);
            if (xDir == directionX.left || xDir == directionX.right) {
                GetComponent<Animator>().SetBool("IsWalking", true);
            }
            // Ground whose name contains "parent" carries the player: parenting to its first child
            // makes the player follow that child, and OnCollisionExit2D returns it to realParent.
            if (Col.gameObject.name.Contains("parent")) {
                transform.parent = Col.gameObject.transform.GetChild(0).transform;
            }
            if (xDir != directionX.none && isGrounded) {
                thisSource.loop = true;
            }
            
            // A landing while alive replays the walk clip, looping only if a direction is held.
            if (isAlive) {
                thisSource.clip = walkSfx;
                thisSource.Play();
            }
        }
        if (Col.gameObject.CompareTag("NextScene")) {
            GameplayController.instance.GoToNextScene();
        }
        if (Col.gameObject.CompareTag("Killing")) {
            // The killing object's own sound is silenced before Die.
            if (Col.gameObject.GetComponent<AudioSource>()) {
                Col.gameObject.GetComponent<AudioSource>().Stop();
            }
            Die();
            if (Col.gameObject.CompareTag("TLTNBoulder")) {
                Col.gameObject.GetComponent<TLTNBoulder>().falseDestroy();
            }

        }
        // A TLTNBoulder contact kills the same way and parks that boulder through falseDestroy.
        if (Col.gameObject.CompareTag("TLTNBoulder")) {

            if (Col.gameObject.GetComponent<AudioSource>()) {
                Col.gameObject.GetComponent<AudioSource>().Stop();
            }
            Die();
            if (Col.gameObject.CompareTag("TLTNBoulder")) {
                Col.gameObject.GetComponent<TLTNBoulder>().falseDestroy();
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D Col) {
        // Any tag containing "Trap" must carry a GeneralTrap, whose Action runs on entry.
        if (Col.tag.Contains("Trap")) {
            Col.GetComponent<GeneralTrap>().Action();
        }
        if(Col.CompareTag("CreditsTrigger")) {
            GameplayController.instance.CreditsSequences();
        }
    }
    private void OnCollisionExit2D(Collision2D Col) {
        if (Col.gameObject.CompareTag("Ground") || Col.gameObject.name.Contains("Ground")) {
            isGrounded = false;
            thisSource.loop = false;
            if (Col.gameObject.name.Contains("parent")) {
                transform.parent = realParent;
            }
        }
    }
    /// <summary>
    /// Dying turns off the box collider and frees rotation, then zeroes velocity and pushes with
    /// (-100, 980) plus 45 degrees per second of spin. With no collider, the body tumbles up and
    /// left and falls through the ground.
    /// </summary>
    public void Die() {
        HorizontalStopMove();
        GameplayController.instance.DisableEnableFunctioningUI(false);
        GetComponent<BoxCollider2D>().enabled = false;
        isAlive = false;
        thisSource.loop = false;
        thisSource.clip = deadSfx;
        thisSource.Play();
        thisRigidBody.constraints = RigidbodyConstraints2D.None;
        
        thisRigidBody.velocity = Vector2.zero;
        thisRigidBody.AddForce(new Vector2(-100f,980f));
        thisRigidBody.angularVelocity = 45f;
        
        // Dead() decides the outcome; its result selects which method Invoke calls after 2 s.
        if (GameplayController.instance.Dead() == true) {
            Invoke("Respawn", 2f);
        }
        else {
            Invoke("GameOver", 2f);
        }
    }
    public void Respawn() {
        isAlive = true;
        thisRigidBody.angularVelocity = 0f;
        thisRigidBody.velocity = Vector3.zero;
        // Kinematic during the reset so physics cannot act until the player is placed.
        thisRigidBody.isKinematic = true;
        transform.rotation = Quaternion.identity;
        thisRigidBody.constraints = RigidbodyConstraints2D.FreezeRotation;
        GetComponent<BoxCollider2D>().enabled = true;
        // Reparenting and zeroing local position come first; then setting world position places
        // the player exactly on the start point under realParent.
        transform.parent = realParent;
        transform.localPosition = Vector3.zero;
        transform.position = GameplayController.instance.currentStartPosition().position;
        thisRigidBody.isKinematic = false;
        // A crouch held at death is undone, so the sprite returns to full height.
        if (isCrouching) {
            UnCrouch();
        }
        GameplayController.instance.Respawn();
    }
    public void GameOver() {
        GameplayController.instance.GameOver();
    }
}
