// Stand-in for the Unity engine (namespace UnityEngine). Not the engine: only the members that the
// scripts call, plus, plainly, what the engine does that no line names: a player loop that the host
// steps (Engine), scenes built from code that the host registers, input set by the host, 2D contact
// boxes and SendMessage. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine {

public class Object {
	internal bool destroyed;
	public virtual string name { get; set; }
	public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
	/// <summary>
	/// Only prefabs made by GameObject.Prefab can be copied here, and the copy is rebuilt with the
	/// prefab's function; Unity clones any object with its current state.
	/// </summary>
	public static Object Instantiate(Object original) {
		GameObject prefab = (GameObject)original;
		GameObject copy = Engine.Build(prefab.build);
		copy.name = prefab.name + "(Clone)";
		return copy;
	}
	/// <summary>
	/// Unity also takes a component and keeps its GameObject; here the argument must be a
	/// GameObject.
	/// </summary>
	public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }
	/// <summary>As in the engine, the object goes at the end of the frame.</summary>
	public static void Destroy(Object o) { Engine.doomed.Add(o); }
	/// <summary>
	/// Neither OnDisable nor OnDestroy is called on the scripts, unlike Unity, which calls both
	/// when an object is destroyed.
	/// </summary>
	internal static void DestroyNow(Object o) {
		o.destroyed = true;
		Component c = o as Component;
		if (c != null) { c.gameObject.components.Remove(c); return; }
		GameObject g = (GameObject)o;
		Engine.objects.Remove(g);
		foreach (Component part in g.components) part.destroyed = true;
		g.transform.parent = null;
		foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
	}
}

public sealed class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal bool active = true, kept;
	internal Func<GameObject> build;
	/// <summary>Set by the host, as a collider would be: a box offset from the object's position.</summary>
	public Rect? box;
	public Transform transform;
	public GameObject(string name) : this(name, null) {}
	GameObject(string name, Func<GameObject> build) {
		this.name = name;
		this.build = build;
		transform = new Transform { gameObject = this };
		components.Add(transform);
		if (build == null) Engine.objects.Add(this);
	}
	/// <summary>A prefab for Resources: Instantiate builds a new copy with the function.</summary>
	public static GameObject Prefab(string name, Func<GameObject> build) { return new GameObject(name, build); }
	public bool activeSelf { get { return active; } }
	internal bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	public T AddComponent<T>() where T : Component, new() {
		T c = new T { gameObject = this };
		components.Add(c);
		Engine.Wake(c);
		return c;
	}
	public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
	/// <summary>
	/// Deactivating calls no OnDisable here, unlike Unity.
	/// </summary>
	public void SetActive(bool value) {
		if (active == value) return;
		active = value;
		if (value) Engine.WakeTree(transform);
	}
	/// <summary>Finds an active object by name, or by a "parent/child" path.</summary>
	public static GameObject Find(string path) {
		string[] parts = path.Trim('/').Split('/');
		return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && Matches(o.transform, parts, parts.Length - 1));
	}
	static bool Matches(Transform t, string[] parts, int i) {
		return t != null && t.name == parts[i] && (i == 0 || Matches(t.parent, parts, i - 1));
	}
	/// <summary>Calls the named method on each script of the object; string arguments are converted
	/// to the method's parameter types.</summary>
	public void SendMessage(string methodName, params object[] args) {
		bool received = false;
		foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
			MethodInfo m = b.GetType().GetMethods(Engine.Any).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			if (m == null) continue;
			received = true;
			ParameterInfo[] ps = m.GetParameters();
			// Unity passes its single argument unchanged; this conversion of strings to the
			// parameter type is done only here.
			object[] values = args.Select((a, i) => a is string && ps[i].ParameterType != typeof(string) ? Convert.ChangeType(a, ps[i].ParameterType, CultureInfo.InvariantCulture) : a).ToArray();
			Engine.Invoke(b, m, values);
		}
		if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
	}
}

public class Component : Object {
	internal bool awoken, started;
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
}

public class Transform : Component {
	Transform mParent;
	internal List<Transform> children = new List<Transform>();
	public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);
	public Transform parent {
		get { return mParent; }
		set {
			if (mParent != null) mParent.children.Remove(this);
			mParent = value;
			if (value != null) value.children.Add(this);
		}
	}
	/// <summary>
	/// Parent rotation and scale are ignored, so the world position is just the sum of local
	/// positions, while Unity applies each parent's rotation and scale.
	/// </summary>
	public Vector3 position { get { return mParent == null ? localPosition : mParent.position + localPosition; } }
	public int childCount { get { return children.Count; } }
	public Transform GetChild(int index) { return children[index]; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#})", x, y, z); }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public enum KeyCode { Escape }

public static class Input {
	internal static bool down, held, up, escape;
	/// <summary>
	/// Only the left button and Escape are ever reported, unlike Unity, which reads every button
	/// and key.
	/// </summary>
	public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	public static bool GetMouseButton(int button) { return button == 0 && held; }
	public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }
}

