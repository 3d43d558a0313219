/*
 * Places the camera offset from the target and ahead along its forward axis, plus a sine bob added
 * equally to X, Y and Z.
 */
using UnityEngine;

public class SparkleCamera : MonoBehaviour
{

    public Transform target;
    public Transform playerTarget;

    float sinTimer = 0;

    public Vector3 camOffset = new Vector3(0f, 0f, 0f);
    public float camSpeed = 5f;
    public float forwardOffset = 3f;

    Vector3 camDesiredPos = new Vector3();

    public float sinSpeed = 0.1f;
    public float sinStrength = 0.5f;

    // Update is called once per frame
    void Update ()
    {

        // The phase advances per frame, not per second; with sinSpeed 0.1 one bob cycle takes
        // about 63 frames.
        sinTimer += sinSpeed;

        camDesiredPos = target.position;
        camDesiredPos += camOffset;
        camDesiredPos += (target.forward * forwardOffset);


        camDesiredPos.x += Mathf.Sin(sinTimer) * sinStrength;
        camDesiredPos.y += Mathf.Sin(sinTimer) * sinStrength;
        camDesiredPos.z += Mathf.Sin(sinTimer) * sinStrength;

        transform.position = camDesiredPos;
    }
}
