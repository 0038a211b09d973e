// Stand-in for the engine: objects, components, behaviours and transforms, with the engine's null
// comparison for destroyed objects and Instantiate/Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string objectName;
		internal bool destroyed;

		internal virtual Object owner { get { return this; } }

		public string name
		{
			get { return owner.objectName; }
			set { owner.objectName = value; }
		}

		// a destroyed object equals null
		static bool Dead(Object o)
		{
			return o is null || o.owner.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return base.Equals(o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copies = new List<GameObject>();
			GameObject root = Copy((GameObject)(Object)original, null, map, copies);
			root.name = original.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			// fields that referred into the original tree point at the copy
			foreach (var b in map.Values.OfType<MonoBehaviour>())
			{
				for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(b) is Object v && map.TryGetValue(v, out Object copy))
						{
							f.SetValue(b, copy);
						}
					}
				}
			}
			Engine.objects.AddRange(copies);
			Engine.Awaken(root);
			return (T)(Object)root;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map, List<GameObject> copies)
		{
			// Every field, private ones included, is copied shallowly, so a clone shares lists and
			// arrays with its original. Unity copies only serialized fields and gives each clone
			// its own arrays and lists.
			var go = (GameObject)original.MemberwiseClone();
			go.components = new List<Component>();
			map[original] = go;
			copies.Add(go);
			foreach (var c in original.components)
			{
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				if (copy is Behaviour b)
				{
					b.awoken = b.started = false;
				}
				go.components.Add(copy);
				map[c] = copy;
			}
			go.transform = (Transform)map[original.transform];
			go.transform.parentTransform = parent;
			go.transform.children = new List<Transform>();
			parent?.children.Add(go.transform);
			foreach (var child in original.transform.children)
			{
				Copy(child.gameObject, go.transform, map, copies);
			}
			return go;
		}

		// takes effect at the end of the frame, or once the given seconds have passed
		public static void Destroy(Object obj, float seconds = 0)
		{
			// The cast means destroying a component throws InvalidCastException in this stub,
			// whereas Unity removes just that component.
			Engine.doomed.Add(((GameObject)obj, Time.now + seconds));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy
		{
			get { return active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
		}

		// this object and everything below it
		internal IEnumerable<GameObject> Tree()
		{
			return transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public void SetActive(bool value)
		{
			if (value == active)
			{
				return;
			}
			if (!value)
			{
				foreach (var go in Tree().Where(g => g.activeInHierarchy).ToList())
				{
					Engine.Disable(go);
				}
			}
			active = value;
			if (value)
			{
				// Activation sends only Awake, and only to behaviours that never had it. No
				// OnEnable is sent, unlike Unity.
				Engine.Awaken(this);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.Live().FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.Live().FirstOrDefault(g => g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Live().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override Object owner { get { return gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Here enabled is a plain field: changing it sends neither OnEnable nor OnDisable, unlike
		/// Unity.
		/// </summary>
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			Engine.Resume(c);
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			Engine.Stop(c => c == routine);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, at = Time.now + time, rate = repeatRate });
		}
	}

	// children keep their place relative to their parent
	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : parentTransform.rotation.inverse * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value.normalized : parentTransform.rotation.inverse * value.normalized; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// keeps the world position
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// about its own axes
		public void Rotate(Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.magnitude > 0)
			{
				float flat = MathF.Sqrt(d.x * d.x + d.z * d.z);
				rotation = Quaternion.Euler(-MathF.Atan2(d.y, flat) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
			}
		}
	}
}
