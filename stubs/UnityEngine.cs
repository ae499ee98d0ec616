// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems and
// UnityEngine.SceneManagement), the host that loads the game's scripts; it is not rebuilt. It runs the
// scripts' lifecycle as Unity does, and a frame loop on a clock that the host part, Engine, advances.
// Nothing is drawn and no sound is heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		/// <summary>Copies a GameObject with its components and children, as a prefab is placed.</summary>
		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.SetActive(false);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)c.MemberwiseClone();
				if (clone is MonoBehaviour script)
					script.awoken = script.scheduled = false;
				copy.Add(clone);
			}
			foreach (Transform child in original.transform.children)
				Instantiate(child.gameObject).transform.parent = copy.transform;
			copy.SetActive(original.activeSelf);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				go.components.ForEach(c => c.destroyed = true);
				go.transform.children.ForEach(t => Destroy(t.gameObject));
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = Add(new Transform());
		}

		public T AddComponent<T>() where T : Component, new() => Add(new T());

		internal T Add<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script && activeInHierarchy)
				script.Enable();
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>Activating runs Awake (once) and OnEnable through the hierarchy that becomes active.</summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				Enable();
		}

		void Enable()
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				script.Enable();
			foreach (Transform child in transform.children.ToList())
				if (child.gameObject.activeSelf)
					child.gameObject.Enable();
		}

		/// <summary>Calls the named method, public or private, on every script of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one, eulerAngles;

		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, scheduled;

		internal void Enable()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake", null);
			}
			Engine.Call(this, "OnEnable", null);
			if (!scheduled)
			{
				scheduled = true;
				Engine.starting.Add(this);
			}
		}

		public static void print(object message) => Debug.Log(message);

		/// <summary>Runs the routine up to its first yield now, the rest on the clock.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			float until = 0;
			Func<bool> step = () =>
			{
				if (Engine.time < until)
					return true;
				if (!routine.MoveNext())
					return false;
				if (routine.Current is WaitForSeconds wait)
					until = Engine.time + wait.seconds;
				return true;
			};
			if (step())
				Engine.Schedule(this, false, step);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			float next = Engine.time + time;
			Engine.Schedule(this, true, () =>
			{
				if (Engine.time >= next)
				{
					next += repeatRate;
					Engine.Call(this, methodName, null);
				}
				return true;
			});
		}

		public void CancelInvoke() => Engine.jobs.RemoveAll(job => job.owner == this && job.invoke);
	}

	/// <summary>
	/// The host part of this stand-in, Unity's player loop: the clock, Start before a script's first
	/// frame, then coroutines, invokes, tweens and the store's answers.
	/// </summary>
	public static class Engine
	{
		internal class Job
		{
			public Object owner;
			public bool invoke;
			public Func<bool> step;
		}

		public static float time { get; private set; }
		/// <summary>When set, overrides the machine's network for Application.internetReachability.</summary>
		public static bool? online;
		internal static List<MonoBehaviour> starting = new List<MonoBehaviour>();
		internal static List<Job> jobs = new List<Job>();

		internal static void Schedule(Object owner, bool invoke, Func<bool> step) => jobs.Add(new Job { owner = owner, invoke = invoke, step = step });

		internal static void Later(Action action) => Schedule(null, false, () => { action(); return false; });

		public static void Frame()
		{
			time += 1f / 30;
			foreach (MonoBehaviour script in starting.ToList())
				if (script.gameObject.activeInHierarchy)
				{
					starting.Remove(script);
					Call(script, "Start", null);
				}
			foreach (Job job in jobs.ToList())
				if (jobs.Contains(job) && (job.owner != null && !job.owner || !job.step()))
					jobs.Remove(job);
		}

		/// <summary>Advances the clock until nothing is left to run, for at most the given seconds.</summary>
		public static void Run(float seconds)
		{
			for (float end = time + seconds; time < end && (jobs.Count > 0 || starting.Count > 0);)
				Frame();
		}

		/// <summary>Starts over as a new run of the game that keeps its PlayerPrefs in the given file.</summary>
		public static void Reset(string playerPrefsFile)
		{
			time = 0;
			starting.Clear();
			jobs.Clear();
			online = null;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Purchasing.CatalogueStore.paid = false;
			PlayerPrefs.Open(playerPrefsFile);
		}

		/// <summary>Calls a script's method by name, public or private; a value goes to its parameter, converted to its type.</summary>
		internal static void Call(object target, string method, object value)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			ParameterInfo[] p = m.GetParameters();
			object[] args = p.Length == 0 ? null : new[] { p[0].ParameterType.IsPrimitive ? Convert.ChangeType(value, p[0].ParameterType) : value };
			m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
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

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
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

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public static class Resources
	{
		/// <summary>The file at this path, without extension, under the game's Resources folder: a Sprite for a .png, else an AudioClip.</summary>
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
				return null;
			Object asset = Path.GetExtension(file) == ".png" ? new Sprite() : new AudioClip();
			asset.name = Path.GetFileName(path);
			return asset;
		}

		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	/// <summary>Keeps its values in a plain file, a "key TAB value" line each, that Save writes and the next run reads.</summary>
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).ToDictionary(kv => kv[0], kv => kv[1])
			: new Dictionary<string, string>();

		internal static void Open(string path)
		{
			file = path;
			values = null;
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value.ToString();
		public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : "";
		public static void Save() => File.WriteAllLines(file, Values.Select(kv => kv.Key + "\t" + kv.Value));
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>Reachable while a network interface other than loopback is up.</summary>
		public static NetworkReachability internetReachability => Engine.online ?? NetworkInterface.GetAllNetworkInterfaces()
			.Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
			? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class SerializeField : Attribute { }

	public class UnassignedReferenceException : Exception { }
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Scenes are not written: this says which one would load.</summary>
		public static void LoadScene(string sceneName) => Console.WriteLine("LoadScene " + sceneName);
	}
}
