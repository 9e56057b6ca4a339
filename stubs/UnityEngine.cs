// A plain stand-in for the game engine, not the engine: only the members that the game's scripts and
// the example call, and the player loop that drives the scripts of the scene in place of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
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

		public static Vector3 forward => new Vector3(0, 0, 1);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));

		internal System.Numerics.Vector3 numerics => new System.Numerics.Vector3(x, y, z);

		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity => From(System.Numerics.Quaternion.Identity);

		/// <summary>The rotation that turns +z along forward, with its up as near upwards as forward allows.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			var z = System.Numerics.Vector3.Normalize(forward.numerics);
			var x = System.Numerics.Vector3.Normalize(System.Numerics.Vector3.Cross(upwards.numerics, z));
			var y = System.Numerics.Vector3.Cross(z, x);
			return From(System.Numerics.Quaternion.CreateFromRotationMatrix(new System.Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		/// <summary>Takes the short way between a and b and normalizes the result.</summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => From(System.Numerics.Quaternion.Lerp(a.numerics, b.numerics, Math.Clamp(t, 0f, 1f)));

		internal System.Numerics.Quaternion numerics => new System.Numerics.Quaternion(x, y, z, w);

		static Quaternion From(System.Numerics.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };

		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
	}

	public struct Matrix4x4
	{
		System.Numerics.Matrix4x4 numerics;

		public static Matrix4x4 identity => new Matrix4x4 { numerics = System.Numerics.Matrix4x4.Identity };

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { numerics = System.Numerics.Matrix4x4.CreateScale(s.numerics) * System.Numerics.Matrix4x4.CreateFromQuaternion(q.numerics) * System.Numerics.Matrix4x4.CreateTranslation(pos.numerics) };

		internal Vector2 MultiplyPoint(Vector2 point, bool inverse = false)
		{
			var m = numerics;
			if (inverse)
				System.Numerics.Matrix4x4.Invert(numerics, out m);
			var p = System.Numerics.Vector2.Transform(new System.Numerics.Vector2(point.x, point.y), m);
			return new Vector2(p.X, p.Y);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;

		public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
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
	}

	/// <summary>A blank picture: only its name tells it apart.</summary>
	public class Texture2D
	{
		public string name;
	}

	public enum ScaleMode { StretchToFill, ScaleToFit }

	public static class GUI
	{
		public static Color color;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		/// <summary>Records the texture, its rectangle on the screen and the alpha of GUI.color for this frame.</summary>
		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode)
		{
			var min = matrix.MultiplyPoint(new Vector2(position.x, position.y));
			var max = matrix.MultiplyPoint(new Vector2(position.x + position.width, position.y + position.height));
			PlayerLoop.drawn.Add((image, new Rect(min.x, min.y, max.x - min.x, max.y - min.y), color.a));
		}
	}

	public class Event
	{
		public static Event current { get; } = new Event();

		/// <summary>The mouse's screen pixel, origin top-left, taken through the inverse of GUI.matrix.</summary>
		public Vector2 mousePosition => GUI.matrix.MultiplyPoint(PlayerLoop.mouse, true);
	}

	public static class Input
	{
		public static bool GetMouseButtonDown(int button) => button == 0 && PlayerLoop.pressed;
	}

	public static class Screen
	{
		public static int width, height;
		public static bool showCursor = true;
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60;
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max) => min + (float) random.NextDouble() * (max - min);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static void Quit() => PlayerLoop.quit = true;
	}

	public class GameObject
	{
		public string name;
		public readonly Transform transform;
		public readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			PlayerLoop.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public Component GetComponent(string type) => gameObject.GetComponent(type);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Camera : Behaviour
	{
		public static Camera main => PlayerLoop.objects.Select(o => o.GetComponent(typeof(Camera))).OfType<Camera>().FirstOrDefault();

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(routine);

		public static void print(object message) => Debug.Log(message);
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal Coroutine waitFor, waiter;
		internal bool done;
		internal int frame;
	}

	/// <summary>
	/// The engine's part: Awake on every component when the scene loads, then each frame Start where
	/// due, Update, the coroutines and OnGUI, on the behaviours enabled when the frame began.
	/// </summary>
	public static class PlayerLoop
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<(Texture2D texture, Rect rect, float alpha)> drawn = new List<(Texture2D, Rect, float)>();
		/// <summary>The mouse's screen pixel, origin top-left.</summary>
		public static Vector2 mouse;
		/// <summary>Whether the left button went down in this frame.</summary>
		public static bool pressed;
		public static bool quit;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
		static int frame;

		/// <summary>Empties the scene: the objects made after this call make up the next one.</summary>
		public static void Clear()
		{
			objects.Clear();
			drawn.Clear();
			coroutines.Clear();
			started.Clear();
			mouse = new Vector2(0, 0);
			pressed = quit = false;
		}

		public static void Load()
		{
			foreach (var component in objects.SelectMany(o => o.components).ToList())
				Call(component, "Awake");
		}

		/// <summary>Runs frames at Time.deltaTime for the given time, or till Application.Quit; a press lasts one frame.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int) Math.Round(seconds / Time.deltaTime); i > 0 && !quit; i--)
			{
				Frame();
				pressed = false;
			}
		}

		/// <summary>Moves the mouse to a screen pixel and presses the left button for one frame, then releases it for one.</summary>
		public static void Click(Vector2 at)
		{
			mouse = at;
			pressed = true;
			Run(2 * Time.deltaTime);
		}

		/// <summary>Delivers OnTriggerEnter to every behaviour of the trigger's object, enabled or not.</summary>
		public static void Trigger(GameObject trigger, Collider other)
		{
			foreach (var component in trigger.components.ToList())
				Call(component, "OnTriggerEnter", other);
		}

		internal static Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { routine = routine };
			coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		static void Frame()
		{
			frame++;
			var behaviours = objects.SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
			foreach (var behaviour in behaviours)
				if (started.Add(behaviour) && Call(behaviour, "Start") is IEnumerator routine)
					StartCoroutine(routine);
			foreach (var behaviour in behaviours.Where(b => b.enabled))
				Call(behaviour, "Update");
			foreach (var coroutine in coroutines.ToList())
				if (!coroutine.done && coroutine.frame < frame && (coroutine.waitFor == null || coroutine.waitFor.done))
					Step(coroutine);
			coroutines.RemoveAll(c => c.done);
			// OnGUI runs once per GUI event, each after a Layout: MouseDown in a press frame, then Repaint, whose draws are kept.
			for (int pass = pressed ? 4 : 2; pass > 0; pass--)
			{
				drawn.Clear();
				foreach (var behaviour in behaviours.Where(b => b.enabled))
				{
					GUI.matrix = Matrix4x4.identity;
					Call(behaviour, "OnGUI");
				}
			}
		}

		/// <summary>Runs a coroutine to its next yield; one that ends resumes the coroutine that waits on it.</summary>
		static void Step(Coroutine coroutine)
		{
			coroutine.frame = frame;
			if (!coroutine.routine.MoveNext())
			{
				coroutine.done = true;
				if (coroutine.waiter != null)
					Step(coroutine.waiter);
			}
			else if ((coroutine.waitFor = coroutine.routine.Current as Coroutine) != null)
				coroutine.waitFor.waiter = coroutine;
		}

		static object Call(Component component, string method, params object[] arguments) =>
			component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, arguments);
	}
}
