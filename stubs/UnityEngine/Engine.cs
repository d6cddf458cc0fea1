// A plain stand-in for the Unity engine: the player loop, scenes, messages, coroutines, time, input and physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
/// <summary>
/// The host's part: scenes are builders registered under their names; each Frame runs Start, Update,
/// coroutines, LateUpdate, then physics, and loads a scene asked for during the frame at its end.
/// </summary>
public static class Engine {

	public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	public static bool quit;
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Coroutine> routines = new List<Coroutine>();
	internal static bool building;
	internal static string pending;
	static int frame;
	static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

	/// <summary>
	/// One touch that begins at a screen point, for the next frame.
	/// </summary>
	public static void Touch(Vector3 screenPoint) {
		Input.touchCount = 1;
		Input.touch = new Touch { phase = TouchPhase.Began, position = new Vector2(screenPoint.x, screenPoint.y) };
	}

	/// <summary>
	/// The left mouse button pressed at a screen point, for the next frame.
	/// </summary>
	public static void Click(Vector3 screenPoint) {
		Input.down = true;
		Input.mousePosition = screenPoint;
	}

	public static void LoadPending() {
		if(pending == null) return;
		string name = pending;
		pending = null;
		foreach(GameObject g in objects.ToArray()) g.Kill();
		routines.Clear();
		Physics.touching.Clear();
		Application.loadedLevelName = name;
		building = true;
		scenes[name]();
		building = false;
		foreach(GameObject g in objects.ToArray())
			foreach(Component c in g.components.ToArray())
				if(c is MonoBehaviour b && !b.awoken) Wake(c);
	}

	public static void Frame() {
		frame++;
		// Every frame here lasts a fixed 1/60 s times timeScale, unlike Unity, where deltaTime is
		// the measured frame time.
		Time.deltaTime = Time.timeScale / 60;
		Time.realtimeSinceStartup += 1f / 60;
		foreach(MonoBehaviour b in Live()) {
			if(b.started) continue;
			b.started = true;
			if(Call(b, "Start") is IEnumerator e) Run(b, e, null);
		}
		foreach(MonoBehaviour b in Live()) Call(b, "Update");
		foreach(Coroutine c in routines.ToArray())
			if(!c.done && c.frame != frame && c.Ready()) Step(c);
		routines.RemoveAll(c => c.done);
		foreach(MonoBehaviour b in Live()) Call(b, "LateUpdate");
		// Physics and trigger messages run after LateUpdate here, while Unity runs them before
		// Update.
		Physics.Step();
		Input.touchCount = 0;
		Input.down = false;
		Time.now += Time.deltaTime;
		LoadPending();
	}

	static IEnumerable<MonoBehaviour> Live() {
		foreach(GameObject g in objects.ToArray())
			foreach(Component c in g.components.ToArray())
				if(c is MonoBehaviour b && b.awoken && b.enabled && !b.dead && g.activeInHierarchy) yield return b;
	}

	internal static void Wake(Component c) {
		if(!(c is MonoBehaviour b) || c.dead || !c.gameObject.activeInHierarchy) return;
		if(!b.awoken) {
			b.awoken = true;
			Call(b, "Awake");
		}
		if(b.enabled) Call(b, "OnEnable");
	}

	internal static void Stop(Component c) {
		foreach(Coroutine r in routines)
			if((object)r.owner == c) r.done = true;
	}

	internal static void Kill(Component c) {
		c.dead = true;
		Stop(c);
	}

	/// <summary>
	/// Calls a message by name on the component's class or its base classes, private ones included.
	/// </summary>
	internal static object Call(object target, string name, object value = null) {
		Type type = target.GetType();
		if(!methods.TryGetValue((type, name), out MethodInfo m)) {
			for(Type t = type; m == null && t != null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			methods[(type, name)] = m;
		}
		return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
	}

	internal static Coroutine Run(MonoBehaviour owner, IEnumerator body, string name) {
		Coroutine c = new Coroutine { owner = owner, body = body, name = name };
		routines.Add(c);
		Step(c);
		return c;
	}

	static void Step(Coroutine c) {
		c.frame = frame;
		if(!c.body.MoveNext()) {
			c.done = true;
			return;
		}
		c.wait = c.body.Current;
		if(c.wait is WaitForSeconds w) c.until = Time.now + w.seconds;
	}
}

public sealed class Coroutine {

