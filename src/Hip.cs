using UnityEngine;

/// <summary>
/// Marks the player's hip.
/// </summary>
public class Hip : MonoBehaviour
{
}
