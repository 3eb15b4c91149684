// Stand-in for the Unity engine's services and plain components: Application, Screen, Input,
// Debug, SystemInfo, Resources, Animator, audio, Camera and Light. The host sets what a device
// would give (data folder, device id, language, keys).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }
	public enum SystemLanguage { English, Korean, Unknown }
	public enum KeyCode { None, Return, Space, A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Application
	{
		// The host's data folder; the save goes next to persistentDataPath.
		public static string dataFolder = ".";
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string dataPath { get { return dataFolder + "/Data"; } }
		public static string persistentDataPath { get { return dataFolder + "/files"; } }

		public static void LoadLevel(string name) { Frame.RequestLoad(name); }

		// Prints the address and opens nothing.
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "host-device";
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;

		/// <summary>
		/// bFullscreen is ignored and the size changes at once, unlike Unity, where a resolution
		/// change takes effect when the current frame ends.
		/// </summary>
		public static void SetResolution(int nWidth, int nHeight, bool bFullscreen) { width = nWidth; height = nHeight; }
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> s_setHeld = new HashSet<KeyCode>(), s_setDown = new HashSet<KeyCode>(), s_setUp = new HashSet<KeyCode>();

		// Called by the host; GetKeyDown and GetKeyUp hold for the next frame.
		public static void SetKey(KeyCode key, bool bDown)
		{
			if (bDown) { s_setHeld.Add(key); s_setDown.Add(key); }
			else { s_setHeld.Remove(key); s_setUp.Add(key); }
		}

		internal static void EndFrame() { s_setDown.Clear(); s_setUp.Clear(); }

		public static bool GetKey(KeyCode key) { return s_setHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_setDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_setUp.Contains(key); }
	}

	public static class Debug
	{
		public static Action<string> logHandler = Console.WriteLine;

		public static void Log(object message) { logHandler(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { logHandler("Error: " + message); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float spatialBlend;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false when a non-looping
		/// clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	// Holds the name of the state it was told to play.
	public class Animator : Behaviour
	{
		public string state = string.Empty;

		public void Play(string stateName) { state = stateName; }
		/// <summary>
		/// The transition time is ignored and the state switches at once.
		/// </summary>
		public void CrossFade(string stateName, float fTransition) { state = stateName; }
		public void Stop() { state = string.Empty; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float[] layerCullDistances = new float[32];
		public float fieldOfView = 60f;

		// The enabled camera tagged MainCamera.
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); } }

		private float Extent { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }
		private float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = Math.Abs(v.z) < 1e-4f ? 1e-4f : v.z;
			return new Vector3(0.5f + v.x / (z * Extent * Aspect) * 0.5f, 0.5f + v.y / (z * Extent) * 0.5f, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			Vector3 v = new Vector3((p.x - 0.5f) * 2f * p.z * Extent * Aspect, (p.y - 0.5f) * 2f * p.z * Extent, p.z);
			return transform.position + transform.rotation * v;
		}
	}

	public static class Resources
	{
		// Prefab builders by path, or by folder as "Folder/*"; the host registers them.
		public static readonly Dictionary<string, Func<string, GameObject>> prefabs = new Dictionary<string, Func<string, GameObject>>();

		public class Prefab : Object
		{
			internal Func<string, GameObject> m_build;
		}

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		/// <summary>
		/// Unlike Unity, any AudioClip path gives a clip even with no asset behind it, and a prefab
		/// path gives a Prefab wrapping its builder rather than a GameObject.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset))
			{
				string strFile = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
				return File.Exists(strFile) ? new TextAsset { name = path, text = File.ReadAllText(strFile) } : null;
			}
			// A blank clip of one second.
			if (type == typeof(AudioClip)) return new AudioClip { name = path, length = 1f };

			Func<string, GameObject> build;
			int nSlash = path.LastIndexOf('/');
			if (prefabs.TryGetValue(path, out build) || (nSlash > 0 && prefabs.TryGetValue(path.Substring(0, nSlash) + "/*", out build)))
				return new Prefab { name = path, m_build = build };
			return null;
		}
	}
}
