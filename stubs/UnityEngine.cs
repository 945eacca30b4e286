// Stand-in for the Unity 4 engine (UnityEngine), which can't run here: only the members that src/
// calls, plus the frame loop in Engine that the start (host/) and the tests drive. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return a * (1 / f); }
		public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return string.Join(" ", new[] { x, y, width, height }.Select(v => Math.Round(v))); }
	}

	public class Object
	{
		public string name;

		/// <summary>Clones the whole hierarchy; references into it are pointed at the clone's parts.</summary>
		public static Object Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Copy(original, null, map);
			// The rotation argument is ignored here, unlike Unity, which gives the clone that
			// rotation.
			copy.transform.position = position;
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var v = f.GetValue(c);
						if (v is Object o && map.ContainsKey(o))
							f.SetValue(c, map[o]);
						else if (v is Object[] a)
						{
							a = (Object[])a.Clone();
							for (int i = 0; i < a.Length; i++)
								if (a[i] != null && map.ContainsKey(a[i])) a[i] = map[a[i]];
							f.SetValue(c, a);
						}
					}
			return copy;
		}

		static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(parent == null ? o.name + "(Clone)" : o.name) { tag = o.tag, activeSelf = o.activeSelf };
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.local = o.transform.local;
			g.transform.localYaw = o.transform.localYaw;
			foreach (var c in o.components)
			{
				var k = (Component)c.MemberwiseClone();
				if (k is MonoBehaviour m) m.started = false;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var child in o.transform.children)
				Copy(child.gameObject, g.transform, map);
			return g;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			// Only a GameObject can be destroyed here; a component or asset makes the cast throw
			// InvalidCastException, while Unity's Destroy removes those too.
			Engine.destroys.Add(new KeyValuePair<GameObject, double>((GameObject)obj, Engine.time + t));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		public bool activeSelf = true;
		internal bool prefab, destroyed;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool Live { get { return activeSelf && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.Live); } }
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		/// <summary>
		/// A tag that is not defined gives null in this stub, as does a tag no live object has;
		/// Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.Live && g.tag == tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		internal virtual void Step(float dt) { }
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
			var c = new Engine.Routine { owner = this, body = routine };
			if (Engine.Advance(c)) Engine.routines.Add(c);
		}

		public static void print(object message) { Console.WriteLine(message); }
	}

	/// <summary>Turns about the vertical axis only; yaw 0 faces +z.</summary>
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 local;
		internal float localYaw;

		float Yaw { get { return localYaw + (parentT == null ? 0 : parentT.Yaw); } }

		static Vector3 Turn(Vector3 v, float a)
		{
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
		}

		public Vector3 position
		{
			get { return parentT == null ? local : parentT.position + Turn(local, parentT.Yaw); }
			set { local = parentT == null ? value : Turn(value - parentT.position, -parentT.Yaw); }
		}

		/// <summary>Setting the parent keeps the world position and facing.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				var p = position;
				float yaw = Yaw;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
				localYaw = yaw - (value == null ? 0 : value.Yaw);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Vector3 up { get { return Vector3.up; } }

		public void LookAt(Vector3 target)
		{
			var d = target - position;
			if (d.x != 0 || d.z != 0) localYaw += (float)Math.Atan2(d.x, d.z) - Yaw;
		}

		public void Translate(Vector3 v) { position = position + Turn(v, Yaw); }
	}

	public class Collider : Behaviour { }

	/// <summary>A box of size round its object's position.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public enum ForceMode { Force }

	public class Rigidbody : Component
	{
		/// <summary>
		/// Gravity starts off here, unlike Unity, where a new Rigidbody has useGravity set.
		/// </summary>
		public bool useGravity;
		Vector3 velocity;

		/// <summary>
		/// The velocity gains force / 30 whatever the body, unlike Unity, which divides the force
		/// by the body's mass and applies it over the physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity = velocity + force / 30f; }

		internal override void Step(float dt)
		{
			if (useGravity) velocity.y -= 9.81f * dt;
			transform.position = transform.position + velocity * dt;
		}
	}

	/// <summary>Walks straight toward the destination, facing where it walks.</summary>
	public class NavMeshAgent : Behaviour
	{
		/// <summary>
		/// Speed starts at 0, so an agent whose speed is never set stays put; Unity's agent starts
		/// at 3.5.
		/// </summary>
		public float speed;
		Vector3? destination;

		public void SetDestination(Vector3 target) { destination = target; }
		public void Stop() { destination = null; }

		internal override void Step(float dt)
		{
			if (!enabled || destination == null) return;
			var to = destination.Value - transform.position;
			to.y = 0;
			float left = Vector3.Distance(to, new Vector3());
			if (left < 0.001f) return;
			transform.LookAt(destination.Value);
			transform.position = transform.position + to * Math.Min(1, speed * dt / left);
		}
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public static GUIStyle none = new GUIStyle { name = "none" };
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
	}

	public class Animation : Behaviour
	{
		public string clip;

		public void Play(string name) { CrossFade(name); }
		public void Stop() { clip = null; }

		public void CrossFade(string name)
		{
			if (clip != name) Console.WriteLine("anim " + gameObject.name + " " + name);
			clip = name;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation { }

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 1280 by 720 here; Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>A tap is a touch for one frame, in Input coordinates (y up).</summary>
	public static class Input
	{
		public static Vector3 mousePosition { get { var t = Engine.tap ?? new Vector2(); return new Vector3(t.x, Screen.height - t.y, 0); } }
		/// <summary>
		/// The button number is ignored and any tap counts, unlike Unity, where 0, 1 and 2 are
		/// separate buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return Engine.tap != null; }

		public static Touch[] touches
		{
			get
			{
				if (Engine.tap == null) return new Touch[0];
				return new[] { new Touch { position = new Vector2(mousePosition.x, mousePosition.y), phase = TouchPhase.Began } };
			}
		}
	}

	/// <summary>Records what is drawn; a tap clicks the first Button drawn that holds it.</summary>
	public static class GUI
	{
		internal static bool clicked;

		public static void Label(Rect r, string text, GUIStyle style) { Engine.drawn.Add("label \"" + text + "\" " + r); }
		public static void DrawTexture(Rect r, Texture image) { Engine.drawn.Add("texture " + image.name + " " + r); }

		public static bool Button(Rect r, string text, GUIStyle style)
		{
			Engine.drawn.Add("button \"" + text + "\" " + style.name + " " + r);
			if (clicked || Engine.tap == null || !r.Contains(Engine.tap.Value)) return false;
			return clicked = true;
		}
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		/// <summary>
		/// The platform is always Android here, unlike Unity, which reports where it actually runs,
		/// such as the editor.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel;

		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void LoadLevel(int index) { LoadLevel(Engine.scenes[index].name); }
		/// <summary>
		/// Loads at the end of this frame like LoadLevel and returns an empty operation; Unity's
		/// loads in the background over several frames and reports progress.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
		public static void Quit() { Console.WriteLine("quit"); Engine.quit = true; }
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("vibrate"); }
	}

	/// <summary>Kept in the file that PLAYERPREFS names (default PlayerPrefs.txt), read and written at each call.</summary>
	public static class PlayerPrefs
	{
		static string FileName { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Read()
		{
			if (!File.Exists(FileName)) return new Dictionary<string, string>();
			return File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
		}

		static string Get(string key, string unset) { string v; return Read().TryGetValue(key, out v) ? v : unset; }

		public static int GetInt(string key) { return int.Parse(Get(key, "0")); }
		public static float GetFloat(string key) { return float.Parse(Get(key, "0"), CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static void SetString(string key, string value)
		{
			var all = Read();
			all[key] = value;
			File.WriteAllLines(FileName, all.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Social
	{
		public static SocialPlatforms.ISocialPlatform Active;
		public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string id, double progress, Action<bool> callback) { Active.ReportProgress(id, progress, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}

	/// <summary>The frame loop, for the start and the tests: 30 frames a second of game time.</summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double time;
		}

		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> drawn = new List<string>();
		public static Vector2? tap;
		public static bool quit;
		internal static string pending;
		internal static double time;
		static int frameCount;
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Load(string name)
		{
			Console.WriteLine("scene " + name);
			objects.Clear();
			routines.Clear();
			destroys.Clear();
			touching.Clear();
			Application.loadedLevel = scenes.FindIndex(s => s.name == name);
			scenes[Application.loadedLevel].build();
		}

		/// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
		internal static bool Advance(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			var wait = r.body.Current as WaitForSeconds;
			r.frame = frameCount + 1;
			r.time = time + (wait == null ? 0 : wait.seconds) - 0.0001;
			return true;
		}

		static void Call(MonoBehaviour b, string message, params object[] args)
		{
			b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
		}

		static void Send(GameObject g, string message, Collider other)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) Call(b, message, other);
		}

		static MonoBehaviour[] Scripts()
		{
			return objects.Where(g => g.Live).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();
		}

		/// <summary>One frame, with a tap at a GUI point (top left 0 0) or none.</summary>
		public static void Frame(Vector2? tapAt)
		{
			tap = tapAt;
			frameCount++;
			Time.deltaTime = Time.timeScale / 30f;
			time += Time.deltaTime;
			foreach (var b in Scripts().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			Triggers();
			foreach (var b in Scripts()) Call(b, "Update");
			foreach (var r in routines.ToArray())
				if (!r.owner.gameObject.Live || frameCount >= r.frame && time >= r.time && !Advance(r))
					routines.Remove(r);
			foreach (var c in objects.Where(g => g.Live).SelectMany(g => g.components).ToArray()) c.Step(Time.deltaTime);
			drawn.Clear();
			GUI.clicked = false;
			// OnGUI runs once a frame here; Unity calls it several times a frame, for layout, for
			// repaint and for each input event.
			foreach (var b in Scripts()) Call(b, "OnGUI");
			foreach (var d in destroys.Where(d => d.Value <= time + 0.0001).ToArray())
			{
				destroys.Remove(d);
				Remove(d.Key);
				d.Key.transform.parent?.children.Remove(d.Key.transform);
			}
			if (pending != null)
			{
				var name = pending;
				pending = null;
				Load(name);
			}
		}

		static void Remove(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (var child in g.transform.children) Remove(child.gameObject);
		}

		/// <summary>Enter, Stay and Exit between overlapping enabled boxes, sent to the scripts on both objects.</summary>
		static void Triggers()
		{
			// Any two overlapping enabled boxes send trigger messages here, whatever their
			// settings, while Unity needs one of the pair to be a trigger and one to have a
			// Rigidbody.
			var boxes = objects.Where(g => g.Live).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) / 2;
					if (Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z) now.Add((a, b));
				}
			foreach (var p in now.Union(touching).ToArray())
			{
				var message = !touching.Contains(p) ? "OnTriggerEnter" : now.Contains(p) ? "OnTriggerStay" : "OnTriggerExit";
				if (p.Item1.gameObject.Live) Send(p.Item1.gameObject, message, p.Item2);
				if (p.Item2.gameObject.Live) Send(p.Item2.gameObject, message, p.Item1);
			}
			touching = now;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string id, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}
}
