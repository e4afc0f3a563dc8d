/*
 * Every LateUpdate, after other scripts have moved the transform, zeroes the chosen local Euler
 * angles, which locks rotation on those axes.
 */
using UnityEngine;

public class IgnoreLocalAxis : MonoBehaviour
{
    public bool x, y, z;

    private void LateUpdate()
    {
        if (x)
        {
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }

        if (y)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 0, transform.localEulerAngles.z);
        }

        if (z)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
        }
    }
}
