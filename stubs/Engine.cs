// Stand-in for the Unity engine's player loop: scenes, prefabs, copies, destroys, messages, coroutines and the
// frame. Not part of Unity's API: the host (the example, the tests) builds scenes and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;
		internal static bool building;
		internal static double time;
		internal static int frameCount;
		public static bool quit { get; internal set; }

		/// <summary>Every live object of the scene, prefabs left out.</summary>
		public static IEnumerable<GameObject> sceneObjects => objects.FindAll(o => o.inScene);

		/// <summary>A new object kept outside the scene, to instantiate from.</summary>
		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		public static void AddScene(string name, Action build) => scenes[name] = build;

		/// <summary>Forgets every object, scene, setting and input, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (var go in objects)
				go.destroyed = true;
			objects = new List<GameObject>();
			components = new List<Component>();
			coroutines = new List<Coroutine>();
			destroys = new List<(Object, double)>();
			scenes.Clear();
			pendingScene = null;
			quit = false;
			time = 0;
			frameCount = 0;
			Application.targetFrameRate = -1;
			Input.Clear(true);
			Physics.contacts.Clear();
		}

		internal static void RequestScene(string name) => pendingScene = name;

		/// <summary>Destroys every object not kept through loads and builds the named scene.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (var go in objects.ToArray())
				if (!go.transform.root.gameObject.kept && !go.destroyed)
					DestroyNow(go);
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (var c in components.ToArray())
				if (!c.awoken && !c.dead && c.gameObject.inScene && c.gameObject.activeInHierarchy)
					Awake(c);
		}

		internal static void Awake(Component c)
		{
			c.awoken = true;
			Call(c, "Awake");
		}

		internal static void Call(Component c, string name, object arg = null)
		{
			if (!(c is MonoBehaviour))
				return;
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m is null)
				return;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine($"exception in {c.GetType().Name}.{name}: {e.InnerException}");
			}
		}

		internal static GameObject Clone(GameObject original, (Vector3 position, Quaternion rotation)? place)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			copy.active = true;
			// Only public, writable instance fields of the copied scripts carry over, remapped
			// into the copy; Unity's Instantiate also copies private fields marked SerializeField.
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						if (!f.IsInitOnly)
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			if (place.HasValue)
			{
				copy.transform.position = place.Value.position;
				copy.transform.rotation = place.Value.rotation;
			}
			if (!building)
				foreach (var pair in map)
					if (pair.Value is Component c && c.gameObject.activeInHierarchy && !c.awoken && !c.dead)
						Awake(c);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				var n = (Component)Activator.CreateInstance(c.GetType());
				go.Attach(n);
				map[c] = n;
			}
			foreach (var child in source.transform.children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is null)
				return null;
			if (map.TryGetValue(value, out var mapped))
				return mapped;
			if (value is Array a)
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (value is IList l && value.GetType().IsGenericType)
			{
				var n = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in l)
					n.Add(Remap(item, map));
				return n;
			}
			return value;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!(obj is null))
				destroys.Add((obj, time + t));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (var child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				if (go.inScene)
					foreach (var c in go.components.ToArray())
						if (c.awoken)
							Call(c, "OnDestroy");
				go.destroyed = true;
				go.transform.SetParent(null);
			}
			else
			{
				if (obj is Component c && c.awoken && !c.dead)
					Call(c, "OnDestroy");
				obj.destroyed = true;
			}
		}

		internal static bool Advance(Coroutine co)
		{
			if (co.owner.dead || !co.routine.MoveNext())
				return false;
			co.resumeFrame = frameCount + 1;
			co.wakeAt = co.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
			return true;
		}

		internal static bool Live(Component c) => !c.dead && c.gameObject.inScene && c.gameObject.activeInHierarchy;

		static void Broadcast(string name)
		{
			for (int i = 0; i < components.Count; i++)
			{
				var c = components[i];
				if (c.started && Live(c) && ((Behaviour)c).enabled)
					Call(c, name);
			}
		}

		/// <summary>Runs one frame of the player loop; the host's UI events, if any, come after Update.</summary>
		public static void Frame(Action uiEvents = null)
		{
			frameCount++;
			// Each frame lasts exactly 1/targetFrameRate, or 1/30 when none is set, unlike Unity,
			// which measures the real time since the last frame.
			Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			time += Time.deltaTime;
			for (int i = 0; i < components.Count; i++)
			{
				var c = components[i];
				if (!(c is MonoBehaviour b) || b.started || !Live(c))
					continue;
				if (!c.awoken)
					Awake(c);
				if (b.enabled && Live(c))
				{
					b.started = true;
					Call(c, "Start");
				}
			}
			// FixedUpdate runs exactly once a frame here, unlike Unity, which runs it zero or more
			// times a frame on its own fixed step.
			Broadcast("FixedUpdate");
			// Rigidbodies only move by velocity times deltaTime, with no gravity, unlike Unity's
			// physics, where gravity applies by default.
			foreach (var c in components.ToArray())
				if (c is Rigidbody rb && Live(rb))
					rb.transform.position += rb.velocity * Time.deltaTime;
			Physics.Step();
			Broadcast("Update");
			uiEvents?.Invoke();
			foreach (var co in coroutines.ToArray())
				if (co.resumeFrame <= frameCount && co.wakeAt <= time + 1e-6 && !Advance(co))
					coroutines.Remove(co);
			coroutines.RemoveAll(co => co.owner.dead);
			Broadcast("LateUpdate");
			for (int i = 0; i < destroys.Count; i++)
			{
				if (destroys[i].at > time + 1e-6)
					continue;
				var obj = destroys[i].obj;
				destroys.RemoveAt(i--);
				DestroyNow(obj);
			}
			if (pendingScene != null)
				LoadScene(pendingScene);
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.dead);
			Input.Clear();
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
