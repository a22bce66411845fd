// Stand-in for the Unity engine (namespace UnityEngine): only the members the game's scripts call,
// plus the host's part (AddComponent, Destroy, SendMessage, Engine.Frame, animator clip events),
// which the example and the tests use in place of a scene. Nothing is rendered or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: the live objects and one call that runs a frame.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();

		/// <summary>
		/// Sets Time.deltaTime, sends pending animator clip events, then runs Start (once) and Update of
		/// every live component on an active object.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c.destroyed || !go.activeSelf)
						continue;
					Animator animator = c as Animator;
					if (animator != null)
						animator.SendClipEvents();
					if (!(c is MonoBehaviour))
						continue;
					if (!c.started)
					{
						c.started = true;
						Send(c, "Start");
					}
					Send(c, "Update");
				}
			}
		}

		/// <summary>
		/// Calls the message by name, found on the component's class or a base class, whatever its access.
		/// </summary>
		internal static bool Send(Component c, string message)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
					return true;
				}
			}
			return false;
		}
	}

	public class Object
	{
		public string name;

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.activeSelf = source.activeSelf;
			copy.transform.localPosition = source.transform.localPosition;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
					copy.Attach(c.Copy());
			}
			return copy as T;
		}

		/// <summary>
		/// Destroys at once: OnDisable (when active) and OnDestroy of each awoken component, then the children.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null || go.destroyed)
				return;
			go.destroyed = true;
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken && go.activeSelf)
					Engine.Send(c, "OnDisable");
				if (c.awoken)
					Engine.Send(c, "OnDestroy");
				c.destroyed = true;
			}
			foreach (Transform child in go.transform.children.ToArray())
				Destroy(child.gameObject);
			go.transform.parent = null;
			Engine.objects.Remove(go);
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;
		internal bool destroyed;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.awoken = c.started = c.destroyed = false;
			return c;
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public bool activeSelf { get; internal set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
					return c as T;
			}
			return null;
		}

		/// <summary>
		/// On an active object Awake and OnEnable run at once; on an inactive one they wait for SetActive(true).
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (activeSelf)
				Enable(c);
		}

		void Enable(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Engine.Send(c, "Awake");
			}
			if (!c.destroyed)
				Engine.Send(c, "OnEnable");
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf || destroyed)
				return;
			activeSelf = value;
			foreach (Component c in components.ToArray())
			{
				if (value)
					Enable(c);
				else if (c.awoken)
					Engine.Send(c, "OnDisable");
			}
		}

		/// <summary>
		/// Calls the method of that name on every component that has one.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				Engine.Send(c, methodName);
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		Material _material;

		/// <summary>
		/// This renderer's own material, made on first use; a copied renderer makes its own.
		/// </summary>
		public Material material
		{
			get { return _material ?? (_material = new Material()); }
		}

		internal override Component Copy()
		{
			Renderer copy = (Renderer)base.Copy();
			copy._material = null;
			return copy;
		}
	}

	/// <summary>
	/// Plays no clip: a trigger's clip events, which the host names, are sent on the next frame.
	/// </summary>
	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();
		readonly Dictionary<string, string[]> clipEvents = new Dictionary<string, string[]>();
		readonly List<string> pending = new List<string>();

		public void SetClipEvents(string trigger, params string[] methodNames)
		{
			clipEvents[trigger] = methodNames;
		}

		public void SetTrigger(string name)
		{
			triggers.Add(name);
			string[] methodNames;
			if (clipEvents.TryGetValue(name, out methodNames))
				pending.AddRange(methodNames);
		}

		public void Stop()
		{
			pending.Clear();
		}

		internal void SendClipEvents()
		{
			string[] methodNames = pending.ToArray();
			pending.Clear();
			foreach (string methodName in methodNames)
				gameObject.SendMessage(methodName);
		}
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	/// <summary>
	/// Keeps what it played, in place of the audio device.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public readonly List<KeyValuePair<AudioClip, float>> played = new List<KeyValuePair<AudioClip, float>>();

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			played.Add(new KeyValuePair<AudioClip, float>(clip, volumeScale));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The file of that name, any extension, in any folder named Resources under Application.dataPath.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			if (!Directory.Exists(Application.dataPath))
				return null;
			foreach (string dir in Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories))
			{
				foreach (string file in Directory.GetFiles(dir))
				{
					if (Path.GetFileNameWithoutExtension(file) == path)
						return new TextAsset(File.ReadAllText(file)) as T;
				}
			}
			return null;
		}
	}

	public static class Application
	{
		public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static string productName = "Game";
		public static string bundleIdentifier = "com.example.game";
		public static string version = "1.0";
		/// <summary>
		/// The scene last asked for; no scene is built.
		/// </summary>
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
		}

		public static void LoadLevelAsync(string name)
		{
			loadedLevelName = name;
		}
	}

	public static class Screen
	{
		public static int width = 1080;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
		public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
		public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
		public static float Pow(float f, float p) { return MathF.Pow(f, p); }
		public static float Floor(float f) { return MathF.Floor(f); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// Both ends included.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)(random.Next() / (double)(int.MaxValue - 1)) * (max - min); }

		/// <summary>
		/// The upper end excluded.
		/// </summary>
		public static int Range(int min, int max) { return min < max ? random.Next(min, max) : min; }
	}
}
