/*
 * Gives a short upward boost to a rigidbody. Each Use call adds an impulse to a stored velocity,
 * and FixedUpdate turns that velocity into acceleration and lets it decay.
 */
using UnityEngine;

public class JetPack : MonoBehaviour
{
    StandingDataHandler standingData;

    // Start is called before the first frame update
    void Start()
    {
        standingData = transform.root.GetComponent<StandingDataHandler>();
    }

    Vector3 velocity;
    Rigidbody rig;

    private void FixedUpdate()
    {
        if (rig)
        {
            // Lowering sinceGrounded while rising keeps the player counted as nearer the ground;
            // the clamp keeps it between 0.5 and 25.
            standingData.sinceGrounded = Mathf.Clamp(standingData.sinceGrounded - velocity.y * 0.3f, 0.5f, 25);
            rig.AddForce(velocity * 25, ForceMode.Acceleration);
        }

        // Example: one Use with a zero dir gives velocity.y 1, which is 25 acceleration this step
        // and about 23.25 the next, falling by 7% each step.
        velocity.y *= 0.93f;
        velocity.x *= 0.95f;
        velocity.z *= 0.95f;
    }

    public void Use(Rigidbody r, Vector3 dir)
    {
        rig = r;
        velocity += Vector3.up + dir * 0.2f;
    }
}
