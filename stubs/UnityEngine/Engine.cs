// Stand-in for the Unity engine: objects, components, the player loop, timers and levels.
// No physics, rendering or sound: contacts and input reach the scripts as messages from the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// Unlike Unity, == is not overloaded, so a destroyed object is still unequal to null; only
		/// the bool conversion sees it as gone.
		/// </summary>
		internal bool destroyed;

		// A destroyed object counts as false, as in Unity.
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (var c in original.components)
				copy.components.Add(c.CopyTo(copy));
			PlayerLoop.Wake(copy);
			return copy;
		}

		// The object goes at the end of the frame, or t seconds of scaled time later.
		public static void Destroy(GameObject obj, float t = 0)
		{
			if (!obj)
				return;
			if (t > 0)
				PlayerLoop.timers.Add(new PlayerLoop.Timer { due = PlayerLoop.time + t, action = () => PlayerLoop.doomed.Add(obj) });
			else
				PlayerLoop.doomed.Add(obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			PlayerLoop.scene.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		/// <summary>
		/// Only the flag changes: Unity wakes scripts on activation at once, this stub at the next
		/// frame.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			// Unity calls Awake during AddComponent on an active object; here it waits for the
			// next frame.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		// Calls the method on the object's scripts; a UI control bound to a property calls its setter.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var b in GetComponents<MonoBehaviour>())
				received |= PlayerLoop.Call(b, methodName, value) || PlayerLoop.Call(b, "set_" + methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);
		public static GameObject Find(string name) => PlayerLoop.scene.FirstOrDefault(g => g.activeSelf && g.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour b)
				b.awoken = b.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			PlayerLoop.timers.Add(new PlayerLoop.Timer { owner = this, method = methodName, due = PlayerLoop.time + time, rate = repeatRate, action = () => PlayerLoop.Call(this, methodName) });

		public void CancelInvoke(string methodName) => PlayerLoop.timers.RemoveAll(t => t.owner == this && t.method == methodName);

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		readonly List<Transform> children = new List<Transform>();

		public int childCount => children.Count;
		/// <summary>
		/// Unlike Unity, the child gets no parent link or relative position and is not taken from
		/// an earlier parent.
		/// </summary>
		public void SetParent(Transform parent) => parent.children.Add(this);

		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
		public void Rotate(float x, float y, float z) => rotation.eulerAngles += new Vector3(x, y, z);

		public void LookAt(Vector3 target)
		{
			var d = target - position;
			rotation.eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	public static class Time
	{
		internal static float frameTime;
		public static float timeScale = 1;
		public static float smoothDeltaTime => frameTime * timeScale;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class AsyncOperation
	{
		public float progress;
		internal int level;
	}

	public static class Application
	{
		// The levels in build order, as the host registers them: a name and what builds its objects.
		public static (string name, Action build)[] levels;
		public static string loadedLevelName;

		public static void LoadLevel(int index) => PlayerLoop.Load(index);
		/// <summary>
		/// Progress rises a fixed 0.25 a frame instead of with real loading; the load happens once
		/// it reaches 1.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(int index) => PlayerLoop.loading = new AsyncOperation { level = index };
	}

	// The frames that Unity runs; the host calls Frame once a frame.
	public static class PlayerLoop
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
			public Action action;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static float time;
		internal static AsyncOperation loading;

		internal static void Load(int index)
		{
			foreach (var g in scene)
				g.destroyed = true;
			scene.Clear();
			timers.Clear();
			doomed.Clear();
			loading = null;
			Application.loadedLevelName = Application.levels[index].name;
			Application.levels[index].build();
			foreach (var g in scene.ToList())
				Wake(g);
		}

		internal static void Wake(GameObject g)
		{
			if (g.activeSelf)
				foreach (var b in g.GetComponents<MonoBehaviour>().Where(b => !b.awoken))
				{
					b.awoken = true;
					Call(b, "Awake");
				}
		}

		internal static bool Call(MonoBehaviour b, string method, object arg = null)
		{
			var m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			// As in Unity, a script's exception is logged and the frame goes on.
			try
			{
				m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
			return m != null;
		}

		public static void Frame(float deltaTime)
		{
			Time.frameTime = deltaTime;
			time += Time.smoothDeltaTime;
			var objects = scene.ToList();
			foreach (var g in objects)
				Wake(g);
			foreach (var b in Scripts(objects).Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in Scripts(objects).Where(b => b.started))
				Call(b, "Update");
			foreach (var t in timers.Where(t => t.due <= time).OrderBy(t => t.due).ToList())
				if (timers.Contains(t))
				{
					if (t.rate > 0)
						t.due += t.rate;
					else
						timers.Remove(t);
					t.action();
				}
			foreach (var g in doomed)
			{
				g.destroyed = true;
				scene.Remove(g);
				timers.RemoveAll(t => t.owner?.gameObject == g);
			}
			doomed.Clear();
			if (loading != null && (loading.progress += 0.25f) >= 1)
				Load(loading.level);
		}

		static IEnumerable<MonoBehaviour> Scripts(List<GameObject> objects) =>
			objects.Where(g => g.activeSelf && !g.destroyed).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled && b.awoken);
	}
}
