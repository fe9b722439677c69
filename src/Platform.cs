using UnityEngine;

public class Platform : MonoBehaviour
{
    private PlatformEffector2D pe;
    // Start is called before the first frame update
    void Start()
    {
        pe = GetComponent<PlatformEffector2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space undoes the 180 offset set for dropping, making the platform solid again.
            pe.rotationalOffset = 0;
        }
    }
}
