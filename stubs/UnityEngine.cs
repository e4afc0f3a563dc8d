// Stand-in for the Unity engine: the objects, components and maths that src/ calls, written plainly
// from those calls so that the game's scripts run without the engine. Nothing is rendered; world
// positions and rotations follow the parents, scale is left out of them. The frame loop is Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) => o is not null && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object o)
		{
			if (o is GameObject g)
			{
				// Destruction is immediate in this stub: the object is detached and its whole tree
				// is marked destroyed at once. Unity instead defers it until the end of the
				// current frame.
				g.transform.SetParent(null);
				g.DestroyTree();
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else if (o is not null)
				o.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new();
		internal readonly List<Component> components = new();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public int layer;

		/// Of the component types, only RectTransform is read: it takes the place of the Transform.
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			all.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes in this stub and no Awake, OnEnable or OnDisable is called, unlike
		/// Unity, which sends these when activation changes.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake is not called here but waits for the next Engine.Step, unlike Unity, which
			// calls it inside AddComponent on an active object.
			T c = new T { gameObject = this };
			// As the engine's serializer does, empty public UnityEvent fields get an event.
			foreach (FieldInfo f in typeof(T).GetFields())
				if (f.FieldType == typeof(UnityEvent) && f.GetValue(c) == null)
					f.SetValue(c, new UnityEvent());
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// Calls the method of that name, private or public, on every script of this object.
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(b, methodName, new[] { value });
		}

		internal IEnumerable<T> InChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return Enumerable.Empty<T>();
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.InChildren<T>(includeInactive)));
		}

		internal void DestroyTree()
		{
			destroyed = true;
			all.Remove(this);
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.DestroyTree();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.InChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.InChildren<T>(includeInactive).ToArray();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t is not null; t = t.parent)
				if (t.GetComponent<T>() is T c)
					return c;
			return default;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		/// <summary>
		/// Nothing checks whether the object is active, unlike Unity, which refuses to start a
		/// coroutine on an inactive object and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			c.Resume();
			return c;
		}

		public void StopCoroutine(Coroutine c) => c.done = true;
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float resumeAt;
		internal bool done;

		internal object Waiting => routine.Current;

		internal void Resume()
		{
			frame = Engine.frame;
			// Only a destroyed owner ends the routine in this stub, while Unity also stops an
			// object's coroutines when it is deactivated.
			done = done || !owner || !routine.MoveNext();
			if (Waiting is WaitForSeconds w)
				resumeAt = Time.time + w.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForEndOfFrame { }

	public class Transform : Component
	{
		internal readonly List<Transform> children = new();
		Transform parentTransform;
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;

		public Transform parent { get => parentTransform; set => SetParent(value); }

		/// Keeps the local position and rotation.
		public void SetParent(Transform p)
		{
			// Unity's SetParent instead keeps the world position by default.
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform root => parentTransform is null ? this : parentTransform.root;

		public Quaternion rotation => parentTransform is null ? Quaternion.Euler(localEulerAngles) : parentTransform.rotation * Quaternion.Euler(localEulerAngles);

		public Vector3 position
		{
			get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// A fixed 100 by 100 rect, unlike Unity, which computes it from anchors and size.
		/// </summary>
		public Rect rect = new Rect(0, 0, 100, 100);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
	}

	public static class RectTransformUtility
	{
		public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas)
		{
			Rect r = rectTransform.rect;
			float s = canvas.scaleFactor;
			return new Rect(r.x * s, r.y * s, r.width * s, r.height * s);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 zero => new(0, 0, 0);
		public static Vector3 one => new(1, 1, 1);
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 forward => new(0, 0, 1);
		internal static Vector3 right => new(1, 0, 0);

		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => new(a.x / f, a.y / f, a.z / f);

		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 ProjectOnPlane(Vector3 v, Vector3 normal) => v - normal * (Dot(v, normal) / Dot(normal, normal));
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

		/// Degrees, turned about z, then x, then y, as the engine does.
		public static Quaternion Euler(Vector3 e) => Axis(Vector3.up, e.y) * Axis(Vector3.right, e.x) * Axis(Vector3.forward, e.z);

		static Quaternion Axis(Vector3 a, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Time
	{
		/// <summary>
		/// Keeps the frame's delta during FixedUpdate too, unlike Unity, where deltaTime reads
		/// fixedDeltaTime inside FixedUpdate.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { None, Escape, Space, LeftShift, E, W, A, S, D }

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new(), pressed = new();
		static HashSet<KeyCode> down = new();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		/// Stand-in call for the host: holds a key down (true) or lets it go (false). A press
		/// counts as GetKeyDown in the next frame only.
		public static void SetKey(KeyCode key, bool isDown)
		{
			if (!isDown)
				held.Remove(key);
			else if (held.Add(key))
				pressed.Add(key);
		}

		internal static void NextFrame()
		{
			down = new HashSet<KeyCode>(pressed);
			pressed.Clear();
		}

		internal static void Clear()
		{
			held.Clear();
			NextFrame();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// <summary>
		/// A fixed size, unlike Unity, which takes it from the screen, or from targetTexture when
		/// one is set.
		/// </summary>
		public int pixelWidth = 1920, pixelHeight = 1080;
		public RenderTexture targetTexture;

		/// A plain perspective projection; z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float f = pixelHeight / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(pixelWidth / 2f + l.x / l.z * f, pixelHeight / 2f + l.y / l.z * f, l.z);
		}
	}

	public class Canvas : Behaviour
	{
		public float scaleFactor = 1;
	}

	public class Texture : Object { }

	public class RenderTexture : Texture
	{
		public int width, height, depth;
		public RenderTexture(int width, int height, int depth) => (this.width, this.height, this.depth) = (width, height, depth);
	}

	public class Animator : Behaviour
	{
		public string playedState;
		public void Play(string stateName, int layer, float normalizedTime) => playedState = stateName;
	}

	public class ParticleSystem : Component
	{
		public int particleCount;
		/// <summary>
		/// Emitted particles only add to the count and never expire, unlike Unity's particleCount,
		/// which falls as particles die.
		/// </summary>
		public void Emit(int count) => particleCount += count;
	}

	public class Collision
	{
		public Transform transform;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public UnityEvent onClick;
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement
{
	/// Only here so that the namespace exists; no scenes are loaded.
	public static class SceneManager { }
}
