// Stand-in for the part of Unity that runs a game: the host (example/ and the tests) registers scenes,
// loads one, presses keys and runs frames in Unity's order; the sounds played are noted here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly List<string> Sounds = new List<string>();
		public static string Scene;
		public static bool quit;
		internal static string next;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(GameObject obj, double at)> destroys = new List<(GameObject, double)>();
		static HashSet<(BoxCollider, BoxCollider)> overlaps = new HashSet<(BoxCollider, BoxCollider)>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static double time;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public double at; }

		public static void Register(string name, Action build) { scenes[name] = build; }
		public static void Press(KeyCode key) { pressed.Add(key); }
		public static void Add(GameObject obj) { Objects.Add(obj); }
		public static void Begin(string scene) {
			Time.timeScale = 1;
			quit = false;
			Sounds.Clear();
			pressed.Clear();
			Load(scene);
		}
		public static void Load(string name) {
			Objects.Clear();
			routines.Clear();
			destroys.Clear();
			overlaps.Clear();
			next = null;
			Scene = name;
			scenes[name]();
		}

		internal static void Destroy(GameObject obj, float t) { destroys.Add((obj, time + t)); }
		internal static void Run(MonoBehaviour owner, IEnumerator body) {
			if (body.MoveNext()) routines.Add(new Routine { owner = owner, body = body, at = Until(body) });
		}
		static double Until(IEnumerator body) => time + (body.Current is WaitForSeconds w ? w.seconds : 0);

		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			Input.down = pressed;
			pressed = new HashSet<KeyCode>();
			var live = Objects.ToArray();
			foreach (var c in Behaviours(live).Where(c => !c.started)) {
				c.started = true;
				Send(c, "Start");
			}
			// FixedUpdate runs once per Frame here, whereas Unity runs it on a fixed 0.02-second
			// step, zero or several times per frame.
			foreach (var c in Behaviours(live)) Send(c, "FixedUpdate");
			Collide(live);
			foreach (var c in Behaviours(live)) Send(c, "Update");
			foreach (var r in routines.ToArray()) {
				// Unity stops an object's coroutines when the object is deactivated; here they are
				// dropped only once it has left Host.Objects.
				if (!Objects.Contains(r.owner.gameObject)) routines.Remove(r);
				else if (time >= r.at && !(r.body.Current is WaitForSecondsRealtime w && Time.realtimeSinceStartup < w.until)) {
					if (r.body.MoveNext()) r.at = Until(r.body);
					else routines.Remove(r);
				}
			}
			foreach (var d in destroys.ToArray().Where(d => time >= d.at)) {
				destroys.Remove(d);
				Objects.Remove(d.obj);
			}
			if (next != null) Load(next);
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject[] live) =>
			live.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>());

		static void Send(Component c, string name, params object[] args) {
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		//两个碰撞体开始重叠时，双方都收到一次OnTriggerEnter
		static void Collide(GameObject[] live) {
			// Unity sends OnTriggerEnter only when a trigger collider and a Rigidbody are
			// involved. Here any two active overlapping boxes fire it, and scale and rotation are
			// ignored.
			var boxes = live.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<BoxCollider>()).ToArray();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					Vector3 p = a.transform.position, q = b.transform.position;
					if (Math.Abs(p.x - q.x) * 2 > a.size.x + b.size.x || Math.Abs(p.y - q.y) * 2 > a.size.y + b.size.y) continue;
					now.Add((a, b));
					if (overlaps.Contains((a, b))) continue;
					foreach (var c in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(c, "OnTriggerEnter", b);
					foreach (var c in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(c, "OnTriggerEnter", a);
				}
			overlaps = now;
		}
	}
}
