// Stand-in for the Unity engine, not a rebuild of it: only the members that src/, the stick stand-in,
// example/ and the tests call, doing what the scripts rely on. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class SerializeField : Attribute {}
	public enum KeyCode { Escape }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
	}
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}
	public struct Quaternion { public static Quaternion identity; }
	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
	}
	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime {
		internal readonly float until;
		public WaitForSecondsRealtime(float seconds) { until = Time.realtimeSinceStartup + seconds; }
	}

	public class Object {
		public string name;
		/// <summary>
		/// Rotation is ignored, and components are copied member by member. Fields that refer to
		/// the original's components keep pointing at them, whereas Unity redirects such references
		/// to the copy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.position = position;
			copy.transform.localScale = original.transform.localScale;
			foreach (var c in original.components) copy.components.Add(c.Copy(copy));
			Host.Add(copy);
			return copy;
		}
		/// <summary>
		/// Only a GameObject can be destroyed here; Unity's Destroy also takes components and other
		/// objects.
		/// </summary>
		public static void Destroy(GameObject obj, float t = 0) => Host.Destroy(obj, t);
	}
	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();
		public GameObject(string name) { this.name = name; }
		public bool activeSelf { get; private set; } = true;
		/// <summary>
		/// No OnEnable or OnDisable is sent here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Host.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		/// <summary>
		/// Any tag string is accepted here; Unity throws when the tag is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
	}
	public class Transform {
		public Vector3 position, localScale = new Vector3(1, 1, 1), eulerAngles;
		public void Rotate(Vector3 e) { eulerAngles = new Vector3(eulerAngles.x + e.x, eulerAngles.y + e.y, eulerAngles.z + e.z); }
	}
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal bool started;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Copy(GameObject to) {
			var c = (Component)MemberwiseClone();
			c.gameObject = to;
			c.started = false;
			return c;
		}
	}
	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
		public static void print(object message) => Console.WriteLine(message);
	}
	public class Camera : Component { public float aspect; }
	//没有声音：记下播放了哪个
	public class AudioSource : Component { public void Play() => Host.Sounds.Add(gameObject.name); }
	public class SpriteRenderer : Component { public Color color = Color.white; }
	public class Rigidbody : Component { public Vector3 velocity; }
	public class Collider : Component {}
	public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1;
	}
	public static class Input {
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}
	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * random.Next(1000001) / 1000000f;
	}
	public static class Application {
		public static void Quit() { Host.quit = true; }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) { Host.next = sceneName; }
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text = ""; }
	public class Image : Component { public float fillAmount = 1; }
}
