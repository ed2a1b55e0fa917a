// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members the game calls, plus the
// frame loop that the example drives (Application.Run, Frame, Pause). Nothing is drawn or played.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		// The loaded scene's objects; prefabs are kept out of it and never run.
		public static List<GameObject> scene = new List<GameObject>();

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();
		}
		public static T FindObjectOfType<T>() where T : Component { return FindObjectsOfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Removes the object from the scene at once, and only GameObjects; Unity destroys at the
		/// end of the frame and also destroys components.
		/// </summary>
		public static void Destroy(Object obj) { scene.Remove(obj as GameObject); }
		public static GameObject Prefab(GameObject go) { scene.Remove(go); return go; }

		public static GameObject Instantiate(GameObject original)
		{
			// Copies only this object's components, without children, and Awake waits for the next
			// Frame; Unity clones the whole hierarchy and wakes active clones during Instantiate.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.activeSelf = original.activeSelf;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				Component cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			this.transform = new Transform { gameObject = this };
			scene.Add(this);
		}
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new()
		{
			// Awake waits for the next Frame here; Unity calls it during AddComponent on an active
			// object.
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal virtual Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.awoken = c.started = false;
			return c;
		}
		internal void Call(string method, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, args);
		}
	}

	public class Transform : Component
	{
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		public void SetParent(Transform parent) { this.parent = parent; }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		private List<IEnumerator> routines = new List<IEnumerator>();

		internal override Component Copy()
		{
			MonoBehaviour m = (MonoBehaviour)base.Copy();
			m.routines = new List<IEnumerator>();
			return m;
		}
		// Runs to the first yield now; each yield waits one frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add(routine);
		}
		public void Invoke(string method, float time) { StartCoroutine(InvokeLater(method, time)); }
		private IEnumerator InvokeLater(string method, float time)
		{
			float t = 0;
			do {
				yield return null;
				t += Time.deltaTime;
			} while (t < time);
			Call(method);
		}
		internal void StepCoroutines()
		{
			foreach (IEnumerator r in routines.ToArray()) {
				if (!r.MoveNext()) routines.Remove(r);
			}
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel;
		public static bool isQuit;
		public static string persistentDataPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "PetGame");
		// Run by the engine stand-in on the next frame (ad callbacks and the like).
		public static List<System.Action> later = new List<System.Action>();
		private static System.Action buildScene;
		private static bool reload;

		/// <summary>
		/// The level number is ignored and the saved build action is rerun at the end of the
		/// current Frame, while Unity loads the numbered level.
		/// </summary>
		public static void LoadLevel(int level) { reload = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); isQuit = true; }
		public static void CaptureScreenshot(string fileName)
		{
			// Writes an empty file at once; Unity saves a PNG of the rendered frame.
			File.WriteAllBytes(Path.Combine(persistentDataPath, fileName), new byte[0]);
		}

		public static void Run(System.Action build)
		{
			buildScene = build;
			isQuit = false;
			Directory.CreateDirectory(persistentDataPath);
			Object.scene.Clear();
			build();
		}
		public static void Frame()
		{
			System.Action[] actions = later.ToArray();
			later.Clear();
			foreach (System.Action a in actions) a();
			Component[] all = Object.FindObjectsOfType<Component>();
			// Coroutines step before Awake, Start and Update here; Unity resumes yield-null
			// coroutines after Update.
			foreach (MonoBehaviour m in all.OfType<MonoBehaviour>()) m.StepCoroutines();
			foreach (Component c in all.Where(c => !c.awoken)) {
				c.awoken = true;
				c.Call("Awake");
			}
			foreach (Component c in all) {
				if (!c.started) {
					c.started = true;
					c.Call("Start");
				}
				c.Call("Update");
			}
			if (reload) {
				reload = false;
				Run(buildScene);
			}
		}
		public static void Pause(bool pauseStatus)
		{
			foreach (Component c in Object.FindObjectsOfType<Component>()) c.Call("OnApplicationPause", pauseStatus);
		}
	}

	public static class Mathf { public static float Clamp01(float value) { return System.Math.Clamp(value, 0, 1); } }
	public static class QualitySettings { public static int vSyncCount; }
	public static class Screen { public static int width = 750, height = 1334; }
	/// <summary>
	/// Fixed here; Unity's varies with each frame's real time.
	/// </summary>
	public static class Time { public static float deltaTime = 1.0f / 60; }

	public static class Random
	{
		private static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		// Every line logged, for tests to read.
		public static List<string> lines = new List<string>();
		public static void Log(object message)
		{
			lines.Add("" + message);
			System.Console.WriteLine(message);
		}
	}

	// Kept in a file under persistentDataPath, so a second start finds the first's data.
	public static class PlayerPrefs
	{
		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, string> Load()
		{
			if (!File.Exists(FilePath)) return new Dictionary<string, string>();
			return File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]);
		}
		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Load().TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "\t" + p.Value));
		}
		public static int GetInt(string key, int defaultValue = 0) { return int.Parse(GetString(key, defaultValue.ToString())); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void DeleteAll() { File.Delete(FilePath); }
	}

	// A real GET of an http or file URL, done before the coroutine's next frame.
	public class WWW
	{
		private static System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
		public string text = string.Empty;
		public string error;

		public WWW(string url)
		{
			try {
				System.Uri uri = new System.Uri(url);
				text = uri.IsFile ? File.ReadAllText(uri.LocalPath) : client.GetStringAsync(uri).Result;
			} catch (System.Exception e) {
				error = e.GetBaseException().Message;
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
	}

	public class Texture : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = true; Debug.Log("BGM playing: " + clip.name); }
		public void Stop() { isPlaying = false; Debug.Log("BGM stopped"); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = string.Empty; }
	public class Image : Behaviour { public Color color; }
	public class RawImage : Behaviour { public Texture texture; }
}
