// Stand-in for the Unity engine: time, input, screen, camera, application, log, preferences,
// resources, animator and audio, as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		/// <summary>
		/// The frame's time times timeScale.
		/// </summary>
		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		Escape,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>
	/// What the host has set for the current frame.
	/// </summary>
	public static class Input
	{
		internal static HashSet<KeyCode> mKeysDown = new HashSet<KeyCode>();
		internal static Touch[] mTouches = new Touch[0];

		public static bool GetKeyDown(KeyCode key)
		{
			return mKeysDown.Contains(key);
		}

		public static int touchCount
		{
			get { return mTouches.Length; }
		}

		public static Touch[] touches
		{
			get { return mTouches; }
		}
	}

	public static class Screen
	{
		public static int width
		{
			// Fixed at 1080 here, and the height at 1920, unlike Unity, where both follow the real
			// screen or window.
			get { return 1080; }
		}

		public static int height
		{
			get { return 1920; }
		}
	}

	/// <summary>
	/// An orthographic camera centred on its transform.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Color backgroundColor;

		/// <summary>
		/// The first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get { return Host.Components.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera")); }
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Ignores the camera's rotation and uses the fixed Screen size, unlike Unity, which
			// applies the camera's whole transform and projection.
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
							   c.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize,
							   c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
							   ((position.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height,
							   position.z - c.z);
		}
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}

	public enum RuntimePlatform
	{
		Android,
		IPhonePlayer,
		OSXPlayer,
		tvOS,
	}

	public enum SystemLanguage
	{
		English,
	}

	/// <summary>
	/// The Android player: links and quitting are printed.
	/// </summary>
	public static class Application
	{
		public static RuntimePlatform platform
		{
			// Always Android in this stub, unlike Unity, which reports the platform the player
			// runs on.
			get { return RuntimePlatform.Android; }
		}

		public static string identifier
		{
			get { return "com.example.colorshape"; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "colorshape")).FullName; }
		}

		public static void OpenURL(string url)
		{
			// Only prints the link, where Unity hands it to the system to open.
			Console.WriteLine("[Application] opens " + url);
		}

		public static void Quit()
		{
			// Unlike Unity, the program does not end here: only QuitRequested is set, and frames
			// still run while the host calls Frame.
			Console.WriteLine("[Application] quits");
			Host.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Kept in memory for the life of the program.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> mValues = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return mValues.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return mValues.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			mValues[key] = value;
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return mValues.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			mValues[key] = value;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>
	/// Assets the host registered by path, then files under Resources/ beside the program: a .txt is
	/// a TextAsset, a .asset a ScriptableObject whose "field: value" lines set its fields.
	/// </summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> mLoaded = new Dictionary<string, Object>();

		static string Folder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			var paths = Host.Assets.Select(a => a.Key).Where(p => p.StartsWith(path + "/")).ToList();
			string folder = Path.Combine(Folder, path);
			if (Directory.Exists(folder))
			{
				paths.AddRange(Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
					.Where(f => f.EndsWith(".asset") || f.EndsWith(".txt"))
					.OrderBy(f => f, StringComparer.Ordinal)
					.Select(f => Path.ChangeExtension(Path.GetRelativePath(Folder, f), null).Replace('\\', '/')));
			}
			return paths.Select(p => Load(p, typeof(T))).OfType<T>().ToArray();
		}

		static Object Load(string path, Type type)
		{
			Object asset = Host.Asset(path);
			if (asset is GameObject && typeof(Component).IsAssignableFrom(type))
				return ((GameObject)asset).GetComponent(type);
			if (asset)
				return type.IsInstanceOfType(asset) ? asset : null;

			if (mLoaded.TryGetValue(path, out asset))
				return type.IsInstanceOfType(asset) ? asset : null;
			string file = Path.Combine(Folder, path);
			if (type == typeof(TextAsset) && File.Exists(file + ".txt"))
				asset = new TextAsset { text = File.ReadAllText(file + ".txt") };
			else if (typeof(ScriptableObject).IsAssignableFrom(type) && File.Exists(file + ".asset"))
				asset = ReadAsset(file + ".asset", type);
			else
				return null;
			asset.name = Path.GetFileName(path);
			mLoaded[path] = asset;
			return asset;
		}

		static ScriptableObject ReadAsset(string file, Type type)
		{
			ScriptableObject asset = ScriptableObject.CreateInstance(type);
			foreach (string line in File.ReadAllLines(file))
			{
				int colon = line.IndexOf(':');
				if (colon < 0)
					continue;
				FieldInfo field = type.GetField(line.Substring(0, colon).Trim(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				string value = line.Substring(colon + 1).Trim();
				if (field == null)
					throw new InvalidDataException(file + ": " + type.Name + " has no field in '" + line + "'");
				if (typeof(Object).IsAssignableFrom(field.FieldType))
					field.SetValue(asset, Load(value, field.FieldType));
				else if (field.FieldType.IsEnum)
					field.SetValue(asset, Enum.Parse(field.FieldType, value));
				else
					field.SetValue(asset, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
			}
			return asset;
		}
	}

	/// <summary>
	/// Keeps the state it is given. The clips' events are the host's data: AddEvent names the
	/// messages a trigger or state sends, and they reach the object's scripts on the next frame.
	/// </summary>
	public class Animator : Behaviour
	{
		internal static List<Tuple<int, Animator, string[]>> mQueue = new List<Tuple<int, Animator, string[]>>();

		[NonSerialized] Dictionary<string, bool> mBools = new Dictionary<string, bool>();
		Dictionary<string, string[]> mEvents = new Dictionary<string, string[]>();

		public void AddEvent(string triggerOrState, params string[] messages)
		{
			mEvents[triggerOrState] = messages;
		}

		public void SetTrigger(string name)
		{
			// In Unity this sets a parameter that the state machine's transitions read; here it
			// only queues the events registered under the name, as Play does.
			Play(name);
		}

		public void SetBool(string name, bool value)
		{
			// Stored but read by nothing in this stub, so unlike Unity it changes no animation
			// state.
			mBools[name] = value;
		}

		public void Play(string stateName)
		{
			string[] messages;
			if (mEvents.TryGetValue(stateName, out messages))
				mQueue.Add(Tuple.Create(Host.CurrentFrame, this, messages));
		}

		/// <summary>
		/// Empty here, unlike Unity, where it evaluates the animator by deltaTime.
		/// </summary>
		public void Update(float deltaTime)
		{
		}

		internal static void SendEvents(int frame)
		{
			foreach (var queued in mQueue.Where(q => q.Item1 < frame).ToList())
			{
				mQueue.Remove(queued);
				Animator animator = queued.Item2;
				if (!animator || !animator.gameObject.activeInHierarchy)
					continue;
				foreach (string message in queued.Item3)
				{
					foreach (Component c in animator.gameObject.mComponents.ToList())
						Host.Send(c, message);
				}
			}
		}
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Keeps only the name; unlike Unity, the length, channels, frequency and stream
			// arguments make no sample data.
			return new AudioClip { name = name };
		}
	}

	/// <summary>
	/// No sound comes out: a clip that plays is printed.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine("[Sound] " + clip.name);
		}
	}
}
