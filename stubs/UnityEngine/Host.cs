// Stand-in for the Unity engine: the player loop, life cycle, Instantiate, scene loading and the host's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {

	/// <summary>
	/// Simulates the engine loop in memory: the host registers scene builders and steps frames.
	/// Each frame advances time, publishes keys pressed since the last frame, loads queued scenes,
	/// calls Start then Update, fires due Invoke calls and resumes coroutines. It then destroys
	/// queued objects and resumes end-of-frame waits. Messages are looked up by reflection per
	/// type, name and argument count and cached, and exceptions they throw are logged rather than
	/// passed on.
	/// </summary>
	public static class EngineHost {
		public static void RegisterScene (string name, Action builder) {
			Runtime.scenes[name] = builder;
			if (!Runtime.sceneNames.Contains (name)) Runtime.sceneNames.Add (name);
		}

		public static void Frame (float deltaTime = 1f / 60f) { Runtime.Frame (deltaTime); }

		public static bool RunUntil (Func<bool> condition, float maxSeconds = 30f) {
			double end = Time.now + maxSeconds;
			while (!condition ()) {
				if (Time.now >= end - 1e-6) return false;
				Frame ();
			}
			return true;
		}

		public static void RunFor (float seconds) {
			double end = Time.now + seconds;
			while (Time.now < end - 1e-6) Frame ();
		}

		public static void PressKey (KeyCode key) { Input.pending.Add (key); }

		public static GameObject Prefab (string name, Transform parent = null) {
			GameObject g = new GameObject (name);
			g.prefab = true;
			if (parent != null) g.transform.SetParent (parent, false);
			return g;
		}

		public static void Pause (bool paused) {
			foreach (MonoBehaviour m in Runtime.LiveBehaviours ()) Runtime.Call (m, "OnApplicationPause", paused);
		}

		public static void Reset () {
			foreach (GameObject g in Runtime.objects.Where (o => o.transform.parent == null).ToArray ()) Runtime.DestroyNow (g);
			Runtime.objects.Clear ();
			Runtime.coroutines.Clear ();
			Runtime.invokes.Clear ();
			Runtime.doomed.Clear ();
			Runtime.scenes.Clear ();
			Runtime.sceneNames.Clear ();
			Runtime.asyncLoads.Clear ();
			Runtime.pendingLoad = null;
			Runtime.activeScene = "";
			Runtime.building = null;
			Runtime.frame = 0;
			Time.now = 0;
			Time.deltaTime = 0f;
			Input.pending.Clear ();
			Input.down.Clear ();
			PlayerPrefs.values.Clear ();
			Random.rng = new System.Random ();
			Application.quitRequested = false;
			WWW.inFlight.Clear ();
		}
	}

	static class Runtime {
		internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<Object> doomed = new List<Object> ();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static List<string> sceneNames = new List<string> ();
		internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation> ();
		internal static List<GameObject> building;
		internal static string pendingLoad, activeScene = "";
		internal static int frame;
		static bool endOfFrame;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();

		internal static bool Deferred (GameObject g) { return building != null && building.Contains (g); }

		internal static IEnumerable<Component> LiveComponents () {
			return objects.Where (g => g.Live).SelectMany (g => g.components.Where (c => !c.destroyed)).ToArray ();
		}
		internal static MonoBehaviour[] LiveBehaviours () { return LiveComponents ().OfType<MonoBehaviour> ().ToArray (); }

		internal static MethodInfo FindMethod (Type type, string name, int argc) {
			if (methods.TryGetValue ((type, name, argc), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof (MonoBehaviour); t = t.BaseType)
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == argc);
			return methods[(type, name, argc)] = found;
		}

		internal static void Call (MonoBehaviour m, string name, params object[] args) {
			MethodInfo mi = FindMethod (m.GetType (), name, args.Length);
			if (mi == null && name == "OnLevelWasLoaded") { mi = FindMethod (m.GetType (), name, 0); args = new object[0]; }
			if (mi == null) return;
			try {
				object r = mi.Invoke (m, args);
				if (r is IEnumerator e) StartCoroutine (m, e, null);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
		}

		internal static void Wake (MonoBehaviour m) {
			if (!m.awoken) { m.awoken = true; Call (m, "Awake"); }
			if (m.enabled && !m.onEnabled && !m.destroyed && m.gameObject.Live) { m.onEnabled = true; Call (m, "OnEnable"); }
		}

		internal static void Disable (MonoBehaviour m) {
			if (!m.onEnabled) return;
			m.onEnabled = false;
			Call (m, "OnDisable");
		}

		internal static void Activate (GameObject g) {
			if (!g.Live) return;
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour> ().ToArray ()) if (!m.destroyed) Wake (m);
			foreach (Transform c in g.transform.children.ToArray ()) if (c.gameObject.activeSelf) Activate (c.gameObject);
		}

		internal static void Deactivate (GameObject g) {
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour> ().ToArray ()) {
				Disable (m);
				StopCoroutines (m, c => true);
			}
			foreach (Transform c in g.transform.children.ToArray ()) if (c.gameObject.activeSelf) Deactivate (c.gameObject);
		}

		internal static void Destroy (Object o) {
			if (!(o is null)) doomed.Add (o);
		}

		internal static void DestroyNow (Object o) {
			if (o is null || o.destroyed) return;
			if (o is GameObject g) {
				foreach (Transform c in g.transform.children.ToArray ()) DestroyNow (c.gameObject);
				MonoBehaviour[] ms = g.components.OfType<MonoBehaviour> ().ToArray ();
				foreach (MonoBehaviour m in ms) Disable (m);
				foreach (MonoBehaviour m in ms) Forget (m);
				foreach (Component c in g.components) c.destroyed = true;
				if (g.transform.parentT != null) g.transform.parentT.children.Remove (g.transform);
				g.destroyed = true;
				objects.Remove (g);
			} else if (o is Transform) {
				Debug.LogError ("Destroying the transform component is not permitted.");
			} else if (o is Component c) {
				if (c is MonoBehaviour m) { Disable (m); Forget (m); }
				c.gameObject.components.Remove (c);
				c.destroyed = true;
			} else o.destroyed = true;
		}

		static void Forget (MonoBehaviour m) {
			if (m.awoken) Call (m, "OnDestroy");
			StopCoroutines (m, c => true);
			invokes.RemoveAll (i => i.owner == (object) m);
		}

		internal static Object Instantiate (Object original, Transform parent, bool worldPositionStays) {
			if (original is null || original.destroyed) throw new ArgumentException ("The Object you want to instantiate is null.");
			if (!(original is GameObject) && !(original is Component)) return original.Clone ();
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			Dictionary<object, Object> map = new Dictionary<object, Object> (ReferenceEqualityComparer.Instance);
			List<GameObject> previous = building;
			building = new List<GameObject> ();
			GameObject copy = CloneTree (source, map);
			foreach (KeyValuePair<object, Object> pair in map.ToArray ())
				if (pair.Key is Component) CopyFields ((Object) pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			Vector3 p = source.transform.position;
			Quaternion r = source.transform.rotation;
			copy.transform.SetParent (parent, false);
			if (parent == null || worldPositionStays) { copy.transform.position = p; copy.transform.rotation = r; }
			List<GameObject> created = building;
			building = previous;
			if (building != null) building.AddRange (created);
			else Activate (copy);
			return map[original];
		}

		static GameObject CloneTree (GameObject source, Dictionary<object, Object> map) {
			GameObject copy = new GameObject (source.name);
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where (c => !(c is Transform) && !c.destroyed)) {
				Component cc = (Component) Activator.CreateInstance (c.GetType (), true);
				cc.go = copy;
				copy.components.Add (cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) {
				GameObject cg = CloneTree (child.gameObject, map);
				cg.transform.parentT = copy.transform;
				copy.transform.children.Add (cg.transform);
			}
			return copy;
		}

		static readonly object Skip = new object ();

		static void CopyFields (object from, object to, Dictionary<object, Object> map) {
			bool engine = false;
			for (Type t = from.GetType (); t != null && t != typeof (object); t = t.BaseType) {
				engine = t.Assembly == typeof (Object).Assembly;
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined (typeof (NonSerializedAttribute)) || (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined (typeof (SerializeField)))))) continue;
					object v = CloneValue (f.GetValue (from), map);
					if (v != Skip) f.SetValue (to, v);
				}
			}
		}

		static object CloneValue (object v, Dictionary<object, Object> map) {
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue (o, out Object c) ? c : o;
			Type t = v.GetType ();
			if (t.IsValueType || v is string) return v;
			if (v is Array a) {
				Array copy = Array.CreateInstance (t.GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue (CloneValue (a.GetValue (i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
				IList list = (IList) Activator.CreateInstance (t);
				foreach (object item in (IList) v) list.Add (CloneValue (item, map));
				return list;
			}
			if (t.IsDefined (typeof (SerializableAttribute), false) && !typeof (Delegate).IsAssignableFrom (t) && t.Assembly != typeof (object).Assembly) {
				object copy = RuntimeHelpers.GetUninitializedObject (t);
				CopyFields (v, copy, map);
				return copy;
			}
			return Skip;
		}

		internal static Coroutine StartCoroutine (MonoBehaviour m, IEnumerator routine, string methodName) {
			if (routine == null) throw new NullReferenceException ("routine is null");
			if (m.destroyed || !m.gameObject.activeInHierarchy || m.gameObject.IsPrefab) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = m, methodName = methodName };
			c.stack.Push (routine);
			coroutines.Add (c);
			Step (c);
			return c;
		}

		internal static void StopCoroutines (MonoBehaviour m, Func<Coroutine, bool> which) {
			foreach (Coroutine c in coroutines.Where (c => c.owner == (object) m && !c.done && which (c)).ToArray ()) c.done = true;
		}

		static void Step (Coroutine c) {
			while (!c.done) {
				if (c.stack.Count == 0) { c.done = true; return; }
				IEnumerator top = c.stack.Peek ();
				bool more;
				try { more = top.MoveNext (); } catch (Exception e) { Debug.LogException (e); c.done = true; return; }
				if (c.done) return;
				if (!more) { c.stack.Pop (); continue; }
				object current = top.Current;
				if (current is IEnumerator sub && !(current is CustomYieldInstruction)) { c.stack.Push (sub); continue; }
				c.waitingFor = current;
				c.sinceFrame = frame;
				c.atEnd = endOfFrame;
				c.sinceTime = Time.time;
				return;
			}
		}

		static bool Ready (Coroutine c) {
			object w = c.waitingFor;
			if (w is WaitForEndOfFrame) return endOfFrame && !(c.atEnd && c.sinceFrame == frame);
			if (endOfFrame || c.sinceFrame >= frame) return false;
			if (w is WaitForSeconds s) return Time.now + 1e-4 >= c.sinceTime + s.seconds;
			if (w is Coroutine other) return other.done;
			if (w is CustomYieldInstruction y) return !y.keepWaiting;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		static void RunCoroutines () {
			foreach (Coroutine c in coroutines.ToArray ())
				if (!c.done && !c.owner.destroyed && Ready (c)) Step (c);
			coroutines.RemoveAll (c => c.done || c.owner.destroyed);
		}

		internal static void Frame (float dt) {
			frame++;
			Time.deltaTime = dt;
			Time.now += dt;
			Input.down = Input.pending;
			Input.pending = new HashSet<KeyCode> ();
			LoadPendingScenes ();
			foreach (MonoBehaviour m in LiveBehaviours ())
				if (!m.started && m.onEnabled && !m.destroyed) { m.started = true; Call (m, "Start"); }
			// Only Start and Update are sent each frame; unlike Unity, no FixedUpdate or
			// LateUpdate is ever called.
			foreach (MonoBehaviour m in LiveBehaviours ())
				if (m.started && m.onEnabled && !m.destroyed && m.gameObject.Live) Call (m, "Update");
			foreach (Invocation i in invokes.Where (i => i.due <= Time.now + 1e-4).ToArray ()) {
				if (!invokes.Remove (i) || i.owner.destroyed) continue;
				MethodInfo mi = FindMethod (i.owner.GetType (), i.method, 0);
				if (mi == null) Debug.LogError ("Trying to Invoke method: " + i.owner.GetType ().Name + "." + i.method + " couldn't be called.");
				else Call (i.owner, i.method);
			}
			WWW.AwaitInFlight (10000);
			RunCoroutines ();
			foreach (Object o in doomed.ToArray ()) {
				doomed.Remove (o);
				DestroyNow (o);
			}
			endOfFrame = true;
			try { RunCoroutines (); } finally { endOfFrame = false; }
			Input.down.Clear ();
		}

		static void LoadPendingScenes () {
			if (pendingLoad != null) {
				string name = pendingLoad;
				pendingLoad = null;
				LoadNow (name);
			}
			foreach (AsyncOperation op in asyncLoads.ToArray ()) {
				if (!op.allowSceneActivation) continue;
				asyncLoads.Remove (op);
				LoadNow (op.scene);
				op.isDone = true;
			}
		}

		static void LoadNow (string name) {
			if (!scenes.TryGetValue (name, out Action builder)) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject g in objects.Where (g => g.transform.parent == null && !g.keep && !g.prefab).ToArray ()) DestroyNow (g);
			MonoBehaviour[] survivors = LiveBehaviours ();
			activeScene = name;
			building = new List<GameObject> ();
			try { builder (); } catch (Exception e) { Debug.LogException (e); }
			List<GameObject> created = building;
			building = null;
			foreach (GameObject g in created) if (g.transform.parent == null || !created.Contains (g.transform.parent.gameObject)) Activate (g);
			foreach (MonoBehaviour m in survivors) if (m.onEnabled && !m.destroyed) Call (m, "OnLevelWasLoaded", sceneNames.IndexOf (name));
		}
	}
}
