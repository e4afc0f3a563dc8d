using UnityEngine;

/// <summary>
/// Marks the "downed" text of the inventory UI.
/// </summary>
public class Downedtexttag : MonoBehaviour
{
}
