// Stand-in for the Unity engine, which is the host of these scripts and is not here: objects,
// components and MonoBehaviour messages, just enough to run the scripts. Host steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object is false and compares equal to null.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (!a && !b) || ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Destroys a GameObject at the end of the frame, or after t seconds of scaled time.</summary>
		public static void Destroy(Object obj, float t = 0f) {
			// Only a GameObject is queued here: any other Object, such as a component, becomes a
			// null target that Host skips, so the component stays, whereas Unity's Destroy removes
			// just that component.
			Host.destroys.Add((obj as GameObject, Host.time + t));
		}

		/// <summary>Copies an object with its children and components into the scene, active.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a GameObject can be copied here, and a component argument fails the cast,
			// whereas Unity also takes a component and returns its copy; the copy also always ends
			// up active, while Unity keeps the original's active state.
			GameObject copy = ((GameObject)original).Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(true);
			return copy;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public static GameObject FindWithTag(string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws a
			// UnityException.
			return Host.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public void SetActive(bool value) {
			if (value == activeSelf)
				return;
			List<GameObject> tree = Tree().ToList();
			List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
			activeSelf = value;
			for (int i = 0; i < tree.Count; i++) {
				if (tree[i].activeInHierarchy == before[i])
					continue;
				foreach (MonoBehaviour b in tree[i].Behaviours()) {
					if (!value)
						Host.routines.RemoveAll(r => r.owner == b);
					if (b.enabled)
						b.Message(value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() {
			return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			// Only OnEnable is sent and Awake is never called in this stub, unlike Unity, which
			// calls Awake on a component added to an active object before OnEnable.
			if (c is MonoBehaviour m && activeInHierarchy)
				m.Message("OnEnable");
			return c;
		}

		/// <summary>Calls the method on every MonoBehaviour of this object; none logs an error.</summary>
		public void SendMessage(string methodName, object value = null) {
			Deliver(new[] { this }, methodName, value);
		}

		public void SendMessageUpwards(string methodName, object value = null) {
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = transform; t; t = t.parent)
				chain.Add(t.gameObject);
			Deliver(chain, methodName, value);
		}

		static void Deliver(IEnumerable<GameObject> targets, string methodName, object value) {
			bool received = false;
			foreach (GameObject g in targets)
				foreach (MonoBehaviour b in g.Behaviours())
					received |= b.Message(methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal IEnumerable<GameObject> Tree() {
			yield return this;
			foreach (Transform t in transform.children.ToList())
				foreach (GameObject g in t.gameObject.Tree())
					yield return g;
		}

		internal List<MonoBehaviour> Behaviours() { return components.OfType<MonoBehaviour>().ToList(); }

		internal GameObject Clone(Transform parent) {
			GameObject copy = new GameObject(parent ? name : name + "(Clone)") { tag = tag };
			copy.activeSelf = parent ? activeSelf : false;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component c in components.Where(c => !(c is Transform)))
				copy.components.Add(c.Copy(copy));
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		internal Component Copy(GameObject owner) {
			// This is a shallow copy, so fields that point at objects inside the copied hierarchy
			// still point at the original's, while Unity redirects such references to the matching
			// copies.
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour m)
				m.started = false;
			return c;
		}
	}

	/// <summary>Positions add the parent's; there is no rotation maths.</summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public Vector3 position {
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}
		public Vector3 eulerAngles {
			get { return parent ? parent.eulerAngles + localEulerAngles : localEulerAngles; }
			set { localEulerAngles = parent ? value - parent.eulerAngles : value; }
		}
		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = eulerAngles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Keeps the local position, so the world one follows the new parent.</summary>
		public void SetParent(Transform p) {
			// Unity's one-argument SetParent keeps the world position instead.
			if (parent)
				parent.children.Remove(this);
			parent = p;
			if (p)
				p.children.Add(this);
		}
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				if (this is MonoBehaviour m && gameObject.activeInHierarchy)
					m.Message(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Runs the routine at once up to its first yield; Host resumes it.</summary>
		public void StartCoroutine(IEnumerator routine) {
			Host.Routine r = new Host.Routine { owner = this, steps = routine };
			Host.routines.Add(r);
			Host.Advance(r);
		}

		public void StartCoroutine(string methodName) {
			if (Call(methodName, null, out object routine) && routine is IEnumerator steps)
				StartCoroutine(steps);
		}

		public void StopAllCoroutines() { Host.routines.RemoveAll(r => r.owner == this); }

		public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Host.time + time)); }

		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		/// <summary>Calls a method by name, private too, as Unity sends its messages; false if there is none.</summary>
		internal bool Message(string methodName, object value = null) { return Call(methodName, value, out _); }

		bool Call(string methodName, object value, out object result) {
			result = null;
			(Type, string) key = (GetType(), methodName);
			if (!methods.TryGetValue(key, out MethodInfo[] found))
				methods[key] = found = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == methodName).ToArray();
			MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1)) ?? found.FirstOrDefault();
			if (method == null)
				return false;
			try {
				result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
