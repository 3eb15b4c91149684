// Stand-in for the Unity engine's player loop, which the host drives one frame at a time: Start,
// Update, coroutines, contacts, destroys and then a pending LoadLevel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Frame
	{
		internal static readonly List<GameObject> s_lstObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_lstBehaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> s_lstDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<Object, float>> s_lstDelayed = new List<KeyValuePair<Object, float>>();
		private static string s_strPendingLevel;

		public static int frameCount;
		public static string loadedLevelName;
		// The host builds the named scene.
		public static Action<string> LoadScene;

		internal static void RequestLoad(string strLevel) { s_strPendingLevel = strLevel; }

		public static void Step(float fSeconds)
		{
			frameCount++;
			Time.deltaTime = fSeconds * Time.timeScale;
			Time.time += Time.deltaTime;

			// Scripts made during a Start start in the same frame.
			for (bool bStarted = true; bStarted;)
			{
				bStarted = false;
				foreach (MonoBehaviour b in s_lstBehaviours.ToArray())
				{
					if (b.m_bStarted || !Runs(b)) continue;
					b.m_bStarted = true;
					bStarted = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in s_lstBehaviours.ToArray())
				if (b.m_bStarted && Runs(b)) Call(b, "Update");

			foreach (MonoBehaviour b in s_lstBehaviours.ToArray())
			{
				// Coroutines of an inactive object are only skipped here and resume once it is
				// active again, unlike Unity, which stops every coroutine of a GameObject when it
				// is deactivated.
				if (!b || !b.gameObject.activeInHierarchy) continue;
				foreach (KeyValuePair<IEnumerator, int> routine in b.m_lstCoroutines.ToArray())
				{
					if (routine.Value >= frameCount) continue;
					b.m_lstCoroutines.Remove(routine);
					// The value a coroutine yields is ignored, so it resumes on the next frame
					// whatever it yielded, unlike Unity, which honours yield instructions such as
					// WaitForSeconds.
					if (Run(routine.Key)) b.m_lstCoroutines.Add(new KeyValuePair<IEnumerator, int>(routine.Key, frameCount));
				}
			}

			Physics.Step();
			s_lstDestroy.AddRange(s_lstDelayed.Where(d => d.Value <= Time.time).Select(d => d.Key));
			s_lstDelayed.RemoveAll(d => d.Value <= Time.time);
			FlushDestroy();
			Input.EndFrame();

			if (s_strPendingLevel != null)
			{
				string strLevel = s_strPendingLevel;
				s_strPendingLevel = null;
				Load(strLevel);
			}
		}

		// Clears the scene and asks the host for the named one.
		public static void Load(string strLevel)
		{
			foreach (GameObject obj in s_lstObjects.ToArray()) Object.Destroy(obj);
			FlushDestroy();
			s_strPendingLevel = null;
			loadedLevelName = strLevel;
			if (LoadScene != null) LoadScene(strLevel);
		}

		private static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		private static bool Run(IEnumerator routine)
		{
			try { return routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); return false; }
		}

		private static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> s_dicMethods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		// A script's method by name and argument count, looked up once per type.
		internal static MethodInfo FindMethod(Type type, string strMethod, int nArgs)
		{
			Tuple<Type, string, int> key = Tuple.Create(type, strMethod, nArgs);
			MethodInfo method;
			if (!s_dicMethods.TryGetValue(key, out method))
			{
				method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == strMethod && m.GetParameters().Length == nArgs);
				s_dicMethods[key] = method;
			}
			return method;
		}

		internal static void Call(MonoBehaviour b, string strMethod)
		{
			MethodInfo method = FindMethod(b.GetType(), strMethod, 0);
			if (method != null) Invoke(b, method, null);
		}

		// An exception in a script is logged and the frame goes on, as in the engine.
		internal static void Invoke(MonoBehaviour b, MethodInfo method, object[] args)
		{
			try { method.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		private static void FlushDestroy()
		{
			while (s_lstDestroy.Count > 0)
			{
				Object obj = s_lstDestroy[0];
				s_lstDestroy.RemoveAt(0);
				if (!obj) continue;
				if (obj is GameObject) DestroyObject((GameObject)obj);
				else DestroyComponent((Component)obj);
			}
		}

		private static void DestroyObject(GameObject obj)
		{
			foreach (Transform child in obj.transform.m_lstChildren.ToArray()) if (child) DestroyObject(child.gameObject);
			foreach (Component c in obj.m_lstComponents.ToArray()) DestroyComponent(c);
			obj.m_bDestroyed = true;
			if (obj.transform.parent != null) obj.transform.parent.m_lstChildren.Remove(obj.transform);
			s_lstObjects.Remove(obj);
		}

		private static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour)
			{
				MonoBehaviour b = (MonoBehaviour)c;
				Call(b, "OnDestroy");
				b.m_lstCoroutines.Clear();
				s_lstBehaviours.Remove(b);
			}
			c.m_bDestroyed = true;
			c.gameObject.m_lstComponents.Remove(c);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
	}
}
