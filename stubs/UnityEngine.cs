// Stand-in for the Unity engine, which is not rebuilt here: only the members that the game's scripts,
// the start and the tests call, and Engine, the small frame loop that runs the scripts as the engine would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Engine.toDestroy.Add(obj);
		}

		public static GameObject Instantiate(GameObject original)
		{
			return Engine.clone(original, original.transform.position, original.transform.localRotation);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			return Engine.clone(original, position, rotation);
		}

		/// <summary>
		/// A destroyed object equals null, as in the engine.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other) { return base.Equals(other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object shallowCopy()
		{
			return (Object)MemberwiseClone();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";

		public GameObject(string name, params Type[] componentTypes)
		{
			this.name = name;
			attach(componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			Engine.objects.Add(this);
			foreach (Type t in componentTypes.Where(t => !typeof(Transform).IsAssignableFrom(t)))
				AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			Engine.awaken(this);
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Awake runs at once when the object is active.
		/// </summary>
		public Component AddComponent(Type componentType)
		{
			Component c = attach((Component)Activator.CreateInstance(componentType));
			Engine.awaken(this);
			return c;
		}

		internal Component attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName)
		{
			Engine.message(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.message(this, methodName, value, true);
		}

		/// <summary>
		/// The first active object of that name.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}
	}

	/// <summary>
	/// The world position is the parent's position plus the local one; rotation and scale do not
	/// enter it.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		private Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return _parent is null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent is null ? value : value - _parent.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				setParent(value);
				position = world;
			}
		}

		internal void setParent(Transform p)
		{
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + translation;
		}
	}

	public class RectTransform : Transform
	{
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, -1);
		}

		/// <summary>
		/// Invokes run on scaled game time, so they wait while timeScale is 0.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Engine.Invocation { method = methodName, at = Engine.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(i => i.method == methodName);
		}
	}

	/// <summary>
	/// The engine's running part: RunFrame runs one frame, PressKey presses a key for the next one.
	/// </summary>
	public static class Engine
	{
		internal class Invocation
		{
			public string method;
			public double at;
			public float repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static double time;
		private static HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
		private static Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

		public static void PressKey(KeyCode key)
		{
			_pressed.Add(key);
		}

		/// <summary>
		/// Start for the behaviours not yet started, then FixedUpdate and the bodies (skipped while
		/// timeScale is 0), Update, the invokes that are due and the destroys.
		/// </summary>
		public static void RunFrame(float seconds)
		{
			Input.keysDown = _pressed;
			_pressed = new HashSet<KeyCode>();
			Time.deltaTime = seconds * Time.timeScale;

			_each("Start");
			if (Time.timeScale > 0)
			{
				_each("FixedUpdate");
				foreach (Rigidbody2D body in _running<Rigidbody2D>())
				{
					body.velocity = body.velocity * (1 / (1 + body.drag * Time.deltaTime));
					body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
				}
			}
			_each("Update");

			time += Time.deltaTime;
			while (true)
			{
				MonoBehaviour owner = null;
				Invocation next = null;
				foreach (MonoBehaviour b in _running<MonoBehaviour>())
					foreach (Invocation i in b.invokes.Where(i => i.at <= time && (next == null || i.at < next.at)))
					{
						owner = b;
						next = i;
					}
				if (next == null)
					break;
				if (next.repeat < 0)
					owner.invokes.Remove(next);
				else
					next.at += next.repeat;
				call(owner, next.method);
			}
			Input.keysDown.Clear();

			List<Object> destroying = toDestroy.ToList();
			toDestroy.Clear();
			foreach (Object o in destroying)
			{
				if (o is GameObject g)
				{
					g.transform.setParent(null);
					_kill(g);
				}
				else if (o is Component c)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
		}

		private static List<T> _running<T>()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();
		}

		/// <summary>
		/// Start runs once, and FixedUpdate and Update only after it.
		/// </summary>
		private static void _each(string method)
		{
			foreach (MonoBehaviour b in _running<MonoBehaviour>())
				if (!b.destroyed && b.gameObject.activeInHierarchy && b.started == (method != "Start"))
				{
					b.started |= method == "Start";
					call(b, method);
				}
		}

		private static void _kill(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Component c in g.components)
				c.destroyed = true;
			foreach (Transform child in g.transform.children.ToList())
				_kill(child.gameObject);
		}

		/// <summary>
		/// Ends the scene: every object is destroyed at once.
		/// </summary>
		internal static void clear()
		{
			foreach (GameObject g in objects.ToList())
				_kill(g);
			toDestroy.Clear();
		}

		/// <summary>
		/// Runs Awake on the behaviours of an active object, and its children, that have not had it.
		/// </summary>
		internal static void awaken(GameObject g)
		{
			if (!g.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				call(b, "Awake");
			}
			foreach (Transform child in g.transform.children.ToList())
				awaken(child.gameObject);
		}

		/// <summary>
		/// Finds the method by name on the class or a base class, whatever its access.
		/// </summary>
		private static MethodInfo _method(Type type, string name)
		{
			if (!_methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				_methods[(type, name)] = m;
			}
			return m;
		}

		internal static bool call(MonoBehaviour b, string name, object value = null, bool hasValue = false)
		{
			MethodInfo m = _method(b.GetType(), name);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				args[i] = i == 0 && hasValue ? _convert(value, ps[0].ParameterType) : ps[i].DefaultValue;
			m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}

		private static object _convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			return type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
		}

		internal static void message(GameObject g, string name, object value, bool hasValue)
		{
			bool received = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				received |= call(b, name, value, hasValue);
			if (!received)
				throw new MissingMethodException(g.name, name);
		}

		/// <summary>
		/// Copies the object with its children and components; fields that point into the original's
		/// hierarchy point into the copy's. The copy is active and starts fresh.
		/// </summary>
		internal static GameObject clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copies = new List<Component>();
			GameObject copy = _copyTree(original, null, map, copies);
			copy.name = original.name + "(Clone)";
			foreach (Component c in copies)
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, _remap(f.GetValue(c), map));
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			copy.active = true;
			awaken(copy);
			return copy;
		}

		private static GameObject _copyTree(GameObject g, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
		{
			var copy = new GameObject(g.name, g.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			copy.tag = g.tag;
			copy.active = parent != null && g.active;
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localRotation = g.transform.localRotation;
			copy.transform.localScale = g.transform.localScale;
			copy.transform.setParent(parent);
			map[g] = copy;
			map[g.transform] = copy.transform;
			foreach (Component c in g.components.Skip(1))
			{
				var k = (Component)c.shallowCopy();
				if (k is MonoBehaviour b)
				{
					b.awoken = b.started = false;
					b.invokes = new List<Invocation>();
				}
				copy.attach(k);
				map[c] = k;
				copies.Add(k);
			}
			foreach (Transform child in g.transform.children)
				_copyTree(child.gameObject, copy.transform, map, copies);
			return copy;
		}

		private static object _remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped))
				return mapped;
			if (value is Object[] array && array.Any(e => e is not null && map.ContainsKey(e)))
			{
				var copy = (Object[])array.Clone();
				for (int i = 0; i < copy.Length; i++)
					if (copy[i] is not null && map.TryGetValue(copy[i], out mapped))
						copy[i] = mapped;
				return copy;
			}
			return value;
		}
	}
}
