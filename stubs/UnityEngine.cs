// Stand-in for the Unity engine, the host of these scripts; it is not rebuilt. It holds only the
// members the scripts call, and Engine, a small frame loop that the example program drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI {}

namespace UnityEngine {
	// What the host talks to: the build list, one frame at a time, the input of this frame, Quit.
	public static class Engine {
		public static readonly List<(string name, Action build)> scenes = new();
		public static readonly List<GameObject> objects = new();
		public static readonly HashSet<KeyCode> keys = new();
		public static readonly HashSet<string> buttons = new();
		public static string scene;
		public static bool quit;
		internal static bool building;
		internal static int frame;
		internal static object pending;
		internal static readonly List<Object> doomed = new();
		internal static readonly List<Routine> routines = new();

		public static void Load(object level) {
			int index = level is string name ? scenes.FindIndex(s => s.name == name) : (int)level;
			objects.ToList().ForEach(Object.DestroyImmediate);
			routines.Clear();
			Time.timeSinceLevelLoad = 0;
			scene = scenes[index].name;
			Console.WriteLine("load " + scene);
			building = true;
			scenes[index].build();
			building = false;
			foreach (var g in objects.ToList())
				foreach (var c in g.components.ToList())
					if (g.active) Call(c, "Awake");
		}

		public static void Frame(float seconds) {
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			var live = objects.Where(g => g.active).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in live)
				if (Live(b) && !b.started) {
					b.started = true;
					Call(b, "Start");
				}
			foreach (var b in live)
				if (Live(b)) Call(b, "Update");
			foreach (var r in routines.ToList())
				if (r.owner.gone) routines.Remove(r);
				else if (r.frame < frame && Time.timeSinceLevelLoad >= r.wake) r.Step();
			doomed.ForEach(Object.DestroyImmediate);
			doomed.Clear();
			var level = pending;
			pending = null;
			if (level != null) Load(level);
		}

		static bool Live(Component c) => !c.gone && c.gameObject.active;

