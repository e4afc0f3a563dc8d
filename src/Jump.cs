/*
 * Launches this object's Skydiving component forward as soon as it starts.
 */
using UnityEngine;

public class Jump : MonoBehaviour
{

    void Start()
    {
        GetComponent<Skydiving>().Launch(Vector3.forward);
    }
}
