// Plain stand-in for the Unity engine: the world, the frame loop and the few host-side calls that
// the example and the tests make (build a scene, make a prefab, set input, run frames, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int steppedFrame;
		}

		public const float frameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> pendingDestroys = new List<Object> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static readonly List<string> gui = new List<string> ();
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static bool building;
		internal static int pendingScene = -1;
		internal static int frame;

		/// <summary>
		/// Set by Application.Quit: the host's run ends.
		/// </summary>
		public static bool quit { get; internal set; }

		/// <summary>
		/// What GUI.Box and GUI.Label drew in the last frame.
		/// </summary>
		public static IReadOnlyList<string> drawn {
			get { return gui; }
		}

		/// <summary>
		/// Active objects of the scene, prefabs left out, in the order they were made.
		/// </summary>
		public static List<GameObject> Live ()
		{
			return objects.Where (go => !go.destroyed && go.activeInHierarchy).ToList ();
		}

		/// <summary>
		/// A prefab: an object outside the scene, never found, updated, collided or shown.
		/// </summary>
		public static GameObject MakePrefab (string name)
		{
			return new GameObject (name, true);
		}

		public static void SetAxis (string axis, float value)
		{
			axes[axis] = value;
		}

		public static void RunSeconds (float seconds)
		{
			RunFrames ((int)Math.Round (seconds / frameTime));
		}

		public static void RunFrames (int count)
		{
			for (int i = 0; i < count && !quit; i++)
				Frame ();
		}

		/// <summary>
		/// Empties the world, for a new run in the same process (the tests).
		/// </summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToList ())
				DestroyTree (go, false);
			pendingDestroys.Clear ();
			invokes.Clear ();
			routines.Clear ();
			axes.Clear ();
			gui.Clear ();
			touching.Clear ();
			pendingScene = -1;
			frame = 0;
			quit = false;
			Time.Reset ();
			Application.loadedLevel = 0;
			RenderSettings.ambientLight = Color.white;
		}

		static void Frame ()
		{
			frame++;
			Time.Advance ();
			List<GameObject> live = Live ();
			List<Collider2D> colliders = new List<Collider2D> ();
			foreach (GameObject go in live) {
				foreach (Component c in go.components) {
					if (c is Rigidbody2D)
						((Rigidbody2D)c).Step ();
					else if (c is Collider2D && ((Collider2D)c).enabled)
						colliders.Add ((Collider2D)c);
				}
			}
			Triggers (colliders);
			List<MonoBehaviour> behaviours = live.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour b in behaviours) {
				if (b.awoken && !b.started && b.enabled && !b.destroyed) {
					b.started = true;
					Send (b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours)
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					Send (b, "Update");
			foreach (Invocation i in invokes.Where (i => i.due <= Time.time).ToList ()) {
				invokes.Remove (i);
				if (!i.owner.destroyed)
					Send (i.owner, i.method);
			}
			// Unlike Unity, which stops coroutines when their object is deactivated, routines here
			// keep stepping while the owner's object is inactive or the behaviour is disabled.
			// Only destruction removes them.
			foreach (Routine r in routines.ToList ())
				if (r.steppedFrame < frame && r.resumeAt <= Time.time && routines.Contains (r))
					Step (r);
			gui.Clear ();
			foreach (MonoBehaviour b in Live ().SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ())
				if (b.enabled && b.awoken)
					Send (b, "OnGUI");
			DestroyPending ();
			axes.Clear ();
			if (pendingScene >= 0) {
				int scene = pendingScene;
				pendingScene = -1;
				LoadNow (scene);
			}
		}

		static void Triggers (List<Collider2D> colliders)
		{
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					// Unlike Unity, no Rigidbody2D is needed for trigger messages. Overlap is
					// judged only from unit boxes around the two positions, whatever the
					// collider's kind.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject)
						continue;
					Vector3 d = a.transform.position - b.transform.position;
					if (Math.Abs (d.x) >= 1f || Math.Abs (d.y) >= 1f)
						continue;
					bool wasTouching = touching.Contains ((a, b)) || touching.Contains ((b, a));
					now.Add ((a, b));
					SendPair (a, b, wasTouching ? "OnTriggerStay2D" : "OnTriggerEnter2D");
				}
			}
			foreach ((Collider2D a, Collider2D b) in touching)
				if (!now.Contains ((a, b)) && !now.Contains ((b, a)) && !a.destroyed && !b.destroyed)
					SendPair (a, b, "OnTriggerExit2D");
			touching = now;
		}

		static void SendPair (Collider2D a, Collider2D b, string message)
		{
			foreach (MonoBehaviour m in a.gameObject.GetComponents<MonoBehaviour> ())
				Send (m, message, b);
			foreach (MonoBehaviour m in b.gameObject.GetComponents<MonoBehaviour> ())
				Send (m, message, a);
		}

		internal static void Step (Routine r)
		{
			r.steppedFrame = frame;
			bool more;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				Debug.LogError (e);
				more = false;
			}
			if (!more) {
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			// Any yield other than WaitForSeconds resumes on the next frame. That includes a
			// nested routine, which Unity would wait for until it finishes.
			r.resumeAt = wait == null ? 0f : Time.time + wait.seconds;
		}

		/// <summary>
		/// Calls a message by name on a behaviour, as the engine does; an exception is logged and the
		/// frame goes on.
		/// </summary>
		internal static void Send (Behaviour target, string message, params object[] args)
		{
			MethodInfo method = Method (target.GetType (), message);
			if (method == null)
				return;
			try {
				method.Invoke (target, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}

		static MethodInfo Method (Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue ((type, name), out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && !m.IsGenericMethod && m.GetParameters ().Length <= 1);
			methods[(type, name)] = found;
			return found;
		}

		internal static void Wake (Behaviour b)
		{
			if (!b.awoken) {
				Send (b, "Awake");
				b.awoken = true;
			}
			if (b.enabled && !b.destroyed)
				Send (b, "OnEnable");
		}

		/// <summary>
		/// Makes a component, also of a type with no parameterless constructor (Symbol).
		/// </summary>
		internal static object Create (Type type)
		{
			if (type.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance (type, true);
			return RuntimeHelpers.GetUninitializedObject (type);
		}

		internal static GameObject Clone (GameObject original, Vector3 position)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject root = CopyTree (original, null, map);
			root.name = original.name + "(Clone)";
			root.transform.position = position;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields (pair.Key, pair.Value, map);
			if (root.activeInHierarchy)
				WakeTree (root);
			return root;
		}

		static GameObject CopyTree (GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (from.name);
			copy.tag = from.tag;
			copy.layer = from.layer;
			copy.active = from.active;
			copy.transform.SetParent (parent);
			copy.transform.localPosition = from.transform.localPosition;
			map[from] = copy;
			map[from.transform] = copy.transform;
			foreach (Component c in from.components.Where (c => !(c is Transform))) {
				Component made = (Component)Create (c.GetType ());
				copy.Attach (made);
				map[c] = made;
			}
			foreach (Transform child in from.transform.children)
				CopyTree (child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// Copies the fields below the engine's own bases; references to the original's own objects
		/// point at the clone's.
		/// </summary>
		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour)
				((Behaviour)to).CopyEnabled ((Behaviour)from);
			for (Type t = from.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType) {
				// Every instance field is copied, private and non-serialized ones too, whereas
				// Unity's Instantiate carries over only serialized fields.
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue (from);
					Object o = value as Object;
					Array array = value as Array;
					if ((object)o != null && map.ContainsKey (o)) {
						value = map[o];
					} else if (array != null && typeof (Object).IsAssignableFrom (array.GetType ().GetElementType ())) {
						Array copy = (Array)array.Clone ();
						for (int i = 0; i < copy.Length; i++) {
							Object element = copy.GetValue (i) as Object;
							if ((object)element != null && map.ContainsKey (element))
								copy.SetValue (map[element], i);
						}
						value = copy;
					}
					f.SetValue (to, value);
				}
			}
		}

		static void WakeTree (GameObject go)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour> ().ToList ())
				Wake (b);
			foreach (Transform child in go.transform.children.ToList ())
				if (child.gameObject.active)
					WakeTree (child.gameObject);
		}

		static void DestroyPending ()
		{
			while (pendingDestroys.Count > 0) {
				Object o = pendingDestroys[0];
				pendingDestroys.RemoveAt (0);
				if (o.destroyed)
					continue;
				if (o is GameObject) {
					DestroyTree ((GameObject)o);
				} else {
					Component c = (Component)o;
					if (c is Behaviour && ((Behaviour)c).enabled && ((Behaviour)c).awoken && c.gameObject.activeInHierarchy)
						Send ((Behaviour)c, "OnDisable");
					c.gameObject.components.Remove (c);
					MarkDestroyed (c);
				}
			}
		}

		static void DestroyTree (GameObject go, bool disable = true)
		{
			if (go.destroyed)
				return;
			if (disable && go.activeInHierarchy)
				foreach (Behaviour b in go.components.OfType<Behaviour> ())
					if (b.enabled && b.awoken)
						Send (b, "OnDisable");
			foreach (Transform child in go.transform.children.ToList ())
				DestroyTree (child.gameObject, disable);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove (go.transform);
			objects.Remove (go);
			foreach (Component c in go.components)
				MarkDestroyed (c);
			MarkDestroyed (go);
		}

		static void MarkDestroyed (Object o)
		{
			o.destroyed = true;
			invokes.RemoveAll (i => i.owner == (object)o);
			routines.RemoveAll (r => r.owner == (object)o);
		}

		/// <summary>
		/// Destroys what is not kept, builds the scene, wakes it and sends OnLevelWasLoaded.
		/// </summary>
		internal static void LoadNow (int index)
		{
			foreach (GameObject go in objects.Where (go => go.transform.parent == null && !go.kept).ToList ())
				DestroyTree (go);
			int first = objects.Count;
			building = true;
			try {
				scenes[index] ();
			} finally {
				building = false;
			}
			Application.loadedLevel = index;
			foreach (GameObject go in objects.Skip (first).Where (go => go.transform.parent == null).ToList ())
				if (go.active)
					WakeTree (go);
			foreach (MonoBehaviour b in Live ().SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ())
				if (b.awoken)
					Send (b, "OnLevelWasLoaded", index);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Host side: the builder of the scene at a build index.
		/// </summary>
		public static void AddScene (int buildIndex, Action build)
		{
			Host.scenes[buildIndex] = build;
		}

		/// <summary>
		/// Loads at the end of the frame.
		/// </summary>
		public static void LoadScene (int buildIndex)
		{
			Host.pendingScene = buildIndex;
		}
	}
}
