/*
 * Keeps a car wheel hovering with a downward raycast on every physics step. The hit distance goes
 * through hoverCurve, and the curve value scales the lift force and the steering lean torque on
 * the car's main rigidbody, and also damps vertical motion. It also tells the Wheel component
 * whether it is on the ground.
 */
using UnityEngine;

public class HoverRaycaster : MonoBehaviour
{
    Car car;
    Wheel wheel;

    public LayerMask hoverMask;
    public AnimationCurve hoverCurve;

    public float hoverForce;
    public float hoverDrag;

    public float lean = 0.6f;
    public float troqueLean = 0.6f;

    public bool active = true;
    public bool rightWheel = true;

    public float offsetY = 0f;

    // Start is called before the first frame update
    void Start()
    {
        wheel = GetComponent<Wheel>();
        car = transform.root.GetComponentInChildren<Car>();
    }

    bool hasPlayedGroundSound = false;

    private void FixedUpdate()
    {
        if (car && active)
        {
            DoRaycasts();
        }
    }

    RaycastHit RayCastGround(Vector3 pos)
    {
        pos += transform.up * offsetY;

        RaycastHit hit;
        // Casts 15 units along the wheel's down axis from a point raised by offsetY; a miss leaves
        // hit.transform null, and DoRaycasts then skips the step.
        Physics.Raycast(new Ray(pos, -transform.up), out hit, 15f, hoverMask);

        return hit;
    }

    void DoRaycasts()
    {
        if (car && !car.enabled)
            return;

        //Handle wheel hovers

        RaycastHit h = RayCastGround(transform.position);
        if (h.transform)
        {
            float useLean = 1;
            // When steering toward this wheel's side (left input for a right wheel, right input
            // for a left wheel), the distance fed to the curve is scaled by lean, which changes
            // the lift on that side.
            if (car.input.inputDirection.x < 0 && rightWheel)
                useLean = lean;
            if (car.input.inputDirection.x > 0 && !rightWheel)
                useLean = lean;

            car.mainRig.AddTorque(car.mainRig.transform.forward * hoverCurve.Evaluate(h.distance) * car.input.inputDirection.x * troqueLean, ForceMode.Acceleration);

            Vector3 normal = car.mainRig.transform.up;
            // Lift points halfway between the car's up axis and world up, so a tilted car is
            // pushed partly back toward upright.
            Vector3 pushDirection = (car.mainRig.transform.up + Vector3.up) * 0.7f;

            car.mainRig.AddForceAtPosition(pushDirection * hoverForce * hoverCurve.Evaluate(h.distance * useLean), transform.position + transform.up * offsetY, ForceMode.Acceleration);


            Vector3 lateralVelocity = Vector3.ProjectOnPlane(car.mainRig.velocity, normal);
            Vector3 gravityVelocity = car.mainRig.velocity - lateralVelocity;
            // Only the velocity along the car's up axis is damped. Example: hoverDrag 10, a 0.02 s
            // step and a curve value of 1 give a factor of 0.8; at a curve value of 0 there is no
            // damping.
            gravityVelocity = gravityVelocity * (1 - ((hoverDrag * Time.fixedDeltaTime) * hoverCurve.Evaluate(h.distance)));
            car.mainRig.velocity = lateralVelocity + gravityVelocity;
            if (hoverCurve.Evaluate(h.distance) > 0)
            {
                wheel.sinceGrounded = 0;
            }

            if (wheel)
            {
                wheel.groundAmount = hoverCurve.Evaluate(h.distance);
            }
        }
    }
}
