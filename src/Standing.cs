using UnityEngine;

/// <summary>
/// Marks the player's standing part.
/// </summary>
public class Standing : MonoBehaviour
{
}
