// Plain stand-in for the Unity engine: objects, components, the object tree and messages.
// Written from the game's calls; no rendering. The player loop that drives it is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Game objects, components, transforms and messaging for the engine stub. Each GameObject
	/// registers itself in Engine.objects, its Transform is always its first component, and each
	/// parent keeps a list of its children. Activation walks the subtree to run Awake, SendMessage
	/// finds methods by reflection, and Engine.Frame steps coroutines using each routine's recorded
	/// wait.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Gone(Object o) { return o is null || o.destroyed; }

		/// <summary>False for null and for a destroyed object, as the engine reads it.</summary>
		public static implicit operator bool(Object o) { return !Gone(o); }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other is null && Gone(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Clones a game object (or a component's object) with its components and children.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var clones = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = GameObject.Clone(source, null, clones);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in clones)
				if (pair.Key is Component from)
					Component.CopyFields(from, (Component)pair.Value, clones);
			copy.AwakeTree();
			return original is GameObject ? copy : (Object)clones[original];
		}

		/// <summary>The object is gone at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			// Destroying a component here removes its whole game object at the end of the frame,
			// unlike Unity, which removes only that component.
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) Engine.toDestroy.Add(go);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly List<Transform> children = new List<Transform>();
		bool active = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			// Only Awake runs here when an object is switched on, and switching it off only stops
			// coroutines; Unity also calls OnEnable and OnDisable.
			if (value) AwakeTree();
			else foreach (var b in Subtree().SelectMany(g => g.components).OfType<MonoBehaviour>()) b.routines.Clear();
		}

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (var child in children.ToList())
				foreach (var g in child.gameObject.Subtree()) yield return g;
		}

		internal void AwakeTree()
		{
			foreach (var g in Subtree().Where(g => g.activeInHierarchy).ToList())
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) b.RunAwake();
		}

		void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (activeInHierarchy && c is MonoBehaviour b) b.RunAwake();
			return c;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return Subtree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { Deliver(methodName, value, new[] { this }); }
		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null); }
		public void SendMessageUpwards(string methodName, object value)
		{
			var chain = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) chain.Add(t.gameObject);
			Deliver(methodName, value, chain);
		}

		/// <summary>Calls the named method on every MonoBehaviour of each active object in turn.</summary>
		static void Deliver(string methodName, object value, IList<GameObject> targets)
		{
			if (!targets[0].activeInHierarchy) return;
			bool received = false;
			foreach (var g in targets.Where(g => g.activeInHierarchy))
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
				{
					MethodInfo m = MonoBehaviour.Find(b.GetType(), methodName, value);
					if (m == null) continue;
					received = true;
					Engine.Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }));
				}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>An active object by name, or by a "parent/child" path; null when none.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.Matches(path, path.Length - 1));
		}

		bool Matches(string[] path, int last)
		{
			if (name != path[last]) return false;
			if (last == 0) return true;
			return transform.parent != null && transform.parent.gameObject.Matches(path, last - 1);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		}

		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> clones)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			clones[source] = copy;
			Transform from = source.transform, to = copy.transform;
			clones[from] = to;
			if (parent != null) { to.parentTransform = parent; parent.gameObject.children.Add(to); }
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (var c in source.components.Skip(1))
			{
				var made = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(made);
				clones[c] = made;
			}
			foreach (var child in source.children) Clone(child.gameObject, to, clones);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public void SendMessageUpwards(string methodName) { owner.SendMessageUpwards(methodName); }

		/// <summary>Copies the fields of a cloned component, pointing references inside the clone at their copies.</summary>
		internal static void CopyFields(Component from, Component to, Dictionary<object, object> clones)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			// Every field of the script's own types is copied, private and unserialized ones too,
			// while Unity's Instantiate copies only serialized fields.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					f.SetValue(to, value != null && clones.TryGetValue(value, out object mapped) ? mapped : value);
				}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Routine> routines = new List<Routine>();

		internal class Routine
		{
			public IEnumerator body;
			public float wait, waited;
			public int frame;
		}

		internal static MethodInfo Find(Type type, string methodName, object value)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var methods = t.GetMethods(flags | BindingFlags.DeclaredOnly).Where(m => m.Name == methodName).ToList();
				MethodInfo m = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null
						? !m.GetParameters()[0].ParameterType.IsValueType
						: m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
					?? methods.FirstOrDefault(m => m.GetParameters().Length == 0);
				if (m != null) return m;
			}
			return null;
		}

		internal void Call(string methodName)
		{
			MethodInfo m = Find(GetType(), methodName, null);
			if (m != null && m.GetParameters().Length == 0) Engine.Guard(() => m.Invoke(this, null));
		}

		internal void RunAwake()
		{
			if (awoken) return;
			awoken = true;
			Call("Awake");
		}

		public static void print(object message) { Debug.Log(message); }

		public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }

		/// <summary>Finds the IEnumerator method by name and runs it up to its first yield now.</summary>
		public void StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Find(GetType(), methodName, value);
			if (m == null || m.ReturnType != typeof(IEnumerator) || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return;
			}
			var routine = new Routine { body = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) };
			routines.Add(routine);
			Step(routine);
		}

		/// <summary>Runs the routine to its next yield and records how long that yield waits.</summary>
		internal void Step(Routine routine)
		{
			bool more = false;
			Engine.Guard(() => more = routine.body.MoveNext());
			if (!more) { routines.Remove(routine); return; }
			// Any yielded value other than WaitForSeconds resumes on the next frame here; Unity,
			// for instance, waits for a yielded nested coroutine to finish.
			routine.wait = routine.body.Current is WaitForSeconds w ? w.seconds : 0;
			routine.waited = 0;
			routine.frame = Engine.frameCount;
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		Vector3 local;
		internal Quaternion localRotation = Quaternion.identity;

		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localPosition { get { return local; } set { local = value; } }

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null) return local;
				return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, local);
			}
			set
			{
				if (parentTransform == null) { local = value; return; }
				Vector3 v = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				Vector3 s = parentTransform.lossyScale;
				local = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		/// <summary>Moves this object under the new parent, keeping its world position and rotation.</summary>
		public void SetParent(Transform newParent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			parentTransform?.gameObject.children.Remove(this);
			parentTransform = newParent;
			newParent?.gameObject.children.Add(this);
			position = p;
			rotation = r;
		}

		public int childCount { get { return gameObject.children.Count; } }
		public Transform GetChild(int index) { return gameObject.children[index]; }

		/// <summary>Turns by the given degrees about the object's own axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}
}
