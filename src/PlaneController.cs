/*
 * Flies an object by raycasting 6 units down for grounded and smoothing its forward speed each
 * frame. While Space is held it reads input into yaw, pitch and roll targets, and it slerps the
 * rotation toward them every frame.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlaneController : MonoBehaviour
{
    public bool grounded;
    public float speed;
    public float sensitivity;
    public float yaw;
    public float pitch;
    public float roll;
    public float vertical;
    public LayerMask mask;

    float vel = 0.0f;
    public float actualSpeed;

    float ActualSpeed {
        get {
            return actualSpeed;
        }
        set
        {
            // Anything at or below 0.01, negative values included, is set to zero.
            actualSpeed = value <= 0.01f ? 0f : value;
        }
    }

    void Update()
    {
        grounded = Physics.Raycast(transform.position, transform.up * -1, 6, mask);
        vertical = Input.GetAxis("Vertical") * speed;
        // This eases toward the target over about one second, and vel carries the damping velocity
        // between frames.
        ActualSpeed = Mathf.SmoothDamp(ActualSpeed, vertical, ref vel, 1f);

        if (Input.GetKey(KeyCode.Space) == true)
        {
            TakeInput();
        }
        
        ApplyInput();
    }

    void TakeInput()
    {
        // The yaw is scaled by the fraction of top speed. At full speed with axis 1 and
        // sensitivity 1 it reaches -80.
        yaw = -80 * CrossPlatformInputManager.GetAxis("Vertical") * sensitivity * (ActualSpeed/speed);
        // Pitch accumulates, so the heading keeps turning while the axis is held.
        pitch += CrossPlatformInputManager.GetAxis("Horizontal") * sensitivity;
        roll = grounded == true ? 0 : -45 * CrossPlatformInputManager.GetAxis("Horizontal") * sensitivity;
    }

    void ApplyInput()
    {
        // Once Space is released the rotation keeps easing toward the last targets.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(new Vector3(yaw, pitch, roll)), Time.deltaTime * 5);
    }
}
