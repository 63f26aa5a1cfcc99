// Stand-in for the Unity player loop: each frame runs Start, Update, LateUpdate, FixedUpdate,
// the coroutines and the tweens, then removes what was destroyed. The start (host/) and the
// tests drive it with Frame/Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<(Object obj, float time)> pendingDestroy = new List<(Object, float)>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
		private static int orderCounter;

		/// <summary>Runs after the coroutines each frame (DOTween's tweens hook in here).</summary>
		public static event Action AfterCoroutines;

		/// <summary>Runs when the scene is dropped (plug-ins drop their own state).</summary>
		public static event Action Resetting;

		/// <summary>True once Application.Quit has run.</summary>
		public static bool quitting { get; internal set; }

		public static int frameCount { get; private set; }

		/// <summary>How many times faster than real time the frames run; 0 runs them as fast as the
		/// machine can. The game has a thread of its own (ThreedSyori) that works in real time, so a
		/// player's run keeps to real time (1).</summary>
		public static float speed;

		private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		private static double due;

		/// <summary>Drops the whole scene and the engine's static state (a fresh start).</summary>
		public static void Reset()
		{
			roots.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			Resetting?.Invoke();
			quitting = false;
			frameCount = 0;
			Time.time = Time.realtimeSinceStartup = 0f;
			Input.Reset();
			EventSystems.EventSystem.current = null;
		}

		internal static int NextOrder() => orderCounter++;

		public static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (var c in go.transform.children.ToArray())
				foreach (var d in Subtree(c.gameObject)) yield return d;
		}

		/// <summary>Every object of the scene, depth first.</summary>
		public static IEnumerable<GameObject> AllObjects() => roots.ToArray().SelectMany(Subtree);

		public static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

		private static MonoBehaviour[] Behaviours() =>
			AllObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).OrderBy(m => m.order).ToArray();

		internal static MethodInfo FindMessage(Type t, string name, int args)
		{
			var key = (t, name, args);
			if (messages.TryGetValue(key, out var m)) return m;
			for (var ty = t; ty != null && ty != typeof(MonoBehaviour) && m == null; ty = ty.BaseType)
				m = ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return messages[key] = m;
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.go.activeInHierarchy) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				mb.Call("Awake");
			}
			if (mb.enabledValue && mb.go.activeInHierarchy) mb.Call("OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray()) Wake(c);
			foreach (var child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			if (!go.activeSelfValue) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
				{
					coroutines.RemoveAll(r => r.owner == mb);
					if (mb.enabledValue) mb.Call("OnDisable");
				}
			foreach (var child in go.transform.children.ToArray()) Deactivate(child.gameObject);
		}

		internal static void Destroy(Object obj, float delay = 0f)
		{
			if (obj is null || obj.destroyed) return;
			pendingDestroy.Add((obj, Time.time + delay));
		}

		private static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				bool active = go.activeInHierarchy;
				foreach (var g in Subtree(go).Reverse().ToArray())
				{
					foreach (var c in g.components.ToArray()) Kill(c, active && g.activeInHierarchy);
					g.destroyed = true;
				}
				if (go.transform.parent is null) roots.Remove(go);
				else go.transform.parent.children.Remove(go.transform);
			}
			else if (obj is Component c && !(c is Transform))
			{
				Kill(c, c.go.activeInHierarchy);
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		private static void Kill(Component c, bool active)
		{
			if (c is MonoBehaviour mb && mb.awoken)
			{
				coroutines.RemoveAll(r => r.owner == mb);
				if (active && mb.enabledValue) mb.Call("OnDisable");
				mb.Call("OnDestroy");
			}
			c.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutine(Coroutine co)
		{
			if (co == null) return;
			co.done = true;
			coroutines.Remove(co);
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var co in coroutines.Where(c => c.owner == owner && c.routine == routine).ToArray()) StopCoroutine(co);
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines.Where(c => c.owner == owner).ToArray()) StopCoroutine(co);
		}

		private static bool Waiting(object w)
		{
			switch (w)
			{
				case null: return false;
				case WaitForSeconds s: return Time.time < s.until;
				case Coroutine c: return !c.done;
				case CustomYieldInstruction y: return y.keepWaiting;
				// WaitForEndOfFrame falls here and so waits only until the next frame, like null,
				// unlike Unity, which resumes it at the end of the same frame.
				default: return false;
			}
		}

		private static void Step(Coroutine co)
		{
			while (!co.done)
			{
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); more = false; co.stack.Clear(); }
				if (!more)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
					continue;
				}
				object w = top.Current;
				if (w is IEnumerator nested && !(w is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
				if (w is WaitForSeconds s) s.until = Time.time + s.seconds;
				co.waiting = w;
				co.resumeFrame = frameCount + 1;
				return;
			}
		}

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Frame(float dt)
		{
			WWW.AwaitPending();
			frameCount++;
			Time.deltaTime = dt;
			Time.time += dt;
			Time.realtimeSinceStartup += dt;
			Input.BeginFrame();
			var behaviours = Behaviours();
			foreach (var mb in behaviours)
				if (!mb.started && Runs(mb)) { mb.started = true; mb.Call("Start"); }
			// FixedUpdate runs exactly once per frame, after LateUpdate, in this stub, unlike
			// Unity, which runs it on a fixed time step before Update, zero or more times per
			// frame.
			foreach (var name in new[] { "Update", "LateUpdate", "FixedUpdate" })
				foreach (var mb in behaviours)
					if (mb.started && Runs(mb)) Tick(mb, name);
			// Coroutines resume here after LateUpdate in this stub, unlike Unity, where a
			// coroutine waiting on null or WaitForSeconds resumes after Update and before
			// LateUpdate.
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || co.resumeFrame > frameCount || Waiting(co.waiting)) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { coroutines.Remove(co); continue; }
				Step(co);
			}
			AfterCoroutines?.Invoke();
			foreach (var d in pendingDestroy.Where(p => p.time <= Time.time).ToArray())
			{
				pendingDestroy.Remove(d);
				DestroyNow(d.obj);
			}
			Input.EndFrame();
			if (speed > 0f)
			{
				due = Math.Max(due, clock.Elapsed.TotalSeconds - 0.25) + dt / speed;
				double wait = due - clock.Elapsed.TotalSeconds;
				if (wait > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
			}
		}

		private static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabledValue && mb.go.activeInHierarchy;

		private static void Tick(MonoBehaviour mb, string name)
		{
			if (FindMessage(mb.GetType(), name, 0) != null) mb.Call(name);
		}

		/// <summary>Runs frames of dt seconds for the given time, or until the game quits.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0f; t < seconds - 1e-4f && !quitting; t += dt) Frame(dt);
		}

		/// <summary>Sends a message (OnApplicationPause, OnApplicationQuit, ...) to every active behaviour.</summary>
		public static void Broadcast(string message, params object[] args)
		{
			foreach (var mb in Behaviours())
				if (Runs(mb)) mb.Call(message, args);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waiting;
		internal int resumeFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	/// <summary>Object.Instantiate: clones a hierarchy, its components and their serialized fields,
	/// pointing references inside the original at their clones.</summary>
	internal static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position)
		{
			if (original is ScriptableObject so)
			{
				var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
				CopyFields(so, copy, new Dictionary<Object, Object>(), true);
				copy.name = so.name + "(Clone)";
				return copy;
			}
			GameObject src = original is Component comp ? comp.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map, !IsGameType(c.GetType()));
			foreach (var pair in map)
				if (pair.Key is RectTransform rt) ((RectTransform)pair.Value).sizeDelta = rt.sizeDelta;
			var t = root.transform;
			t.localPosition = src.transform.localPosition;
			t.localScale = src.transform.localScale;
			t.localRotation = src.transform.localRotation;
			if (parent != null)
			{
				if (worldStays) { var p = src.transform.position; t.SetParent(parent, false); t.position = p; }
				else t.SetParent(parent, false);
			}
			if (position.HasValue) t.position = position.Value;
			root.activeSelfValue = src.activeSelfValue;
			if (root.activeInHierarchy) PlayerLoop.Activate(root);
			return original is Component oc ? map[oc] : root;
		}

		private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { activeSelfValue = false };
			PlayerLoop.roots.Remove(go);
			PlayerLoop.roots.Add(go);
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = go;
				if (c is Behaviour b) ((Behaviour)nc).enabledValue = b.enabledValue;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (var child in src.transform.children)
			{
				var cg = CloneTree(child.gameObject, map);
				cg.transform.SetParent(go.transform, false);
				cg.activeSelfValue = child.gameObject.activeSelfValue;
			}
			PlayerLoop.roots.Remove(go);
			PlayerLoop.roots.Add(go);
			return go;
		}

		private static bool IsGameType(Type t)
		{
			string asm = t.Assembly.GetName().Name;
			return asm != "UnityEngine" && asm != "TextMeshPro" && asm != "DOTween";
		}

		private static IEnumerable<FieldInfo> Fields(Type t, bool all)
		{
			for (var ty = t; ty != null && ty != typeof(MonoBehaviour) && ty != typeof(Behaviour) && ty != typeof(Component) && ty != typeof(Object) && ty != typeof(object); ty = ty.BaseType)
				foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (all || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly)
						yield return f;
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool all)
		{
			foreach (var f in Fields(from.GetType(), all))
			{
				if (f.IsInitOnly && !all) continue;
				object v = f.GetValue(from);
				if (Copy(v, f.FieldType, map, all, out object nv)) f.SetValue(to, nv);
			}
		}

		private static bool Copy(object v, Type type, Dictionary<Object, Object> map, bool all, out object result)
		{
			result = v;
			if (v == null || v is string || type.IsPrimitive || type.IsEnum) return true;
			if (v is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
			if (v is Array arr)
			{
				var et = arr.GetType().GetElementType();
				var na = Array.CreateInstance(et, arr.Length);
				for (int i = 0; i < arr.Length; i++) if (Copy(arr.GetValue(i), et, map, all, out var e)) na.SetValue(e, i);
				result = na;
				return true;
			}
			var vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var et = vt.GetGenericArguments()[0];
				var nl = (IList)Activator.CreateInstance(vt);
				foreach (var e in (IList)v) { Copy(e, et, map, all, out var ne); nl.Add(ne); }
				result = nl;
				return true;
			}
			if (vt.IsValueType) return true;
			if (v is Delegate || !vt.IsDefined(typeof(SerializableAttribute), false) || (vt.Namespace ?? "").StartsWith("System")) return false;
			var n = Activator.CreateInstance(vt, true);
			CopyFields(v, n, map, all);
			result = n;
			return true;
		}
	}
}
