using UnityEngine;

/// <summary>
/// Marks the player's view; its object holds the Camera.
/// </summary>
public class PlayerCamera : MonoBehaviour
{
}
