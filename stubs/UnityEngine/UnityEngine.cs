/*
 * Stand-in for the Unity engine (UnityEngine): objects, components and their lifecycle, frames,
 * timers, coroutines, scenes, plain 2D physics, input, PlayerPrefs, WWW, textures and the camera.
 * It draws nothing and plays no sound; what a player would see or hear is printed as a tagged line.
 * The example registers a builder for each scene in Engine.Scenes and asks for frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<Routine> routines = new List<Routine>();
		internal static HashSet<Object> toDestroy = new HashSet<Object>();
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static string pendingScene;
		internal static bool building;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Timer { public MonoBehaviour owner; public string method; public Action action; public float left, repeat; public bool scaled = true; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; }

		/// <summary>Clears every object, timer, key and setting, as a new start of the game.</summary>
		public static void Reset()
		{
			foreach (var o in objects) { o.destroyed = true; o.comps.ForEach(c => c.destroyed = true); }
			objects.Clear(); timers.Clear(); routines.Clear(); toDestroy.Clear(); touching.Clear(); down.Clear();
			DG.Tweening.Tween.all.Clear();
			pendingScene = null; building = false;
			Screen.width = 1280; Screen.height = 720;
			Time.timeScale = 1; Time.time = 0; Time.frameCount = 0; AudioListener.pause = false;
			Application.loadedLevelName = ""; Application.offline = false; Application.quitRequested = false;
			PlayerPrefs.store = null; SystemInfo.id = null; Social.reported.Clear();
			EtceteraAndroid.Reset();
		}

		public static void LoadScene(string name) { pendingScene = name; LoadPending(); }

		/// <summary>Takes an object built by a scene builder out of the scene, as a prefab that Instantiate copies.</summary>
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (var child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		public static void Press(KeyCode key) => down.Add(key);

		/// <summary>Sends OnApplicationPause to every script, as the phone does when the game leaves the screen.</summary>
		public static void ApplicationPause(bool pause)
		{
			foreach (var mb in Behaviours()) Send(mb, "OnApplicationPause", pause);
		}

		public static void Frame()
		{
			Time.frameCount++;
			float dt = Time.deltaTime * Time.timeScale;
			Time.time += dt;
			foreach (var mb in Behaviours())
				if (!mb.started && mb.awoken && Live(mb)) { mb.started = true; Send(mb, "Start"); }
			foreach (var mb in Behaviours())
				if (mb.started && Live(mb)) Send(mb, "Update");
			foreach (var r in routines.ToList())
				if (r.frame <= Time.frameCount && routines.Contains(r)) Step(r);
			foreach (var t in timers.ToList())
			{
				if (!timers.Contains(t)) continue;
				if (t.owner is not null && (t.owner.destroyed || !t.owner.gameObject.activeInHierarchy)) continue;
				t.left -= t.scaled ? dt : Time.deltaTime;
				if (t.left > 0) continue;
				if (t.repeat > 0) t.left += t.repeat; else timers.Remove(t);
				if (t.action != null) t.action(); else Send(t.owner, t.method);
			}
			DG.Tweening.Tween.UpdateAll(dt);
			Physics(dt);
			foreach (var o in toDestroy.ToList()) Remove(o);
			toDestroy.Clear();
			down.Clear();
			LoadPending();
		}

		static void LoadPending()
		{
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			foreach (var go in objects.Where(o => !Root(o).kept).ToList()) Remove(go);
			int first = objects.Count;
			Application.loadedLevelName = name;
			building = true;
			Scenes[name]();
			building = false;
			foreach (var go in objects.Skip(first).ToList())
				if (go.transform.parent == null && go.activeInHierarchy) Wake(go);
		}

		static GameObject Root(GameObject go) { while (go.transform.parent != null) go = go.transform.parent.gameObject; return go; }

		internal static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && !toDestroy.Contains(mb.gameObject);

		internal static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.ToList().Where(o => !o.destroyed).SelectMany(o => o.comps.OfType<MonoBehaviour>().ToList());

		internal static void Wake(GameObject go)
		{
			foreach (var mb in go.comps.OfType<MonoBehaviour>().ToList()) WakeOne(mb);
			foreach (var child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) Wake(child.gameObject);
		}

		internal static void WakeOne(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable");
		}

		/// <summary>Calls a script's own method by name, private ones too; an exception is printed, as the engine's console does, and play goes on.</summary>
		internal static void Send(MonoBehaviour mb, string name, params object[] args)
		{
			var key = (mb.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
			{
				for (var t = mb.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return;
			try
			{
				var result = m.Invoke(mb, args);
				if (result is IEnumerator e) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Console.WriteLine("[exception] " + mb.GetType().Name + "." + name + ": " + ex.InnerException); }
		}

		internal static void Step(Routine r)
		{
			if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); return; }
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception ex) { Console.WriteLine("[exception] " + r.owner.GetType().Name + " coroutine: " + ex); more = false; }
			if (!more) { routines.Remove(r); return; }
			r.frame = r.body.Current is WaitForEndOfFrame ? Time.frameCount : Time.frameCount + 1;
			if (!routines.Contains(r)) routines.Add(r);
		}

		internal static void Destroy(Object o, float delay)
		{
			if (ReferenceEquals(o, null)) return;
			if (delay > 0) timers.Add(new Timer { action = () => toDestroy.Add(o), left = delay });
			else toDestroy.Add(o);
		}

		static void Remove(Object o)
		{
			if (o.destroyed) return;
			if (o is Component c && !(o is Transform)) { c.gameObject.comps.Remove(c); o.destroyed = true; return; }
			if (!(o is GameObject go)) { o.destroyed = true; return; }
			foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
			foreach (var mb in go.comps.OfType<MonoBehaviour>().ToList())
				if (mb.awoken) Send(mb, "OnDestroy");
			go.destroyed = true;
			foreach (var comp in go.comps) comp.destroyed = true;
			go.transform.parent?.children.Remove(go.transform);
			objects.Remove(go);
			timers.RemoveAll(t => t.owner is not null && ReferenceEquals(t.owner.gameObject, go));
			routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, go));
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			var go = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.comps.Clear();
			go.transform = (Transform)original.transform.CloneFor(go);
			go.comps.Add(go.transform);
			foreach (var c in original.comps.Skip(1)) go.comps.Add(c.CloneFor(go));
			go.SetActiveQuiet(original.activeSelf);
			if (parent != null) { go.transform.parent_ = parent; parent.children.Add(go.transform); }
			foreach (var child in original.transform.children) Clone(child.gameObject, go.transform);
			return go;
		}

		static void Physics(float dt)
		{
			var live = objects.Where(o => !o.destroyed && o.activeInHierarchy && !toDestroy.Contains(o)).ToList();
			foreach (var go in live)
			{
				var rb = go.GetComponent<Rigidbody2D>();
				if (rb == null || rb.isKinematic) continue;
				// Bodies move once per rendered frame and FixedUpdate is never called, unlike
				// Unity, which steps 2D physics at a fixed interval and sends FixedUpdate.
				rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y - 9.81f * rb.gravityScale * dt);
				go.transform.position += (Vector3)(rb.velocity * dt);
			}
			var boxes = live.SelectMany(o => o.comps.OfType<BoxCollider2D>()).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var a = boxes[i]; var b = boxes[j];
					if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
					if (!a.enabled || !b.enabled || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					// Every overlap is reported only as OnTriggerEnter2D, once when it begins;
					// colliders never push apart and neither OnCollisionEnter2D nor
					// OnTriggerExit2D is sent, whereas in Unity colliders that are not triggers
					// collide.
					foreach (var mb in a.gameObject.comps.OfType<MonoBehaviour>().ToList()) Send(mb, "OnTriggerEnter2D", b);
					foreach (var mb in b.gameObject.comps.OfType<MonoBehaviour>().ToList()) Send(mb, "OnTriggerEnter2D", a);
				}
			touching = now;
		}
	}

#pragma warning disable CS0660, CS0661
	public class Object
	{
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }
		internal bool destroyed;

		public override string ToString() => name + " (" + GetType().FullName + ")";
		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var go = Engine.Clone((GameObject)original, null);
			go.name = original.name + "(Clone)";
			go.transform.position = position;
			go.transform.rotation = rotation;
			if (go.activeSelf) Engine.Wake(go);
			return go;
		}
	}
#pragma warning restore CS0660, CS0661

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool active = true, kept;

		public Transform transform { get; internal set; }
		public GameObject gameObject => this;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			comps.Add(transform);
			Engine.objects.Add(this);
			foreach (var t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal void SetActiveQuiet(bool value) => active = value;

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy && !Engine.building && Engine.objects.Contains(this)) Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			comps.Add(c);
			if (c is MonoBehaviour mb && !Engine.building && activeInHierarchy && Engine.objects.Contains(this)) Engine.WakeOne(mb);
			return c;
		}

		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();

		public static GameObject Find(string name) =>
			Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();

		internal virtual Component CloneFor(GameObject go)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = go;
			return c;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		internal Transform parent_;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// World position is the parent's position plus the local position, ignoring the
			// parent's rotation and scale, which Unity applies.
			get => parent_ == null ? localPosition : parent_.position + localPosition;
			set => localPosition = parent_ == null ? value : value - parent_.position;
		}
		public Transform parent { get => parent_; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent)
		{
			var at = position;
			parent_?.children.Remove(this);
			parent_ = newParent;
			newParent?.children.Add(this);
			position = at;
		}

		/// <summary>
		/// On a root object parent_ is null and this throws, while Unity reorders root objects.
		/// </summary>
		public void SetSiblingIndex(int index)
		{
			var list = parent_.children;
			list.Remove(this);
			list.Insert(Math.Min(index, list.Count), this);
		}

		public new T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			if (gameObject.activeInHierarchy) found.AddRange(gameObject.comps.OfType<T>());
			foreach (var child in children) found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		internal override Component CloneFor(GameObject go)
		{
			var t = (Transform)base.CloneFor(go);
			t.children = new List<Transform>();
			t.parent_ = null;
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				// Disabling sends nothing here; Unity calls OnDisable when a script is disabled,
				// and also when its object is deactivated or destroyed, which this stub does not
				// do either.
				if (value && this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy) Engine.Send(mb, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) =>
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, left = time });
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, left = time, repeat = repeatRate });
		public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
		public void CancelInvoke() => Engine.timers.RemoveAll(t => t.owner == this);

		public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, body = routine });

		internal override Component CloneFor(GameObject go)
		{
			var mb = (MonoBehaviour)base.CloneFor(go);
			mb.awoken = mb.started = false;
			return mb;
		}
	}

	public class WaitForEndOfFrame { }

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time;
		public static int frameCount;
		/// <summary>
		/// Always one sixtieth of a second and unscaled here, while Unity's deltaTime is the
		/// measured length of the last frame multiplied by timeScale; Engine.Frame applies
		/// timeScale itself.
		/// </summary>
		public static float deltaTime => 1f / 60f;
	}

	public enum KeyCode { Escape, Mouse0 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
		/// <summary>
		/// Reports the same press as GetKeyDown, not a release as in Unity.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) => Engine.down.Contains(key);
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static string version = "1.0";
		public static string persistentDataPath = "data";
		public static bool runInBackground;
		public static int targetFrameRate;
		public static bool offline, quitRequested;
		public static NetworkReachability internetReachability =>
			offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void LoadLevel(string name) => Engine.pendingScene = name;
		/// <summary>
		/// Only printed; Unity opens the address in the browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("[url] " + url);
		/// <summary>
		/// Only sets quitRequested and prints; Unity ends the application.
		/// </summary>
		public static void Quit() { quitRequested = true; Debug.Log("[quit]"); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
	}

	public static class SystemInfo
	{
		internal static string id;
		/// <summary>Kept in a file beside the PlayerPrefs, so a device keeps its id from run to run.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id != null) return id;
				string file = Path.Combine(Application.persistentDataPath, "device_id");
				if (!File.Exists(file)) { Directory.CreateDirectory(Application.persistentDataPath); File.WriteAllText(file, Guid.NewGuid().ToString("N")); }
				return id = File.ReadAllText(file).Trim();
			}
			set { id = value; }
		}
	}

	public static class PlayerPrefs
	{
		internal class Store { public Dictionary<string, int> Ints { get; set; } = new(); public Dictionary<string, float> Floats { get; set; } = new(); public Dictionary<string, string> Strings { get; set; } = new(); }
		internal static Store store;
		static string File_ => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Store S => store ??= File.Exists(File_) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(File_)) : new Store();
		static void Save() { Directory.CreateDirectory(Application.persistentDataPath); File.WriteAllText(File_, JsonSerializer.Serialize(S)); }

		public static int GetInt(string key) => S.Ints.TryGetValue(key, out var v) ? v : 0;
		public static float GetFloat(string key) => S.Floats.TryGetValue(key, out var v) ? v : 0f;
		public static string GetString(string key) => S.Strings.TryGetValue(key, out var v) ? v : "";
		/// <summary>
		/// Every set writes the whole store to disk at once, while Unity keeps changes in memory
		/// until PlayerPrefs.Save or a normal quit.
		/// </summary>
		public static void SetInt(string key, int value) { S.Ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { S.Floats[key] = value; Save(); }
		public static void SetString(string key, string value) { S.Strings[key] = value; Save(); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) => rng = new System.Random(seed);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static bool operator ==(Vector2 a, Vector2 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 9.99999944E-11f;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override bool Equals(object o) => o is Vector2 v && this == v;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode();
		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		Vector3 euler;
		public static Quaternion identity => new Quaternion();
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };
		public Vector3 eulerAngles => new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));
		static float Wrap(float a) => ((a % 360) + 360) % 360;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0, 0, 0);
		public static Color white => new Color(1, 1, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// Takes the camera of the first live object that has one, with no MainCamera tag check and
		/// even if the camera is disabled, whereas Unity returns the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>
		/// Treats every camera as orthographic and sitting at the origin, ignoring its transform,
		/// which Unity adds; for example, with a 1280 by 720 screen and size 5, x 1280 maps to 5 ×
		/// 1280 / 720 ≈ 8.89 and y 360 maps to 0.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
			(p.x / Screen.width * 2 - 1) * orthographicSize * Screen.width / Screen.height,
			(p.y / Screen.height * 2 - 1) * orthographicSize, 0);
	}

	public class SpriteRenderer : Component { public Sprite sprite; }

	public class Animator : Behaviour
	{
		internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
		/// <summary>
		/// Both do nothing here, where Unity's Animator enters and leaves playback mode.
		/// </summary>
		public void StartPlayback() { }
		public void StopPlayback() { }
		internal override Component CloneFor(GameObject go)
		{
			var a = (Animator)base.CloneFor(go);
			a.bools = new Dictionary<string, bool>(bools);
			return a;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute, isPlaying;
		public void Play() { isPlaying = true; if (!mute) Debug.Log("[sound] " + name); }
		public void Stop() => isPlaying = false;
	}

	public static class AudioListener { public static bool pause; }

	public class PhysicsMaterial2D : Object { }
	public class Collision2D { }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1, gravityScale = 1;
		public bool isKinematic;
		public void AddForce(Vector2 force) => velocity += force * (0.02f / mass);
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1), offset;
		internal bool Overlaps(BoxCollider2D o)
		{
			Vector2 a = (Vector2)transform.position + offset, b = (Vector2)o.transform.position + o.offset;
			return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && Math.Abs(a.y - b.y) * 2 < size.y + o.size.y;
		}
	}

	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture2D : Object
	{
		public int width, height;
		byte[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new byte[width * height * 3]; }
		/// <summary>
		/// format and mipmap are ignored; pixels are always three bytes each, red, green and blue,
		/// even for ARGB32.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>Blank pixels: there is no renderer to read from.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

		public byte[] EncodeToPNG()
		{
			using var stream = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream);
			return stream.ToArray();
		}

		internal static Texture2D Decode(byte[] png)
		{
			var image = StbImageSharp.ImageResult.FromMemory(png, StbImageSharp.ColorComponents.RedGreenBlue);
			return new Texture2D(image.Width, image.Height) { pixels = image.Data };
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		/// <summary>
		/// rect and pivot are ignored, so the sprite stands for the whole texture, whereas Unity
		/// uses only the rect and places it by the pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
	}

	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly string url;
		byte[] bytes;
		public string text = "";
		public string error;

		public WWW(string url) : this(url, null) { }

		/// <summary>A GET, or a POST of postData, done at once; while offline every request fails.</summary>
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			if (Application.offline) { error = "Unable to resolve host"; return; }
			try
			{
				var content = postData == null ? null : new ByteArrayContent(postData);
				content?.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				var response = postData == null ? http.GetAsync(url).Result : http.PostAsync(url, content).Result;
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				text = System.Text.Encoding.UTF8.GetString(bytes);
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.GetBaseException().Message; }
		}

		public Texture2D texture
		{
			get
			{
				var t = Texture2D.Decode(bytes);
				t.name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath);
				return t;
			}
		}
	}
}
