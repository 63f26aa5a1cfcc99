// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with Unity's life cycle (Awake/OnEnable/Start/OnDisable/OnDestroy)
// and Instantiate's deep clone. No rendering: positions and sizes are plain state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string _name = "";

		public virtual string name { get => _name; set => _name = value; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (a is null || b is null) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

		public override int GetHashCode() => base.GetHashCode();

		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object obj) => PlayerLoop.Destroy(obj);

		public static void Destroy(Object obj, float t) => PlayerLoop.Destroy(obj, t);


		public static T FindObjectOfType<T>() where T : Object =>
			PlayerLoop.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();

		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null);

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays, null);

		/// <summary>
		/// The rotation argument is ignored in this stub, so the clone keeps the original's local
		/// rotation; Unity gives the clone that rotation. The other overloads that take a rotation
		/// ignore it the same way.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, false, position);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, position);

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, false, position);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, false, position);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			// Every new object gets a RectTransform in this stub, unlike Unity, which gives it a
			// plain Transform unless a RectTransform is asked for.
			var t = new RectTransform();
			t.go = this;
			components.Add(t);
			PlayerLoop.roots.Add(this);
		}

		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (var t in types) AddComponent(t);
		}

		public Transform transform => (Transform)components[0];

		public GameObject gameObject => this;

		public bool activeSelf => activeSelfValue;

		public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			bool now = activeInHierarchy;
			if (was == now) return;
			if (now) PlayerLoop.Activate(this);
			else PlayerLoop.Deactivate(this);
		}

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);

		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (var go in PlayerLoop.Subtree(this))
				if (includeInactive || go.activeInHierarchy) list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (activeInHierarchy) PlayerLoop.Wake(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			foreach (var root in PlayerLoop.roots.ToArray())
				foreach (var go in PlayerLoop.Subtree(root))
					if (go.activeInHierarchy && (go.name == name || PlayerLoop.PathOf(go).EndsWith("/" + name.TrimStart('/')) || PlayerLoop.PathOf(go) == name.TrimStart('/')))
						return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;

		public Transform transform => go?.transform;

		public override string name { get => go?.name; set { if (go != null) go.name = value; } }

		public string tag { get => go.tag; set => go.tag = value; }

		public T GetComponent<T>() => go.GetComponent<T>();

		public Component GetComponent(Type type) => go.GetComponent(type);

		public T[] GetComponents<T>() => go.GetComponents<T>();

		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentValue;
			set => SetParent(value, true);
		}

		public Transform root => parentValue == null ? this : parentValue.root;

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentValue)) return;
			bool was = gameObject.activeInHierarchy;
			Vector3 world = position, scale = lossyScale;
			if (parentValue is null) PlayerLoop.roots.Remove(gameObject);
			else parentValue.children.Remove(this);
			parentValue = p;
			if (p is null) PlayerLoop.roots.Add(gameObject);
			else p.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool now = gameObject.activeInHierarchy;
			if (!was && now) PlayerLoop.Activate(gameObject);
			else if (was && !now) PlayerLoop.Deactivate(gameObject);
		}

		private static float Div(float a, float b) => b == 0f ? a : a / b;

		public Vector3 lossyScale => parentValue is null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);

		public Vector3 position
		{
			// Parent rotation is left out of the world position here, unlike Unity, which rotates
			// localPosition by the parent's rotation as well as scaling it; the setter below
			// likewise undoes only scale.
			get => parentValue is null ? localPosition : parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition);
			set
			{
				if (parentValue is null) { localPosition = value; return; }
				Vector3 ps = parentValue.lossyScale, d = value - parentValue.position;
				localPosition = new Vector3(Div(d.x, ps.x), Div(d.y, ps.y), Div(d.z, ps.z));
			}
		}

		/// <summary>
		/// Reads and writes the local rotation here, unlike Unity, where eulerAngles is the world
		/// rotation and localEulerAngles is the local one.
		/// </summary>
		public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		/// <summary>
		/// Fixed world axes in this stub, ignoring the transform's rotation, unlike Unity, which
		/// turns them with it; right below does the same.
		/// </summary>
		public Vector3 up => Vector3.up;

		public Vector3 right => Vector3.right;

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t is null) return null;
			}
			return t;
		}

		public void SetAsLastSibling()
		{
			if (parentValue is null) return;
			parentValue.children.Remove(this);
			parentValue.children.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);

		public Rect rect => new Rect(-0.5f * sizeDelta.x, -0.5f * sizeDelta.y, sizeDelta.x, sizeDelta.y);
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && mb.awoken)
				{
					if (value) mb.Call("OnEnable"); else mb.Call("OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled => enabledValue && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly int order = PlayerLoop.NextOrder();

		public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);

		public void StopCoroutine(Coroutine routine) => PlayerLoop.StopCoroutine(routine);

		public void StopCoroutine(IEnumerator routine) => PlayerLoop.StopCoroutine(this, routine);

		public void StopAllCoroutines() => PlayerLoop.StopAllCoroutines(this);

		public static void print(object message) => Debug.Log(message);

		internal object Call(string method, params object[] args)
		{
			var m = PlayerLoop.FindMessage(GetType(), method, args.Length);
			if (m == null) return null;
			try
			{
				object r = m.Invoke(this, args);
				if (r is IEnumerator e) StartCoroutine(e);
				return r;
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException ?? ex);
				return null;
			}
		}
	}
}
