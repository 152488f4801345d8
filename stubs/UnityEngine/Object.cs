// Plain stand-in for the Unity engine, a host that is not rebuilt: objects, components and their
// messages, as the game's scripts rely on them (shared/engine.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// A destroyed object equals null, as in the engine.
		/// </summary>
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull == bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return o != null;
		}

		public override bool Equals (object other)
		{
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode ()
		{
			return RuntimeHelpers.GetHashCode (this);
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().FullName + ")";
		}

		public static void Destroy (Object obj)
		{
			if ((object)obj != null)
				Host.pendingDestroys.Add (obj);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			// Marks the root as kept even when a child is passed, whereas Unity acts only on root
			// objects and warns for others.
			go.Root ().kept = true;
		}

		public static Object Instantiate (Object original)
		{
			// Only a GameObject can be cloned here, and a component as original fails the cast.
			// Unity would clone the component's object and return the copied component.
			GameObject go = (GameObject)original;
			return Host.Clone (go, go.transform.position);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation argument is ignored, whereas Unity applies it to the clone.
			return Host.Clone ((GameObject)original, position);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal bool prefab;
		internal bool kept;
		internal readonly List<Component> components = new List<Component> ();
		readonly Transform ownTransform;

		public GameObject (string name) : this (name, false)
		{
		}

		internal GameObject (string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			ownTransform = new Transform ();
			Attach (ownTransform);
			if (!prefab)
				Host.objects.Add (this);
		}

		public Transform transform {
			get { return ownTransform; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal GameObject Root ()
		{
			return transform.parent == null ? this : transform.parent.gameObject.Root ();
		}

		internal void Attach (Component component)
		{
			component.owner = this;
			components.Add (component);
		}

		/// <summary>
		/// Calls OnEnable or OnDisable, and Awake the first time, on what this shows or hides.
		/// </summary>
		public void SetActive (bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (!prefab && !Host.building && was != activeInHierarchy)
				ActiveChanged (value);
		}

		void ActiveChanged (bool nowActive)
		{
			foreach (Behaviour b in components.OfType<Behaviour> ().ToList ()) {
				if (nowActive)
					Host.Wake (b);
				else if (b.awoken && b.enabled)
					Host.Send (b, "OnDisable");
			}
			foreach (Transform child in transform.children.ToList ())
				if (child.gameObject.active)
					child.gameObject.ActiveChanged (nowActive);
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (c => type.IsInstanceOfType (c));
		}

		public Component GetComponent (string type)
		{
			return components.FirstOrDefault (c => c.GetType ().Name == type);
		}

		public T AddComponent<T> () where T : Component
		{
			T component = (T)Host.Create (typeof (T));
			Attach (component);
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null && !prefab && !Host.building && activeInHierarchy)
				Host.Wake (behaviour);
			return component;
		}

		public static GameObject Find (string name)
		{
			return Host.Live ().FirstOrDefault (go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// A tag that is not defined gives null in this stub, whereas Unity throws.
			return Host.Live ().FirstOrDefault (go => go.tag == tag);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public override string name {
			get { return owner == null ? base.name : owner.name; }
			set { if (owner == null) base.name = value; else owner.name = value; }
		}

		public T GetComponent<T> ()
		{
			return owner.GetComponent<T> ();
		}

		public Component GetComponent (Type type)
		{
			return owner.GetComponent (type);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
		}

		/// <summary>
		/// Keeps the world position, as the engine's default does.
		/// </summary>
		public void SetParent (Transform newParent)
		{
			Vector3 world = position;
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add (this);
			position = world;
		}
	}

	public class RectTransform : Transform
	{
	}

	public class Behaviour : Component
	{
		// Kept as "disabled" so that a component made without its constructor starts enabled.
		bool disabled;
		internal bool awoken;
		internal bool started;

		public bool enabled {
			get { return !disabled; }
			set {
				if (value == enabled)
					return;
				disabled = !value;
				if (awoken && owner != null && !owner.prefab && owner.activeInHierarchy)
					Host.Send (this, value ? "OnEnable" : "OnDisable");
			}
		}

		internal void CopyEnabled (Behaviour from)
		{
			disabled = from.disabled;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Calls the method by name after time seconds of game time, private ones too, even when this
		/// behaviour is disabled.
		/// </summary>
		public void Invoke (string methodName, float time)
		{
			Host.invokes.Add (new Host.Invocation { owner = this, method = methodName, due = Time.time + time });
		}

		/// <summary>
		/// Runs the routine to its first yield at once.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Host.Routine r = new Host.Routine { owner = this, body = routine };
			Host.routines.Add (r);
			Host.Step (r);
		}
	}

	public sealed class HideInInspector : Attribute
	{
	}
}
