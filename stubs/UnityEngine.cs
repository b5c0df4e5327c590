// A plain stand-in for the Unity engine's API, holding only the members that src/ calls, so the
// scripts build and run here. There is no renderer, sound or collision: what those would show is
// printed as one line. Host, at the end, runs the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 operator * (Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString () => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 operator * (Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator - (Vector3 v) => v * -1;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + -b;
		public override string ToString () => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	/// Holds a rotation as degrees about each axis.
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		/// The max is never returned.
		public static int Range (int min, int max) => random.Next(min, max);
		/// Either end can be returned.
		public static float Range (float min, float max) => min + (max - min) * (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1));
	}

	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public TouchPhase phase;
	}

	/// Reads what the host set for this frame.
	public static class Input {
		public static bool GetMouseButtonDown (int button) => Host.mouseDown;
		public static bool GetMouseButtonUp (int button) => Host.mouseUp;
		public static int touchCount => Host.touches.Length;
		public static Touch GetTouch (int index) => Host.touches[index];
	}

	public class Object {
		public string name;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.name + "(Clone)") { tag = ((GameObject)original).tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour)
				Host.Call(component, "OnEnable");
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T> () where T : Component => components.OfType<T>().ToArray();

		public void SendMessage (string methodName) {
			var received = false;
			foreach (var script in GetComponents<MonoBehaviour>())
				received |= Host.Call(script, methodName);
			if (!received)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Rigidbody2D rigidbody2D => gameObject.GetComponent<Rigidbody2D>();
		public Collider2D collider2D => gameObject.GetComponent<Collider2D>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public void SendMessage (string methodName) => gameObject.SendMessage(methodName);
	}

	/// A child keeps its offset from its parent, so it moves with it.
	public class Transform : Component {
		Vector3 localPosition;
		Transform parentTransform;
		public Quaternion rotation;

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent {
			get => parentTransform;
			set { var stays = position; parentTransform = value; position = stays; }
		}

		public void Translate (Vector3 translation) => position = position + translation;
		public void Rotate (Vector3 eulers) => rotation.eulerAngles = rotation.eulerAngles + eulers;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool startCalled;
		public void Invoke (string methodName, float time) => Host.invokes.Add((this, methodName, Host.time + time));
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour { }

	public class SpriteRenderer : Behaviour { }

	public class Animator : Behaviour {
		public void SetTrigger (string name) => Console.WriteLine(gameObject.name + " animator: " + name);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public void Play () => Console.WriteLine(gameObject.name + " audio: Play");
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) => Console.WriteLine("sound " + clip.name + " at " + position);
	}

	/// Not the engine's API: the stand-in's own running part, which plays the engine's role for
	/// the example and the tests.
	public static class Host {
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour script, string methodName, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		/// Game time in seconds.
		internal static double time;
		/// Input of the coming frame, set by the host and cleared after it.
		public static bool mouseDown, mouseUp;
		public static Touch[] touches = new Touch[0];

		/// Drops every object and pending Invoke, as loading a new scene does.
		public static void Clear () {
			objects.Clear();
			invokes.Clear();
		}

		/// Runs one frame of dt seconds.
		public static void Frame (float dt) {
			Time.deltaTime = dt;
			time += dt;
			var scripts = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s.enabled).ToList();
			foreach (var script in scripts.Where(s => !s.startCalled)) {
				script.startCalled = true;
				Call(script, "Start");
			}
			foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null)) {
				body.velocity = body.isKinematic ? new Vector2(0, 0) : body.velocity + Physics2D.gravity * dt;
				body.transform.position = body.transform.position + body.velocity * dt;
			}
			scripts.ForEach(s => Call(s, "FixedUpdate"));
			scripts.ForEach(s => Call(s, "Update"));
			var due = invokes.Where(i => i.due <= time).ToList();
			invokes.RemoveAll(due.Contains);
			due.ForEach(i => Call(i.script, i.methodName));
			mouseDown = mouseUp = false;
			touches = new Touch[0];
		}

		/// Calls a script's method of that name with no arguments; false where it has none.
		internal static bool Call (Component script, string methodName) {
			var method = script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
			method?.Invoke(script, null);
			return method != null;
		}
	}
}
