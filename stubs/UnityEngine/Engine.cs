// Stand-in for the engine: time, input, saved preferences, scene loading and the frame loop that
// runs the scripts' messages, coroutines, physics and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum KeyCode
	{
		/// <summary>
		/// Only these eight keys exist in this stub, unlike Unity's KeyCode, which has many more,
		/// so Program rejects any other key name.
		/// </summary>
		Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, Delete
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1;
		public static float time { get { return (float)now; } }
		/// <summary>
		/// Here deltaTime is always the fixed step times timeScale, in Update as well as in
		/// FixedUpdate, whereas Unity's Update sees the real frame time.
		/// </summary>
		public static float deltaTime { get { return Engine.step * timeScale; } }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		// only on the first frame a key is held
		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}
	}

	// kept in a plain file; PLAYERPREFS_FILE moves it
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loaded;

		static string path
		{
			get
			{
				return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "playerprefs.txt");
			}
		}

		static Dictionary<string, string> Values()
		{
			if (loaded != path)
			{
				loaded = path;
				values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
			return values;
		}

		static void Set(string key, string value)
		{
			if (Values().GetValueOrDefault(key) != value)
			{
				values[key] = value;
				// Every changed value is written to the file at once, whereas Unity keeps changes
				// in memory until PlayerPrefs.Save or the application quits.
				Save();
			}
		}

		static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key)
		{
			return int.TryParse(GetString(key), out int i) ? i : 0;
		}

		public static string GetString(string key)
		{
			return Values().GetValueOrDefault(key, "");
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString());
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static void DeleteAll()
		{
			Values().Clear();
			Save();
		}
	}

	public static class Application
	{
		// the scene is built at the frame's end
		public static void LoadLevel(string name)
		{
			Engine.nextScene = name;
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

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double at;
		internal int frame;
		internal bool done;
	}

	// what the host and the tests use to load scenes and run frames
	public static class Engine
	{
		public const float step = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(GameObject go, double at)> doomed = new List<(GameObject, double)>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invoke> invokes = new List<Invoke>();
		internal static string nextScene;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static int frame;

		internal class Invoke
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double at;
			internal float rate;
		}

		// every live, active object
		public static IEnumerable<GameObject> Live()
		{
			return objects.Where(g => g.activeInHierarchy);
		}

		// a template the scene keeps out of play
		public static GameObject Prefab(GameObject go)
		{
			var tree = go.Tree().ToHashSet();
			objects.RemoveAll(tree.Contains);
			return go;
		}

		static void Send(Behaviour b, string message, params object[] args)
		{
			// looked up once for each type
			if (!messages.TryGetValue((b.GetType(), message), out MethodInfo m))
			{
				m = messages[(b.GetType(), message)] = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			try
			{
				m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		static bool Runs(Behaviour b)
		{
			return !b.gameObject.destroyed && b.gameObject.activeInHierarchy && b.enabled;
		}

		// Awake on the active behaviours below go that have not had it
		internal static void Awaken(GameObject go)
		{
			foreach (var b in go.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList())
			{
				if (!b.awoken && b.gameObject.activeInHierarchy)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
			}
		}

		// OnDisable, and the coroutines and invokes of go's behaviours end
		internal static void Disable(GameObject go)
		{
			foreach (var b in go.components.OfType<Behaviour>())
			{
				Stop(c => (object)c.owner == b);
				invokes.RemoveAll(i => i.owner == (object)b);
				if (b.awoken)
				{
					Send(b, "OnDisable");
				}
			}
		}

		internal static void Stop(Predicate<Coroutine> which)
		{
			foreach (var c in coroutines.Where(c => which(c)))
			{
				c.done = true;
			}
			coroutines.RemoveAll(which);
		}

		// runs a coroutine up to its next yield
		internal static void Resume(Coroutine c)
		{
			if (!c.routine.MoveNext())
			{
				Stop(x => x == c);
				return;
			}
			c.frame = frame;
			c.at = Time.now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
		}

		// as at the program's start: no time passed, no key held
		public static void Reset()
		{
			Time.now = 0;
			Time.timeScale = 1;
			Input.held.Clear();
		}

		// builds the registered scene at once, in place of the current one
		public static void Load(string name)
		{
			nextScene = null;
			foreach (var go in objects.ToList())
			{
				Kill(go);
			}
			objects.Clear();
			doomed.Clear();
			coroutines.Clear();
			invokes.Clear();
			touching.Clear();
			SceneManager.scenes[name]();
			foreach (var go in objects.Where(g => g.transform.parent == null).ToList())
			{
				Awaken(go);
			}
			SceneManager.Loaded(name);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			go.transform.parent?.children.Remove(go.transform);
			foreach (var g in go.Tree().ToList())
			{
				bool wasActive = g.activeInHierarchy;
				g.destroyed = true;
				objects.Remove(g);
				if (wasActive)
				{
					Disable(g);
				}
				foreach (var b in g.components.OfType<Behaviour>().Where(b => b.awoken))
				{
					Send(b, "OnDestroy");
				}
			}
		}

		// one frame of 0.02 s game time times Time.timeScale, with these keys held
		public static void Frame(params KeyCode[] keys)
		{
			Input.down = keys.Where(k => !Input.held.Contains(k)).ToHashSet();
			Input.held = keys.ToHashSet();
			frame++;
			Time.now += step * Time.timeScale;
			var live = Live().SelectMany(g => g.components.OfType<Behaviour>()).ToList();
			foreach (var b in live.Where(b => !b.started))
			{
				if (Runs(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			live.RemoveAll(b => !b.started);
			if (Time.timeScale != 0)
			{
				foreach (var b in live.Where(Runs).ToList())
				{
					// Exactly one FixedUpdate runs per frame here, whereas Unity may run none or
					// several per rendered frame.
					Send(b, "FixedUpdate");
				}
				Physics();
			}
			foreach (var b in live.Where(Runs).ToList())
			{
				Send(b, "Update");
			}
			foreach (var c in coroutines.ToList())
			{
				if (!c.done && c.frame < frame && Time.now >= c.at - 1e-6)
				{
					Resume(c);
				}
			}
			foreach (var i in invokes.ToList())
			{
				if (Time.now >= i.at - 1e-6 && invokes.Contains(i))
				{
					i.at += i.rate;
					Send(i.owner, i.method);
				}
			}
			var due = doomed.Where(d => Time.now >= d.at - 1e-6).ToList();
			doomed.RemoveAll(due.Contains);
			foreach (var d in due)
			{
				Kill(d.go);
			}
			if (nextScene != null)
			{
				Load(nextScene);
			}
		}

		static void Physics()
		{
			foreach (var body in Live().Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null))
			{
				body.velocity = body.velocity + body.force * step;
				body.force = new Vector3();
				body.transform.position = body.transform.position + body.velocity * step;
				float spin = body.angularVelocity.magnitude;
				if (spin > 0)
				{
					body.transform.rotation = Quaternion.Axis(body.angularVelocity * (1 / spin), spin * step * 180 / MathF.PI) * body.transform.rotation;
				}
			}
			var colliders = Live().Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList();
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					var pair = (colliders[i], colliders[j]);
					if (Overlap(colliders[i], colliders[j]))
					{
						now.Add(pair);
						if (!touching.Remove(pair))
						{
							entered.Add(pair);
						}
					}
				}
			}
			var left = touching.ToList();
			touching = now;
			foreach (var (a, b) in entered)
			{
				// Trigger messages go to any overlapping pair of colliders, without Unity's need
				// for a Rigidbody and a collider marked as a trigger.
				Trigger("OnTriggerEnter", a, b);
			}
			foreach (var (a, b) in left)
			{
				Trigger("OnTriggerExit", a, b);
			}
		}

		static void Trigger(string message, Collider a, Collider b)
		{
			if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && !a.gameObject.destroyed && !b.gameObject.destroyed)
			{
				foreach (var x in a.gameObject.components.OfType<Behaviour>().ToList())
				{
					Send(x, message, b);
				}
				foreach (var y in b.gameObject.components.OfType<Behaviour>().ToList())
				{
					Send(y, message, a);
				}
			}
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a.size.x > 0 && b.size.x > 0)
			{
				return Math.Abs(a.transform.position.x - b.transform.position.x) * 2 < a.size.x + b.size.x
					&& Math.Abs(a.transform.position.y - b.transform.position.y) * 2 < a.size.y + b.size.y
					&& Math.Abs(a.transform.position.z - b.transform.position.z) * 2 < a.size.z + b.size.z;
			}
			if (a.size.x > 0)
			{
				return Overlap(b, a);
			}
			Vector3 p = b.transform.position, c = a.transform.position;
			if (b.size.x > 0)
			{
				// the nearest point of the box
				p = new Vector3(Math.Clamp(c.x, p.x - b.size.x / 2, p.x + b.size.x / 2), Math.Clamp(c.y, p.y - b.size.y / 2, p.y + b.size.y / 2), Math.Clamp(c.z, p.z - b.size.z / 2, p.z + b.size.z / 2));
				return (p - c).magnitude < a.radius;
			}
			return (p - c).magnitude < a.radius + b.radius;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// the scenes the host registers, by name
	public static class SceneManager
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static event Action<string> sceneLoaded;

		internal static void Loaded(string name)
		{
			sceneLoaded?.Invoke(name);
		}
	}
}
