// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with Instantiate, Destroy, Find and messages. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string mName;
		internal bool destroyed;
		public virtual string name { get => mName; set => mName = value; }
		internal virtual bool dead => destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.dead, bn = b is null || b.dead;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override string ToString() => name;

		/// <summary>
		/// Only a GameObject can be passed here, and any other original fails the cast. Unity also
		/// accepts a component, copies its object and returns the copied component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)(Object)Engine.Clone((GameObject)(Object)original, (position, rotation));
		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, prefab, kept;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && !transform.root.gameObject.prefab;
		/// <summary>
		/// This only sets the flag. Unlike Unity, no OnEnable or OnDisable runs, and on a first
		/// activation the object's MonoBehaviours get Awake at the next Engine.Frame instead of at
		/// once.
		/// </summary>
		public void SetActive(bool value) => active = value;

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			if (!Engine.building && inScene && activeInHierarchy)
				Engine.Awake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var c in components)
				if (!c.destroyed && c is T t)
					return t;
			return null;
		}

		/// <summary>Calls the method on every script of this object that has it, as the engine's messages do.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is silently skipped here, unlike Unity's default, which
			// logs an error when nothing receives the message.
			foreach (var c in components.ToArray())
				if (!c.dead)
					Engine.Call(c, methodName, value);
		}

		/// <summary>An active scene object by name, or with "/" a path down from a root object.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (var go in Engine.objects)
			{
				if (!go.inScene || !go.activeInHierarchy || go.name != path[path.Length - 1])
					continue;
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == path[i - 1]) { t = t.parent; i--; }
				if (path.Length == 1 || (i == 0 && t.parent is null))
					return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		internal override bool dead => destroyed || gameObject.destroyed;
		internal bool awoken, started;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal int resumeFrame;
		internal double wakeAt;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = this };
			if (Engine.Advance(co))
				Engine.coroutines.Add(co);
			return co;
		}
	}

	public class Transform : Component
	{
		Vector3 mLocalPosition;
		Quaternion mLocalRotation = Quaternion.identity;
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get => mParent;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform value)
		{
			mParent?.children.Remove(this);
			mParent = value;
			value?.children.Add(this);
		}

		internal Transform root => mParent is null ? this : mParent.root;
		public Vector3 localPosition { get => mLocalPosition; set => mLocalPosition = value; }
		public Quaternion localRotation { get => mLocalRotation; set => mLocalRotation = value.normalized; }

		public Vector3 position
		{
			// Scale is ignored here: under a parent scaled 2, a local (1, 0, 0) lies 1 unit from
			// the parent, where Unity puts it 2 units away.
			get => mParent is null ? mLocalPosition : mParent.position + mParent.rotation * mLocalPosition;
			set => mLocalPosition = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position);
		}

		public Quaternion rotation
		{
			get => mParent is null ? mLocalRotation : mParent.rotation * mLocalRotation;
			set => localRotation = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * value.normalized;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => mLocalRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public void Rotate(Vector3 eulers) => localRotation = mLocalRotation * Quaternion.Euler(eulers);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// This matches direct children by name only; Unity's Find also takes a path such as
		/// "Model/ShowCar".
		/// </summary>
		public Transform Find(string n) => children.Find(c => c.name == n);
	}
}
