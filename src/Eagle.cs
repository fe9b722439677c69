/*
 * Steers this body toward a target each frame, flipping it to face the target and keeping its
 * velocity small.
 */
using UnityEngine;

public class Eagle : MonoBehaviour
{
    public Transform target;
    public Rigidbody2D rigid;

    // Start is called before the first frame update
    void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < target.position.x)
        {
            transform.eulerAngles = new Vector3(0, -180, 0);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        // Adds at most one unit of velocity per frame toward the target; the check below then cuts
        // any speed of 1 or more to 0.5, so 1.2 becomes 0.5.
        rigid.velocity += (Vector2)Vector3.ClampMagnitude(target.position - transform.position, 1);

        if (rigid.velocity.magnitude >= 1)
        {
            rigid.velocity = Vector2.ClampMagnitude(rigid.velocity, 0.5f);
        }
    }
}