	internal MonoBehaviour owner;
	internal IEnumerator body;
	internal string name;
	internal bool done;
	internal int frame;
	internal object wait;
	internal double until;

	/// <summary>
	/// A plain value waits one frame, WaitForSeconds scaled time, a Coroutine its end.
	/// </summary>
	internal bool Ready() {
		if(wait is Coroutine c) return c.done;
		return !(wait is WaitForSeconds) || Time.now >= until - 1e-6;
	}
}

public class WaitForSeconds {

	internal float seconds;

	public WaitForSeconds(float seconds) {
		this.seconds = seconds;
	}
}

public static class Application {

	public static string loadedLevelName {get; internal set;}

	public static void LoadLevel(string name) {
		Engine.pending = name;
	}

	public static void Quit() {
		Engine.quit = true;
	}
}

public static class Time {

	public static float timeScale = 1;
	public static float deltaTime {get; internal set;}
	public static float realtimeSinceStartup {get; internal set;}
	internal static double now;
}

public static class Input {

	internal static Touch touch;
	internal static bool down;
	public static int touchCount {get; internal set;}
	public static Vector3 mousePosition {get; internal set;}

	/// <summary>
	/// The index is ignored and the single stored touch is returned, unlike Unity, which returns
	/// the touch at that index.
	/// </summary>
	public static Touch GetTouch(int index) {
		return touch;
	}

	public static bool GetMouseButtonDown(int button) {
		return down && button == 0;
	}
}

public struct Touch {
	public TouchPhase phase;
	public Vector2 position;
}

public enum TouchPhase {
	Began
}

public struct Ray {

	public Vector3 origin, direction;

	public Ray(Vector3 origin, Vector3 direction) {
		this.origin = origin;
		this.direction = direction;
	}
}

public struct RaycastHit {
	public Transform transform;
	public float distance;
}

/// <summary>
/// Colliders are boxes of their size centred on their transforms; overlaps are triggers.
/// </summary>
public static class Physics {

	internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

	static List<Collider> Live() {
		return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
	}

	internal static void Step() {
		foreach(Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
			r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
		List<Collider> all = Live();
		HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
		List<(Collider, Collider, string)> hits = new List<(Collider, Collider, string)>();
		for(int i = 0; i < all.Count; i++)
			for(int j = i + 1; j < all.Count; j++) {
				Vector3 d = all[i].transform.position - all[j].transform.position, s = all[i].size + all[j].size;
				// Any two enabled, overlapping colliders exchange trigger messages, and
				// OnTriggerExit is never sent. Unity sends trigger messages only when one of the
				// colliders is a trigger and a Rigidbody is involved.
				if(Math.Abs(d.x) * 2 >= s.x || Math.Abs(d.y) * 2 >= s.y || Math.Abs(d.z) * 2 >= s.z) continue;
				now.Add((all[i], all[j]));
				hits.Add((all[i], all[j], touching.Contains((all[i], all[j])) ? "OnTriggerStay" : "OnTriggerEnter"));
			}
		touching = now;
		foreach((Collider a, Collider b, string message) in hits) {
			a.gameObject.SendMessage(message, b);
			b.gameObject.SendMessage(message, a);
		}
	}

	public static RaycastHit[] RaycastAll(Ray ray, float distance) {
		List<RaycastHit> hits = new List<RaycastHit>();
		foreach(Collider c in Live()) {
			Vector3 low = c.transform.position - c.size * 0.5f, high = c.transform.position + c.size * 0.5f;
			float near = 0, far = distance;
			if(Slab(ray.origin.x, ray.direction.x, low.x, high.x, ref near, ref far)
				&& Slab(ray.origin.y, ray.direction.y, low.y, high.y, ref near, ref far)
				&& Slab(ray.origin.z, ray.direction.z, low.z, high.z, ref near, ref far))
				hits.Add(new RaycastHit { transform = c.transform, distance = near });
		}
		return hits.OrderBy(h => h.distance).ToArray();
	}

	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
		RaycastHit[] hits = RaycastAll(ray, distance);
		hitInfo = hits.FirstOrDefault();
		return hits.Length > 0;
	}

	static bool Slab(float origin, float direction, float low, float high, ref float near, ref float far) {
		if(direction == 0) return origin >= low && origin <= high;
		float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
		near = Math.Max(near, Math.Min(t1, t2));
		far = Math.Min(far, Math.Max(t1, t2));
		return near <= far;
	}
}
}
