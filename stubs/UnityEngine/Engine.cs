// Stand-in for the Unity engine, not Unity: game objects, components and the player loop that the game's scripts rely on.
// The host (the example, the tests) lays out each scene's objects through Engine.LayOut and runs the frames with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string name;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// an active object of that name, or null
		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	// no rotation: world position = parent's world position + parent's world scale times the local position
	public class Transform : Component
	{
		Transform parent_t;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 lossyScale => parent_t == null ? localScale : Vector3.Scale(parent_t.lossyScale, localScale);
		public Vector3 forward => Vector3.forward;

		public Vector3 position
		{
			get => parent_t == null ? localPosition : parent_t.position + Vector3.Scale(parent_t.lossyScale, localPosition);
			set => localPosition = parent_t == null ? value : Vector3.Unscale(value - parent_t.position, parent_t.lossyScale);
		}

		// keeps the world position and scale, as in Unity
		public Transform parent
		{
			get => parent_t;
			set
			{
				Vector3 world = position;
				Vector3 scale = lossyScale;
				parent_t?.children.Remove(this);
				parent_t = value;
				parent_t?.children.Add(this);
				localScale = parent_t == null ? scale : Vector3.Unscale(scale, parent_t.lossyScale);
				position = world;
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(new Engine.Routine { owner = this, routine = routine });
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Routine { owner = this, method = methodName, wake = Engine.clock + time, frame = Engine.frame + 1 });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// The player loop. One frame is a fixed step of 0.02 s: Start on behaviours not yet started, FixedUpdate, trigger contacts,
	// Update, then the due coroutines and invokes; a scene asked for with SceneManager.LoadScene is loaded at the end of the frame.
	public static class Engine
	{
		public const float step = 0.02f;
		internal static double clock, level_start;
		internal static long frame;
		internal static string scene = "", next_scene;
		internal static List<Routine> routines = new List<Routine>(), invokes = new List<Routine>();
		internal static List<(Collider, Collider)> contacts = new List<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// the build list of scenes, in order (buildIndex)
		public static List<string> scenes = new List<string>();
		// lays out the objects of the scene of that name; called on every scene load
		public static Action<string> LayOut;
		// what the player would notice, in order: "anim <object> <state>", "sound <object>"
		public static List<string> Log = new List<string>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public double wake;
			public long frame;
		}

		// a tap at that screen point, seen by Input during the next frame
		public static void Tap(Vector3 screen_point)
		{
			Input.mousePosition = screen_point;
			Input.mouse_down = true;
		}

		public static void Key(KeyCode key)
		{
			Input.key_down = key;
		}

		public static void Frame()
		{
			frame++;
			clock += step;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				Send(b, "FixedUpdate");
			}
			Triggers();
			foreach (MonoBehaviour b in Behaviours())
			{
				Send(b, "Update");
			}
			foreach (Routine r in routines.ToList())
			{
				if (Due(r) && routines.Remove(r))
				{
					Run(r);
				}
			}
			foreach (Routine r in invokes.ToList())
			{
				if (Due(r) && invokes.Remove(r))
				{
					Send(r.owner, r.method);
				}
			}
			Input.mouse_down = false;
			Input.key_down = null;
			if (next_scene != null)
			{
				Load();
			}
		}

		// runs a routine up to its next yield
		internal static void Run(Routine r)
		{
			if (r.routine.MoveNext())
			{
				r.wake = clock + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
				r.frame = frame + 1;
				routines.Add(r);
			}
		}

		static bool Due(Routine r)
		{
			return frame >= r.frame && clock >= r.wake - 1e-6;
		}

		// the host's start: the scene is loaded at once
		public static void Open(string scene)
		{
			next_scene = scene;
			Load();
		}

		static void Load()
		{
			GameObject.all.Clear();
			routines.Clear();
			invokes.Clear();
			contacts.Clear();
			scene = next_scene;
			next_scene = null;
			level_start = clock;
			LayOut(scene);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		// calls the method of that name, public or private, if the behaviour has one
		static void Send(MonoBehaviour b, string message, params object[] args)
		{
			if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
			{
				method = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				messages[(b.GetType(), message)] = method;
			}
			try
			{
				method?.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		static bool Live(Collider c)
		{
			return c.enabled && c.gameObject.activeInHierarchy;
		}

		static bool Overlap(Collider a, Collider b)
		{
			float reach = a.radius + b.radius;
			return (a.transform.position - b.transform.position).sqrMagnitude < reach * reach;
		}

		// colliders that begin to overlap send OnTriggerEnter to the behaviours of both objects, and OnTriggerExit when they part
		static void Triggers()
		{
			foreach ((Collider a, Collider b) in contacts.ToList())
			{
				if (!Live(a) || !Live(b))
				{
					contacts.Remove((a, b));
				}
				else if (!Overlap(a, b))
				{
					contacts.Remove((a, b));
					Contact("OnTriggerExit", a, b);
				}
			}
			List<Collider> colliders = GameObject.all.SelectMany(g => g.components.OfType<Collider>()).Where(Live).ToList();
			List<Vector3> at = colliders.Select(c => c.transform.position).ToList();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					float reach = a.radius + b.radius;
					if ((at[i] - at[j]).sqrMagnitude < reach * reach && Live(a) && Live(b) && Overlap(a, b) && !contacts.Contains((a, b)))
					{
						contacts.Add((a, b));
						Contact("OnTriggerEnter", a, b);
					}
				}
			}
		}

		static void Contact(string message, Collider a, Collider b)
		{
			foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList())
			{
				Send(m, message, b);
			}
			foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList())
			{
				Send(m, message, a);
			}
		}
	}
}