		// A message is a method of that name, public or not, with no parameter or one.
		internal static bool Call(Component c, string method, object value = null) {
			var m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null || m.GetParameters().Length > 1) return false;
			var result = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
			if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
			return true;
		}
	}

	class Routine {
		public MonoBehaviour owner;
		public IEnumerator steps;
		public int frame;
		public float wake;

		public void Step() {
			frame = Engine.frame;
			if (!steps.MoveNext()) Engine.routines.Remove(this);
			else wake = steps.Current is WaitForSeconds w ? Time.timeSinceLevelLoad + w.seconds : 0;
		}
	}

	public class Object {
		public string name;
		internal bool gone;

		public static implicit operator bool(Object o) => o is not null && !o.gone;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var from = original as GameObject ?? ((Component)original).gameObject;
			// The copy is always active, and its component fields are shallow copies except the
			// collider's material; a Unity clone keeps the original's active state.
			var copy = new GameObject(from.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in from.components.Skip(1)) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is MonoBehaviour b) b.started = false;
				if (k is Collider collider) collider.material = new PhysicMaterial { bounciness = collider.material.bounciness };
				copy.components.Add(k);
			}
			copy.components.ToList().ForEach(c => Engine.Call(c, "Awake"));
			return original is GameObject ? copy : copy.components[from.components.IndexOf((Component)original)];
		}

		public static T FindObjectOfType<T>() where T : Object => Engine.objects.Where(g => g.active).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c);

		public static void Destroy(Object o) => Engine.doomed.Add(o);

		public static void DestroyImmediate(Object o) {
			if (o is GameObject g) {
				Engine.objects.Remove(g);
				g.components.ForEach(c => c.gone = true);
			} else if (o is Component c) {
				c.gameObject.components.Remove(c);
			}
			o.gone = true;
		}
	}

	public class GameObject : Object {
		public readonly List<Component> components = new();
		public readonly Transform transform;
		public bool active = true;

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = (Transform)Add(new Transform());
			Engine.objects.Add(this);
		}

		/// <summary>
		/// This only sets the flag: unlike Unity, turning an object on here runs no Awake or
		/// OnEnable, though its Start still comes in the next Frame.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.active && g.name == name);

		// While a scene is built, components only join; its Awakes come once the builder returns.
		Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building && active) Engine.Call(c, "Awake");
			return c;
		}

		public void SendMessage(string method, object value = null) {
			if (!components.ToList().Aggregate(false, (found, c) => Engine.Call(c, method, value) | found))
				Console.WriteLine("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			var r = new Routine { owner = this, steps = routine };
			Engine.routines.Add(r);
			r.Step();
		}

		public void StopAllCoroutines() => Engine.routines.RemoveAll(r => ReferenceEquals(r.owner, this));
	}

	public enum Space { World, Self }

	// World position and rotation only: the scripts use no parenting.
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.World ? translation : rotation * translation;
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
		public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new(0, 0, 0, 1);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var axis = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}

		// Turns +z toward forward with +y up: a pitch about x, then a yaw about y.
		internal static Quaternion LookRotation(Vector3 forward) {
			double yaw = Math.Atan2(forward.x, forward.z) / 2;
			double pitch = Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
			float sx = (float)Math.Sin(pitch), cx = (float)Math.Cos(pitch), sy = (float)Math.Sin(yaw), cy = (float)Math.Cos(yaw);
			return new(cy * sx, cx * sy, -sx * sy, cx * cy);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
			double angle = Math.Acos(Math.Min(1, dot * sign)), sin = Math.Sin(angle);
			float wa = sin < 1e-6 ? 1 - t : (float)(Math.Sin((1 - t) * angle) / sin);
			float wb = sign * (sin < 1e-6 ? t : (float)(Math.Sin(t * angle) / sin));
			return new(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new(1, 1, 1);
		public static Color gray => new(0.5f, 0.5f, 0.5f);
		public static Color red => new(1, 0, 0);
		public static bool operator ==(Color p, Color q) => p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a;
		public static bool operator !=(Color p, Color q) => !(p == q);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public static class Time {
		public static float deltaTime, timeSinceLevelLoad, timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
		public static bool GetButtonDown(string buttonName) => Engine.buttons.Contains(buttonName);
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 480 by 800 here; Unity reports the real screen or window size.
		/// </summary>
		public const int width = 480, height = 800;
	}

	public enum UserAuthorization { WebCam }

	public class AsyncOperation {}

	public static class Application {
		static bool granted;

		public static void LoadLevel(int index) => Engine.pending = index;
		public static void LoadLevel(string name) => Engine.pending = name;

		public static void Quit() {
			Console.WriteLine("quit");
			Engine.quit = true;
		}

		// The permission dialog, stood in for by a user who grants it.
		public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) {
			granted = true;
			return new AsyncOperation();
		}

		public static bool HasUserAuthorization(UserAuthorization mode) => granted;
	}

	public static class Debug {
		public static void LogError(object message) => Console.WriteLine(message);
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Print(clip);
		}

		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => Print(clip);

		static void Print(AudioClip clip) {
			if (clip) Console.WriteLine("sound " + clip.name);
		}
	}

	public class Animation : Component {
		public void PlayQueued(string animation) => Console.WriteLine("animation " + animation);
	}

	public class PhysicMaterial {
		public float bounciness;
	}

	public class Collider : Component {
		public PhysicMaterial material = new();
	}

	public class Collision {}

	public class Rigidbody : Component {
		/// <summary>
		/// Nothing moves a body here: unlike Unity's physics, velocity never changes position,
		/// gravity never changes velocity, and no collisions or triggers are detected.
		/// </summary>
		public Vector3 velocity;
		public bool useGravity = true;
	}

	public class Camera : Component {
		/// <summary>
		/// The first camera on any active object; Unity returns the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => Engine.objects.Where(g => g.active).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c is not null);

		// A perspective projection, 60 degrees high, onto the Screen; the origin is bottom left.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			var q = transform.rotation;
			var v = new Quaternion(-q.x, -q.y, -q.z, q.w) * (position - transform.position);
			float scale = Screen.height / 2 / (float)Math.Tan(Math.PI / 6) / v.z;
			return new Vector3(Screen.width / 2 + v.x * scale, Screen.height / 2 + v.y * scale, v.z);
		}
	}

	public class Texture : Object {}

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new();
	}

	public struct WebCamDevice {
		public string name;
	}

	// One stand-in camera; Play and Stop only mark it playing or not.
	public class WebCamTexture : Texture {
		public bool isPlaying { get; private set; }
		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) => name = deviceName;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public static WebCamDevice[] devices => new[] { new WebCamDevice { name = "webcam" } };
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
