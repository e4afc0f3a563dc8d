// Stand-in for the Unity engine's physics: rigidbodies whose forces change their velocity at once
// and whose fixed step moves them by it (no gravity, no collisions), and rays against axis-aligned
// box colliders.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(torque, mode);

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - transform.position, force), mode);
		}

		Vector3 Change(Vector3 f, ForceMode mode) => mode switch
		{
			ForceMode.Force => f * Time.fixedDeltaTime / mass,
			ForceMode.Acceleration => f * Time.fixedDeltaTime,
			ForceMode.Impulse => f / mass,
			_ => f,
		};

		internal void Move() => transform.position += velocity * Time.fixedDeltaTime;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction.normalized);
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	/// A box of the given size around the object's position plus center, along the world axes.
	public class BoxCollider : Behaviour
	{
		public Vector3 center, size = Vector3.one;

		/// The distance along the ray to the box, or -1 for a miss.
		internal float Intersect(Ray ray)
		{
			Vector3 c = transform.position + center;
			float near = float.MinValue, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i] - c[i], d = ray.direction[i], h = size[i] / 2;
				if (Math.Abs(d) < 1e-8f)
				{
					if (Math.Abs(o) > h)
						return -1;
					continue;
				}
				float t1 = (-h - o) / d, t2 = (h - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && far >= 0 ? Math.Max(near, 0) : -1;
		}
	}

	public static class Physics
	{
		/// The nearest enabled box collider on an active object whose layer is in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, LayerMask layerMask)
		{
			hitInfo = default;
			foreach (BoxCollider box in GameObject.all.Where(g => g.activeInHierarchy && (layerMask.value & 1 << g.layer) != 0).SelectMany(g => g.components.OfType<BoxCollider>()))
			{
				float d = box.enabled ? box.Intersect(ray) : -1;
				if (d >= 0 && d <= maxDistance && (hitInfo.transform is null || d < hitInfo.distance))
					hitInfo = new RaycastHit { transform = box.transform, distance = d };
			}
			return hitInfo.transform is not null;
		}
	}

	/// Straight lines between the keys, held flat outside them.
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

		public float Evaluate(float time)
		{
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time <= b.time)
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
			}
			return keys[^1].value;
		}
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) => (this.time, this.value) = (time, value);
	}
}
