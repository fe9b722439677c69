/*
 * Moves this object toward a target only when the target leaves a box reaching one unit sideways
 * and half a unit vertically around it, and keeps its depth at -10.
 */
using UnityEngine;

public class CameraTracing : MonoBehaviour
{
    public Transform target;
    private Vector3 restPosition;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (target.position.x > transform.position.x + 1 || 
            target.position.x < transform.position.x - 1 ||
            target.position.y > transform.position.y + 0.5f ||
            target.position.y < transform.position.y - 0.5f)
        {
            // Speed grows with the target's distance from where the camera last rested; a target 2
            // units right of restPosition moves the camera 2 units per second.
            transform.position += (target.position - restPosition) * Time.deltaTime;
        }
        else
        {
            restPosition = transform.position;
        }
        transform.position = new Vector3(transform.position.x, transform.position.y, -10);
    }
}
