// Stands in for the Unity engine's player loop (message calls, frame order, destroy, Time); Engine is the stand-in's own driver API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Component> builtins = new List<Component>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
		static int seq;
		static bool sorted = true;
		internal static Action sceneLoadPending;
		public static event Action<float, float> Updating;
		public static event Action Resetting; // raised at the end of Reset; the DOTween stand-in kills its tweens on it

		internal class Invocation { public MonoBehaviour target; public string method; public float due, rate; }

		public static void Run(int frames, float deltaTime = 1f / 60f) { for (int i = 0; i < frames; i++) Step(deltaTime); }
		public static void RunFor(float seconds, float deltaTime = 1f / 60f)
		{
			int frames = Mathf.Max(1, Mathf.CeilToInt(seconds / deltaTime - 1e-4f));
			Run(frames, deltaTime);
		}

		public static void Step(float deltaTime = 1f / 60f)
		{
			Time.Advance(deltaTime);
			if (!sorted) { behaviours.Sort((a, b) => a.order != b.order ? a.order.CompareTo(b.order) : a.seq.CompareTo(b.seq)); sorted = true; }
			foreach (var mb in behaviours.ToArray())
				if (!mb.started && mb.isActiveAndEnabled && mb.awoken) { mb.started = true; Message(mb, "Start"); }
			// FixedUpdate runs exactly once per Step here, whatever deltaTime is, while Unity runs
			// it zero or more times per frame on its own fixed timestep.
			ForEachLive("FixedUpdate");
			Coroutine.Resume(Coroutine.Wait.Fixed);
			ForEachLive("Update");
			Coroutine.Resume(Coroutine.Wait.Frame);
			RunInvokes();
			foreach (var agent in builtins.OfType<AI.NavMeshAgent>().ToArray()) agent.Tick(Time.deltaTime);
			Physics.CheckContacts();
			Updating?.Invoke(Time.deltaTime, Time.unscaledDeltaTime);
			ForEachLive("LateUpdate");
			Coroutine.Resume(Coroutine.Wait.EndOfFrame);
			FlushDestroys();
			if (sceneLoadPending != null) { var a = sceneLoadPending; sceneLoadPending = null; a(); }
		}

		static void ForEachLive(string message)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.started && mb.isActiveAndEnabled) Message(mb, message);
		}

		public static void Reset()
		{
			foreach (var go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); builtins.Clear(); invokes.Clear(); routines.Clear(); pendingDestroy.Clear();
			sceneLoadPending = null;
			Resources.registry.Clear();
			Physics.ResetState();
			Time.ResetState();
			Application.openedURLs.Clear();
			Resetting?.Invoke();
		}

		static void RunInvokes()
		{
			foreach (var inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || inv.due > Time.time + 1e-5f) continue;
				if (!inv.target) { invokes.Remove(inv); continue; }
				if (inv.rate < 0) invokes.Remove(inv); else inv.due += inv.rate;
				Message(inv.target, inv.method);
			}
		}
		internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
		{
			if (Messages.Find(target.GetType(), method, 0) == null) { Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called."); return; }
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, rate = rate });
		}

		internal static void Register(MonoBehaviour mb)
		{
			var attr = (DefaultExecutionOrder)Attribute.GetCustomAttribute(mb.GetType(), typeof(DefaultExecutionOrder), true);
			mb.order = attr?.order ?? 0;
			// Behaviours with equal execution order run in registration order (seq) here, whereas
			// Unity guarantees no order among them.
			mb.seq = ++seq;
			behaviours.Add(mb);
			sorted = false;
		}
		internal static void Added(Component c) { builtins.Add(c); }

		internal static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Message(mb, "Awake"); }
			if (mb.enabled && !mb.onEnabledCalled && mb.isActiveAndEnabled) { mb.onEnabledCalled = true; Message(mb, "OnEnable"); }
		}
		internal static void Activate(GameObject go)
		{
			var list = new List<MonoBehaviour>();
			void Walk(GameObject g)
			{
				if (!g.activeSelf || g.destroyed) return;
				list.AddRange(g.components.OfType<MonoBehaviour>().OrderBy(m => m.awoken ? 0 : m.order));
				foreach (var c in g.components.ToArray()) if (!(c is MonoBehaviour)) c.Activated();
				foreach (var ch in g.transform.children.ToArray()) Walk(ch.gameObject);
			}
			Walk(go);
			foreach (var mb in list) if (!mb.destroyed && mb.gameObject.activeInHierarchy) AwakeAndEnable(mb);
		}
		internal static void Deactivate(GameObject go)
		{
			void Walk(GameObject g)
			{
				foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray()) Disable(mb);
				foreach (var ch in g.transform.children.ToArray()) if (ch.gameObject.activeSelf) Walk(ch.gameObject);
			}
			Walk(go);
		}
		static void Disable(MonoBehaviour mb)
		{
			mb.StopAllCoroutines();
			if (mb.onEnabledCalled) { mb.onEnabledCalled = false; Message(mb, "OnDisable"); }
		}
		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) AwakeAndEnable(mb);
			else if (mb.onEnabledCalled) { mb.onEnabledCalled = false; Message(mb, "OnDisable"); }
		}

		internal static void ScheduleDestroy(Object obj, float t) => pendingDestroy.Add((obj, Time.time + t));
		static void FlushDestroys()
		{
			foreach (var p in pendingDestroy.ToArray())
				if (p.due <= Time.time + 1e-6f) { pendingDestroy.Remove(p); DestroyNow(p.obj); }
		}
		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				void Kill(GameObject g)
				{
					foreach (var c in g.components.ToArray()) KillComponent(c);
					foreach (var ch in g.transform.children.ToArray()) Kill(ch.gameObject);
					g.destroyed = true;
					objects.Remove(g);
				}
				Kill(go);
				go.transform.SetParentRaw(null);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				if (c is MonoBehaviour mb) Disable(mb);
				KillComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void KillComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				invokes.RemoveAll(i => i.target == mb);
				if (mb.awoken) Message(mb, "OnDestroy");
				behaviours.Remove(mb);
			}
			else builtins.Remove(c);
			c.destroyed = true;
		}

		internal static bool Message(Object target, string name) => Call(target, Messages.Find(target.GetType(), name, 0), null);
		internal static bool Message(Object target, string name, object arg) => Call(target, Messages.Find(target.GetType(), name, 1), new[] { arg });
		static bool Call(Object target, MethodInfo m, object[] args)
		{
			if (m == null) return false;
			try { if (m.Invoke(target, args) is System.Collections.IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException, target); }
			return true;
		}
	}

	static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo Find(Type type, string name, int args)
		{
			if (cache.TryGetValue((type, name, args), out var m)) return m;
			for (var t = type; t != null && m == null && t != typeof(Object); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition);
			return cache[(type, name, args)] = m;
		}
	}
}
