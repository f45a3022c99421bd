// Stand-in for Unity's engine (UnityEngine): Unity is not rebuilt. This is a plain object model with
// the members that the game's scripts call, and a frame loop (Engine) that a host drives: it loads a
// scene by running the builder registered under its name and runs frames at a fixed frame time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Marks the object, its children and their components destroyed at once, calling OnDisable
		/// but never OnDestroy. Unity calls OnDestroy and destroys only after the current Update
		/// loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go) Engine.DestroyObject(go);
			else if (obj is Component c) Engine.DestroyComponent(c);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed, kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		internal bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			List<GameObject> wereActive = Engine.objects.Where(o => o.activeInHierarchy && o.transform.IsUnder(transform)).ToList();
			activeSelf = value;
			foreach (GameObject o in wereActive.Where(o => !o.activeInHierarchy)) Engine.Disabled(o);
		}

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes<RequireComponent>(true))
				if (components.All(c => c.destroyed || !need.type.IsInstanceOfType(c))) AddComponent(need.type);
			// Unity makes a component without calling a constructor that takes arguments.
			Component c = type.GetConstructor(Type.EmptyTypes) != null
				? (Component)Activator.CreateInstance(type)
				: (Component)RuntimeHelpers.GetUninitializedObject(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null);

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList())
				received |= Engine.Call(b, methodName, value);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + name + "!");
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool destroyed;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.Step(c);
			return c;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int resumeFrame;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Transform : Component
	{
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		// The host sets the parent while it builds a scene, before any position.
		public Transform parent { get; set; }
		internal Transform root => parent == null ? this : parent.root;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		internal Vector3 forward => rotation * Vector3.forward;

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

		public void Translate(Vector3 translation) => position += rotation * translation;

		internal bool IsUnder(Transform other) => this == other || (parent != null && parent.IsUnder(other));
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider { }

	public sealed class Collision
	{
		public readonly GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
	}

	public sealed class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 v) ? v : new Vector2(0, 0);
		public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		public int sortingOrder;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	/// <summary>Orthographic, looking along +z, on a 1280 by 720 screen.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// The screen size and orthographic size are fixed here, and both conversions ignore the
		/// camera's rotation. In Unity these come from the screen, the camera's settings and its
		/// full transform.
		/// </summary>
		const float ScreenWidth = 1280, ScreenHeight = 720, orthographicSize = 5;

		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		float UnitsPerPixel => 2 * orthographicSize / ScreenHeight;

		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position
			+ new Vector3((p.x - ScreenWidth / 2) * UnitsPerPixel, (p.y - ScreenHeight / 2) * UnitsPerPixel, p.z);

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x / UnitsPerPixel + ScreenWidth / 2, d.y / UnitsPerPixel + ScreenHeight / 2, d.z);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>Set by the host: the keys held in this frame and the pointer's screen point.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public enum ScreenOrientation { LandscapeLeft }

	public static class Screen
	{
		public static ScreenOrientation orientation;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public sealed class AsyncOperation
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.pendingLoad = name;

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			Engine.loading.Add(op);
			return op;
		}

		public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);

		public static void Quit()
		{
			Console.WriteLine("Application.Quit: the game quits");
			Engine.quit = true;
		}
	}

	/// <summary>PlayerPrefs' integers, kept in a text file (one key=value a line) so they last between runs.</summary>
	public static class PlayerPrefs
	{
		public static string FilePath = "PlayerPrefs.txt";
		static SortedDictionary<string, int> values;

		public static SortedDictionary<string, int> All => values ??= new SortedDictionary<string, int>(
			File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).Where(p => p.Length == 2)
				.ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>(), StringComparer.Ordinal);

		public static int GetInt(string key) => All.TryGetValue(key, out int v) ? v : 0;

		/// <summary>
		/// Each SetInt rewrites the whole file at once; Unity keeps the values in its own store and
		/// writes them on Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			All[key] = value;
			File.WriteAllLines(FilePath, All.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>The frame loop, which Unity's player runs; the host registers scene builders and runs frames.</summary>
	public static class Engine
	{
		/// <summary>
		/// Every frame advances game time by exactly 1/30 s times timeScale, whereas Unity measures
		/// the real time between frames.
		/// </summary>
		const float FrameTime = 1f / 30;
		/// <summary>How long an asynchronous load takes, in real time.</summary>
		const float LoadSeconds = 1f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static string pendingLoad;
		static int frame;

		public static bool quit { get; internal set; }

		public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

		public static void Register(string scene, Action builder) => builders[scene] = builder;

		public static void LoadScene(string scene)
		{
			foreach (GameObject o in objects.Where(o => !o.transform.root.gameObject.kept).ToList()) DestroyObject(o);
			objects.RemoveAll(o => o.destroyed);
			loading.Clear();
			// An unregistered name throws KeyNotFoundException here; Unity logs an error and keeps
			// the current scene.
			builders[scene]();
			Console.WriteLine("Application: scene " + scene + " loaded");
			AwakeAll();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		public static void Frame()
		{
			if (quit) return;
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			AwakeAll();
			List<MonoBehaviour> live = Live().Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started && Alive(b)))
			{
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (MonoBehaviour b in live) if (b.started && Alive(b) && b.enabled) Call(b, "Update", null);
			foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(due);
				if (!due.owner.destroyed) Call(due.owner, due.method, null);
			}
			foreach (Coroutine c in coroutines.Where(c => c.resumeFrame <= frame && c.resumeAt <= Time.time).ToList())
			{
				coroutines.Remove(c);
				if (Alive(c.owner)) Step(c);
			}
			foreach (AsyncOperation op in loading.ToList())
			{
				op.progress = Math.Min(1, op.progress + FrameTime / LoadSeconds);
				if (op.progress >= 1) { op.isDone = true; pendingLoad = op.scene; }
			}
			if (pendingLoad != null)
			{
				string scene = pendingLoad;
				pendingLoad = null;
				LoadScene(scene);
			}
		}

		static IEnumerable<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();

		static bool Alive(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

		static void AwakeAll()
		{
			foreach (MonoBehaviour b in Live().Where(b => !b.awoken))
			{
				b.awoken = true;
				if (Alive(b)) Call(b, "Awake", null);
			}
		}

		internal static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message); return; }
			if (!more) return;
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			c.resumeFrame = frame + 1;
			coroutines.Add(c);
		}

		/// <summary>Calls the method of that name on the behaviour, whatever its visibility, as Unity's messages do.</summary>
		internal static bool Call(MonoBehaviour b, string method, object value)
		{
			const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
			MethodInfo m = b.GetType().GetMethods(all).Where(x => x.Name == method && x.GetParameters().Length <= 1)
				.OrderByDescending(x => x.GetParameters().Length == (value == null ? 0 : 1)).FirstOrDefault();
			if (m == null) return false;
			try
			{
				m.Invoke(m.IsStatic ? null : b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
			return true;
		}

		internal static void Disabled(GameObject o)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => !b.destroyed && b.awoken && b.enabled).ToList())
				Call(b, "OnDisable", null);
			coroutines.RemoveAll(c => c.owner.gameObject == o);
		}

		internal static void DestroyObject(GameObject go)
		{
			foreach (GameObject o in objects.Where(o => !o.destroyed && o.transform.IsUnder(go.transform)).ToList())
			{
				if (o.activeInHierarchy) Disabled(o);
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
			}
		}

		internal static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
			c.destroyed = true;
		}
	}
}
