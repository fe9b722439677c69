/*
 * Player controller in which the horizontal axis sets x velocity, facing and the move animation.
 * Space jumps, and the jump unlocks again only after over half a second of ground contact. Ground
 * collisions switch gravity off and leaving ground switches it back on. Inside a trigger named
 * Shelf, E carries the shelf, W climbs and Q drops it. Touching anything tagged Death, or anything
 * named eagle, reloads SampleScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    public Animator moveAnimator;
    public Rigidbody2D rigid;
    public Vector3 movement;
    private float lastSpeed;
    private float speed;
    private bool jumping = false;
    private bool climbing = false;
    private bool ground;
    private float stayTimer = 0;

    private bool hasShelf = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        speed = Input.GetAxis("Horizontal");
        movement = new Vector3(speed, 0, 0);

        // Inputs of magnitude 0.1 or less leave lastSpeed unchanged, so facing keeps the last real
        // direction while the axis eases back to zero.
        if (movement.magnitude > 0.1f)
        {
            lastSpeed = speed;
        }

        // lastSpeed starts at 0, so before any input the player faces left.
        if (lastSpeed > 0)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, -180, 0);
            print(transform.eulerAngles);
        }
        moveAnimator.SetFloat("Magnitude", movement.magnitude);
        // The x velocity is replaced by the raw axis value, from -1 to 1; vertical velocity is
        // left to physics.
        rigid.velocity = new Vector3(movement.x, rigid.velocity.y);

        if (Input.GetKeyDown(KeyCode.Space) && !jumping)
        {
            jumping = true;
            // Zeroing stayTimer means ground contact must build up past 0.5 seconds again before
            // jumping clears.
            stayTimer = 0;

            moveAnimator.SetBool("Jumping", true);
            rigid.AddForce(new Vector2(0, 2), ForceMode2D.Impulse);
        }
        if (Input.GetKeyDown(KeyCode.Q) && hasShelf)
        {
            print("3");
            hasShelf = false;
            // The shelf is taken to be child 0; it is straightened and moved under the scene
            // object named Object.
            if (transform.childCount > 0)
            {
                transform.GetChild(0).eulerAngles = new Vector2(0, 0);
                transform.GetChild(0).transform.parent = GameObject.Find("Object").transform;
            }
        }
    }
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.transform.tag == "Ground")
        {
            moveAnimator.SetBool("Jumping", false);
            // Gravity stays off while touching ground; OnCollisionExit2D sets it back to 1.
            rigid.gravityScale = 0;
            stayTimer += Time.deltaTime;
            if (stayTimer > 0.5f)
            {
                jumping = false;
            }
            if (Input.GetKey(KeyCode.S) && !climbing)
            {
                // Turns the platform's one-way effector around by 180 degrees; the Platform script
                // sets it back to 0 when Space is pressed.
                collision.transform.GetComponent<PlatformEffector2D>().rotationalOffset = 180;
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "Ground")
        {
            jumping = true;
            rigid.gravityScale = 1;
            // This clears horizontal velocity, but Update sets x from input again on the next
            // frame.
            rigid.velocity = new Vector3(0, rigid.velocity.y);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.name == "Shelf")
        {
            if (Input.GetKey(KeyCode.E))
            {
                print("1");
                if (!hasShelf)
                {
                    print("2");
                    hasShelf = true;
                    // The shelf collider's parent is put under the player, which is why dropping
                    // with Q acts on child 0.
                    collision.transform.parent.parent = transform;
                    collision.transform.parent.eulerAngles = new Vector3(0, 0, 50);                
                }
            }
            if (Input.GetKey(KeyCode.W))
            {
                moveAnimator.SetBool("Climbing", true);
                climbing = true;
                rigid.gravityScale = 0;
                
                // Climbing moves the transform straight up at one unit per second while gravity is
                // off.
                transform.position += (Vector3)new Vector2(0, 1) * Time.deltaTime;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name == "Shelf")
        {
            moveAnimator.SetBool("Climbing", false);
            climbing = false;
            // Leaving the shelf ends climbing and turns gravity back on.
            rigid.gravityScale = 1;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Death")
        {
            SceneManager.LoadScene("SampleScene");
        }
        else if (collision.name == "eagle")
        {
            SceneManager.LoadScene("SampleScene");
        }
    }
}