public static class Screen {
	/// <summary>
	/// Fixed size, unlike Unity, which reports the real screen.
	/// </summary>
	public static int width = 480, height = 800;
}

public static class Random {
	/// <summary>
	/// Seeded with 1 so each run gives the same numbers, unlike Unity, which seeds differently on
	/// each start.
	/// </summary>
	internal static System.Random generator = new System.Random(1);
	public static int Range(int min, int max) { return generator.Next(min, max); }
	/// <summary>
	/// Never returns max, since NextDouble stays below 1; Unity's float Range can return max.
	/// </summary>
	public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
}

public static class Time {
	/// <summary>
	/// Every frame lasts exactly 1/60 s here, while Unity measures each frame's real duration.
	/// </summary>
	public static float deltaTime = 1f / 60;
	public static float time;
}

public static class Debug {
	public static List<string> Logged = new List<string>();
	public static void Log(object message) {
		Logged.Add("" + message);
		Console.WriteLine("log: " + message);
	}
}

public static class Application {
	public static int targetFrameRate;
	public static void LoadLevel(string name) { Engine.pending = name; }
	public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
}

public static class PlayerPrefs {
	/// <summary>
	/// Settings live in memory only and are lost when the process ends, unlike Unity, which saves
	/// them on the device.
	/// </summary>
	internal static Dictionary<string, int> ints = new Dictionary<string, int>();
	public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
	public static void SetInt(string key, int value) { ints[key] = value; }
}

public static class Resources {
	/// <summary>Filled by the host: what the game's Resources folder would hold.</summary>
	public static Dictionary<string, Object> Registered = new Dictionary<string, Object>();
	public static Object Load(string path) { Object o; return Registered.TryGetValue(path, out o) ? o : null; }
	/// <summary>
	/// The type is ignored, so an object registered under the path is returned whatever its type,
	/// while Unity filters by type.
	/// </summary>
	public static Object Load(string path, Type type) { return Load(path); }
}

public class Texture : Object {}

public class AudioClip : Object {
	public AudioClip(string name) { this.name = name; }
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool isPlaying;
	/// <summary>
	/// isPlaying stays true after this, since nothing ends the clip; in Unity it turns false when
	/// playback stops.
	/// </summary>
	public void Play() { isPlaying = true; Debug.Log("music: " + clip.name); }
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("sound: " + clip.name); }
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class WaitForEndOfFrame {}

public class Collision2D {
	public GameObject gameObject;
}

public class WWWForm {}

/// <summary>Real HTTP to hosts on this machine, done at once; any other host answers with an error,
/// as there is no network here.</summary>
public class WWW {
	static HttpClient client = new HttpClient();
	public string error, text;
	public WWW(string url) : this(url, null, null) {}
	public WWW(string url, byte[] postData, Hashtable headers) {
		Uri uri = new Uri(url);
		if (!uri.IsLoopback) { error = "no network: " + uri.Host; return; }
		try {
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (postData != null) {
				request.Content = new ByteArrayContent(postData);
				foreach (DictionaryEntry h in headers) request.Content.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
			}
			HttpResponseMessage response = client.Send(request);
			text = response.Content.ReadAsStringAsync().Result;
			if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
		} catch (Exception e) { error = e.Message; }
	}
	/// <summary>
	/// An empty texture is returned for any successful answer; Unity decodes the downloaded image.
	/// </summary>
	public Texture texture { get { return error == null ? new Texture() : null; } }
}

/// <summary>Reaches a "native" class by its Java name: here a class of that full name in stubs/.</summary>
public class AndroidJavaClass {
	Type type;
	public AndroidJavaClass(string className) {
		type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
	}
	public T CallStatic<T>(string methodName, params object[] args) { return (T)type.GetMethod(methodName).Invoke(null, args); }
}

