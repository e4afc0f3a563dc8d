using System;
using UnityEngine;

/// <summary>
/// One reusable hit marker and the coroutine that drives it.
/// </summary>
[Serializable]
public class HitmarkInstance
{
	public RectTransform trans;

	public Coroutine cor;
}
