using UnityEngine;

/// <summary>
/// Marks the camera that films the player for the inventory's character view.
/// </summary>
public class UICharacterCamera : MonoBehaviour
{
}
