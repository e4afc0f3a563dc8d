using UnityEngine;

public static class GameObjectExtensions
{
	/// <summary>
	/// The object's component of type T, added when it has none.
	/// </summary>
	public static T FetchComponent<T>(this GameObject gameObject) where T : Component, new()
	{
		T component = gameObject.GetComponent<T>();
		return component ? component : gameObject.AddComponent<T>();
	}
}
