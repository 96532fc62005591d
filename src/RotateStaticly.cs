using UnityEngine;

public class RotateStaticly : MonoBehaviour {

    public float speed = 5f;

    // Update is called once per frame
    void Update() {
        // speed is degrees per second about Z; 5 gives one turn in 72 s.
        transform.Rotate(new Vector3(0, 0, Time.deltaTime * speed));
    }
}
