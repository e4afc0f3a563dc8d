/*
 * Throws any player that touches the platform upward, with an optional screen shake.
 */
using UnityEngine;

public class JumpPlatform : MonoBehaviour
{
    float lastTime;
    public float force;
    public float forceOverTime;
    AddScreenShake sc;

    void Start()
    {
        sc = GetComponent<AddScreenShake>();
    }

    void OnCollisionEnter(Collision c)
    {
        var p = c.transform.root.GetComponent<Player>();
        if (!p)
            return;

        // The 0.3 second cooldown belongs to the platform, not to each player, so two players
        // landing together get only one launch.
        if (Time.time < lastTime + 0.3f)
            return;

        lastTime = Time.time;

        // Grounded time is reset before jumping, so the jump counts as taken from the ground; an
        // instant push and a push over time follow it.
        p.standingData.sinceGrounded = 0;
        p.GetComponent<MovementHandler>().Jump(true);
        p.GetComponent<PlayerKnockback>().AddForce(Vector3.up * force);
        p.GetComponent<PlayerKnockback>().AddForceOverTime(Vector3.up * forceOverTime);

        if (sc)
            sc.DoShake();
    }
}