/// <summary>The host's side of the engine: the player loop, scenes and input.</summary>
public static class Engine {
	class Routine { public MonoBehaviour owner; public IEnumerator it; public int frame; public float at; public bool endOfFrame; }
	internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	internal static List<GameObject> objects = new List<GameObject>();
	static List<Routine> routines = new List<Routine>();
	static List<Component> waiting = new List<Component>();
	internal static List<Object> doomed = new List<Object>();
	static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
	static int building, frame;
	internal static string pending;
	public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
	public static string Scene;
	public static bool quit;
	public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.activeInHierarchy); } }

	/// <summary>Drops every object, scene, asset, setting and log line; the next run repeats.</summary>
	public static void Reset() {
		foreach (GameObject o in objects.ToList()) Object.DestroyNow(o);
		doomed.Clear(); routines.Clear(); touching.Clear(); Scenes.Clear(); Resources.Registered.Clear(); PlayerPrefs.ints.Clear(); Debug.Logged.Clear();
		Random.generator = new System.Random(1);
		Time.time = frame = 0;
		pending = Scene = null;
		quit = Input.down = Input.held = Input.up = Input.escape = false;
	}

	/// <summary>Drops the objects not kept by DontDestroyOnLoad and builds the named scene.</summary>
	public static void Load(string name) {
		foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Object.DestroyNow(o);
		Scene = name;
		Build(() => { Scenes[name](); return null; });
	}

	/// <summary>Awake and OnEnable wait until the whole scene or prefab is built and wired.</summary>
	internal static GameObject Build(Func<GameObject> build) {
		building++;
		GameObject result = build();
		if (--building == 0) {
			List<Component> woken = waiting.ToList();
			waiting.Clear();
			woken.ForEach(Wake);
		}
		return result;
	}

	internal static void Wake(Component c) {
		if (building > 0) { waiting.Add(c); return; }
		if (c.awoken || !c.gameObject.activeInHierarchy) return;
		c.awoken = true;
		Call(c, "Awake");
		Call(c, "OnEnable");
	}

	internal static void WakeTree(Transform t) {
		foreach (Component c in t.gameObject.components.ToList()) {
			if (c.awoken) Call(c, "OnEnable"); else Wake(c);
		}
		foreach (Transform child in t.children.ToList()) WakeTree(child);
	}

	static void Call(Component c, string method, params object[] args) {
		MethodInfo m = c.GetType().GetMethod(method, Any);
		if (m != null && c is MonoBehaviour) Invoke(c, m, args);
	}

	/// <summary>As the engine does, an exception in a script is logged and the frame goes on.</summary>
	internal static void Invoke(Component c, MethodInfo m, object[] args) {
		try { m.Invoke(c, args); }
		catch (TargetInvocationException e) { Debug.Log("Exception: " + e.InnerException); }
	}

	internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it) {
		if (!owner.gameObject.activeInHierarchy) { Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return; }
		Routine r = new Routine { owner = owner, it = it };
		routines.Add(r);
		Resume(r);
	}

	static void Resume(Routine r) {
		bool more = false;
		if (r.owner && r.owner.gameObject.activeInHierarchy) {
			try { more = r.it.MoveNext(); } catch (Exception e) { Debug.Log("Exception: " + e); }
		}
		if (!more) { routines.Remove(r); return; }
		object y = r.it.Current;
		WaitForSeconds wait = y as WaitForSeconds;
		r.frame = frame;
		r.at = Time.time + (wait == null ? 0 : wait.seconds) - 0.0001f;
		r.endOfFrame = y is WaitForEndOfFrame;
	}

	// Scripts added during this frame's Start or Update wait for the next frame, as in the engine.
	static List<MonoBehaviour> Behaviours() {
		return Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();
	}

	/// <summary>One frame: Start, Update, coroutines, 2D contacts, end of frame, then a pending
	/// scene load.</summary>
	public static void Step() {
		List<MonoBehaviour> live = Behaviours();
		foreach (MonoBehaviour b in live) if (!b.started) { b.started = true; Call(b, "Start"); }
		foreach (MonoBehaviour b in live) if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
		foreach (Routine r in routines.ToList()) if (!r.endOfFrame && r.frame < frame && Time.time >= r.at) Resume(r);
		Contacts();
		foreach (Routine r in routines.ToList()) if (r.endOfFrame) Resume(r);
		doomed.ForEach(Object.DestroyNow);
		doomed.Clear();
		frame++;
		Time.time = frame * Time.deltaTime;
		if (pending != null) { string name = pending; pending = null; Load(name); }
	}

	public static void Run(float seconds) {
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !quit; i++) Step();
	}

	static void Contacts() {
		List<GameObject> boxed = Objects.Where(o => o.box != null).ToList();
		for (int i = 0; i < boxed.Count; i++) {
			for (int j = i + 1; j < boxed.Count; j++) {
				GameObject a = boxed[i], b = boxed[j];
				if (!Overlap(a, b)) touching.Remove((a, b));
				else if (touching.Add((a, b))) {
					Call2D(a, b);
					Call2D(b, a);
				}
			}
		}
	}

	static void Call2D(GameObject self, GameObject other) {
		foreach (Component c in self.components.ToList()) Call(c, "OnCollisionEnter2D", new Collision2D { gameObject = other });
	}

	static bool Overlap(GameObject a, GameObject b) {
		Rect ra = a.box.Value, rb = b.box.Value;
		Vector3 pa = a.transform.position, pb = b.transform.position;
		return pa.x + ra.x <= pb.x + rb.x + rb.width && pb.x + rb.x <= pa.x + ra.x + ra.width
			&& pa.y + ra.y <= pb.y + rb.y + rb.height && pb.y + rb.y <= pa.y + ra.y + ra.height;
	}

	// Input for one frame each, as a touch screen or the back key would give it.
	public static void Press() { Input.down = Input.held = true; Step(); Input.down = false; }
	public static void Release() { Input.up = true; Input.held = false; Step(); Input.up = false; }
	public static void Escape() { Input.escape = true; Step(); Input.escape = false; }
}
}
