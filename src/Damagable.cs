using UnityEngine;

/// <summary>
/// Marks what can be hit.
/// </summary>
public class Damagable : MonoBehaviour
{
}
