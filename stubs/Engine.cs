// Stand-in for the Unity engine's frame loop, which the host (example/ or a test) drives with Step.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<Coroutine> coroutines = new();
		internal static int frame;
		static float fixedTime;
		static LoopContext context = new();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();

		/// Ends the running frame (LateUpdate, end-of-frame waits) and runs the next one: Awake for
		/// every script not yet awake before any Start, Start, FixedUpdate and the rigidbodies'
		/// step at fixedDeltaTime, Update, then coroutines and awaited continuations. What the host
		/// does between two Steps so happens inside a frame, as the engine's own events do. The loop's
		/// context stays the thread's, as on the engine's main thread, unless the host has its own
		/// (a test runner's), which is put back after the Step.
		public static void Step(float deltaTime = 0.02f)
		{
			SynchronizationContext host = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(context);
			Send("LateUpdate");
			Resume(c => c.Waiting is WaitForEndOfFrame);
			frame++;
			Time.deltaTime = Time.unscaledDeltaTime = deltaTime;
			Time.time += deltaTime;
			Input.NextFrame();
			for (List<MonoBehaviour> todo; (todo = Scripts(b => !b.awake || !b.started && b.enabled)).Count > 0;)
			{
				foreach (MonoBehaviour b in todo.Where(b => !b.awake))
				{
					b.awake = true;
					Call(b, "Awake");
				}
				foreach (MonoBehaviour b in todo.Where(b => b.enabled && !b.started))
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			for (fixedTime += deltaTime; fixedTime > Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
			{
				Send("FixedUpdate");
				foreach (Rigidbody r in Active().SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
					r.Move();
			}
			Send("Update");
			Resume(c => c.frame < frame && (c.Waiting == null || c.Waiting is WaitForSeconds && Time.time + 1e-4f >= c.resumeAt));
			context.Run();
			if (host != null && host is not LoopContext)
				SynchronizationContext.SetSynchronizationContext(host);
		}

		/// Steps frames for that many seconds of game time.
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += 0.02f)
				Step();
		}

		/// Destroys every object and starts the clock, input and coroutines anew.
		public static void Reset()
		{
			foreach (GameObject g in GameObject.all.ToList())
				Object.Destroy(g);
			coroutines.Clear();
			context = new LoopContext();
			Time.time = fixedTime = 0;
			Input.Clear();
		}

		static IEnumerable<GameObject> Active() => GameObject.all.Where(g => g.activeInHierarchy);

		static List<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> which) => Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(which).ToList();

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Scripts(b => b.started && b.enabled))
				if (b && b.enabled && b.gameObject.activeInHierarchy)
					Call(b, message);
		}

		static void Resume(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && ready(c))
					c.Resume();
			coroutines.RemoveAll(c => c.done);
		}

		/// Calls the script's method of that name, private or public, as the engine's messages do.
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, name, args.Length), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[(type, name, args.Length)] = m;
			}
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// Runs `await` continuations on the loop, as the engine's own context does.
		sealed class LoopContext : SynchronizationContext
		{
			readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new();
			public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));

			internal void Run()
			{
				for (int n = posted.Count; n > 0 && posted.TryDequeue(out var p); n--)
					p.Item1(p.Item2);
			}
		}
	}
}
