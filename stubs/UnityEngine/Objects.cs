// Stand-in for the Unity engine: Object, GameObject, components, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Imitates Unity objects: a destroyed object compares equal to null, and components live in a
	/// per-GameObject list. Life-cycle messages run through the host loop as objects become live,
	/// meaning active, not a prefab and not still being built.
	/// </summary>
	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string ownName = "";

		public virtual string name { get { return ownName; } set { ownName = value; } }

		public static bool operator == (Object a, Object b) {
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) {
			if (o != null && !(o is Object)) return false;
			return this == (Object) o;
		}
		internal Object Clone () { return (Object) MemberwiseClone (); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }
		public override string ToString () { return destroyed ? "null" : name + " (" + GetType ().FullName + ")"; }

		public static void Destroy (Object o) { Runtime.Destroy (o); }
		public static void DontDestroyOnLoad (Object o) {
			GameObject g = o as GameObject ?? (o is Component c ? c.gameObject : null);
			// Marks the root of whatever hierarchy the object is in; Unity instead accepts only
			// root objects and logs a warning for a child.
			if (g != null) g.transform.root.gameObject.keep = true;
		}
		public static T Instantiate<T> (T original) where T : Object { return (T) Runtime.Instantiate (original, null, false); }
		public static T Instantiate<T> (T original, Transform parent) where T : Object { return (T) Runtime.Instantiate (original, parent, false); }
		public static Object Instantiate (Object original) { return Runtime.Instantiate (original, null, false); }
		/// <summary>
		/// Only components are searched, so asking for GameObject finds nothing, whereas Unity
		/// returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T> () where T : Object { return Runtime.LiveComponents ().OfType<T> ().ToArray (); }
		public static T FindObjectOfType<T> () where T : Object { return Runtime.LiveComponents ().OfType<T> ().FirstOrDefault (); }
	}

	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool active = true, keep, prefab;
		[NonSerialized] readonly RectTransform tr;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name) {
			this.name = name;
			tr = new RectTransform ();
			tr.go = this;
			components.Add (tr);
			Runtime.objects.Add (this);
			Runtime.building?.Add (this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		internal bool IsPrefab { get { return prefab || (tr.parent != null && tr.parent.gameObject.IsPrefab); } }
		internal bool Live { get { return !destroyed && activeInHierarchy && !IsPrefab && !Runtime.Deferred (this); } }

		public void SetActive (bool value) {
			if (active == value || destroyed) return;
			bool was = Live;
			active = value;
			bool now = Live;
			if (!was && now) Runtime.Activate (this);
			else if (was && !now) Runtime.Deactivate (this);
		}

		public T AddComponent<T> () where T : Component { return (T) AddComponent (typeof (T)); }
		public Component AddComponent (Type type) {
			if (typeof (Transform).IsAssignableFrom (type)) return tr;
			foreach (RequireComponent rc in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (rc.m_Type0) == null) AddComponent (rc.m_Type0);
			Component c = (Component) Activator.CreateInstance (type, true);
			c.go = this;
			components.Add (c);
			if (Live && c is MonoBehaviour m) Runtime.Wake (m);
			return c;
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault (c => !c.destroyed && type.IsInstanceOfType (c));
		}
		public T GetComponent<T> () { return (T) (object) GetComponent (typeof (T)); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) {
			List<T> list = new List<T> ();
			Collect (tr, includeInactive, list);
			return list.ToArray ();
		}
		static void Collect<T> (Transform t, bool inactive, List<T> list) {
			if (!inactive && !t.gameObject.activeInHierarchy) return;
			list.AddRange (t.gameObject.components.Where (c => !c.destroyed).OfType<T> ());
			foreach (Transform c in t.children) Collect (c, inactive, list);
		}
		public T GetComponentInParent<T> () {
			for (Transform t = tr; t != null; t = t.parent) {
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) return c;
			}
			return default (T);
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Component GetComponent (Type type) { return go.GetComponent (type); }
		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public T GetComponentInParent<T> () { return go.GetComponentInParent<T> (); }
	}

	public class Behaviour : Component {
		bool en = true;

		public bool enabled {
			get { return en; }
			set {
				if (en == value) return;
				en = value;
				if (this is MonoBehaviour m && go.Live) {
					if (value) Runtime.Wake (m); else Runtime.Disable (m);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, onEnabled, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Runtime.StartCoroutine (this, routine, null); }
		public Coroutine StartCoroutine (string methodName) {
			// A name with no matching parameterless method throws here, where Unity logs an error
			// that the coroutine couldn't be started.
			IEnumerator e = (IEnumerator) Runtime.FindMethod (GetType (), methodName, 0).Invoke (this, null);
			return Runtime.StartCoroutine (this, e, methodName);
		}
		public void StopCoroutine (string methodName) { Runtime.StopCoroutines (this, c => c.methodName == methodName); }
		public void StopCoroutine (Coroutine routine) { Runtime.StopCoroutines (this, c => c == routine); }
		public void Invoke (string methodName, float time) { Runtime.invokes.Add (new Runtime.Invocation { owner = this, method = methodName, due = Time.time + time }); }
		public void CancelInvoke (string methodName) { Runtime.invokes.RemoveAll (i => i.owner == (object) this && i.method == methodName); }
		public void CancelInvoke () { Runtime.invokes.RemoveAll (i => i.owner == (object) this); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext () { return keepWaiting; }
		public void Reset () { }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string methodName;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal object waitingFor;
		internal int sinceFrame;
		internal float sinceTime;
		internal bool done, atEnd;
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute {
		public readonly string header;
		public HeaderAttribute (string header) { this.header = header; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class TooltipAttribute : Attribute {
		public readonly string tooltip;
		public TooltipAttribute (string tooltip) { this.tooltip = tooltip; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
