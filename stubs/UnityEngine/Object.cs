// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with just the members that the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_bDestroyed;

		public virtual string name { get; set; }

		internal virtual bool IsAlive { get { return !m_bDestroyed; } }

		// A destroyed object compares equal to null and converts to false, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool bNullA = a is null || !a.IsAlive;
			bool bNullB = b is null || !b.IsAlive;
			if (bNullA || bNullB) return bNullA && bNullB;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object obj) { return !(obj is null) && obj.IsAlive; }

		public static Object Instantiate(Object original)
		{
			Resources.Prefab prefab = original as Resources.Prefab;
			// Only a prefab from this stub's Resources can be cloned, and any other object, such
			// as a GameObject already in the scene, throws here; Unity clones any Object that is
			// not null.
			if (prefab == null) throw new ArgumentException("The Object you want to instantiate is null.");
			return prefab.m_build(prefab.name);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject obj = (GameObject)Instantiate(original);
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			return obj;
		}

		// Destroyed at the end of the frame, after OnDestroy.
		public static void Destroy(Object obj)
		{
			if (obj) Frame.s_lstDestroy.Add(obj);
		}

		// Destroyed at the end of the first frame whose game time reaches t seconds from now.
		public static void Destroy(Object obj, float t)
		{
			if (obj) Frame.s_lstDelayed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static T FindObjectOfType<T>() where T : Component { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Component
		{
			return Frame.s_lstObjects.Where(o => o && (includeInactive || o.activeInHierarchy)).SelectMany(o => o.m_lstComponents).OfType<T>().Where(c => c).ToArray();
		}

		/// <summary>
		/// Gives just the name, unlike Unity, which adds the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_lstComponents = new List<Component>();
		private bool m_bActive = true;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Frame.s_lstObjects.Add(this);
		}

		public bool activeSelf { get { return m_bActive; } }
		public bool activeInHierarchy { get { return m_bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable is sent, and a behaviour added while
		/// inactive never gets Awake later, whereas Unity sends these when the active state
		/// changes.
		/// </summary>
		public void SetActive(bool bActive) { m_bActive = bActive; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			Attach(component);
			if (component is MonoBehaviour && activeInHierarchy) Frame.Call((MonoBehaviour)component, "Awake");
			return component;
		}

		private void Attach(Component component)
		{
			component.m_gameObject = this;
			m_lstComponents.Add(component);
			if (component is MonoBehaviour) Frame.s_lstBehaviours.Add((MonoBehaviour)component);
		}

		public T GetComponent<T>() { return m_lstComponents.Where(c => c).OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return m_lstComponents.Where(c => c).OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		// This object and its active descendants, depth first.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> lst = new List<T>();
			Collect(this, lst);
			return lst.ToArray();
		}

		private static void Collect<T>(GameObject obj, List<T> lst)
		{
			if (!obj.activeInHierarchy) return;
			lst.AddRange(obj.m_lstComponents.Where(c => c).OfType<T>());
			foreach (Transform child in obj.transform.m_lstChildren.ToArray()) Collect(child.gameObject, lst);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, 0); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, 1); }

		private void SendMessage(string methodName, object value, int nArgs)
		{
			// A message that no behaviour has a method for is dropped silently, unlike Unity,
			// whose default SendMessage logs an error when there is no receiver.
			foreach (MonoBehaviour behaviour in m_lstComponents.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo method = Frame.FindMethod(behaviour.GetType(), methodName, nArgs);
				if (method != null) Frame.Invoke(behaviour, method, nArgs == 0 ? null : new object[] { value });
			}
		}

		public static GameObject Find(string name)
		{
			return Frame.s_lstObjects.FirstOrDefault(o => o && o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// Any tag is accepted and one that no object has gives an empty array; Unity throws
			// for a tag that is not defined in the project.
			return Frame.s_lstObjects.Where(o => o && o.activeInHierarchy && o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

		internal override bool IsAlive { get { return !m_bDestroyed && m_gameObject != null && !m_gameObject.m_bDestroyed; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bStarted;
		internal readonly List<KeyValuePair<IEnumerator, int>> m_lstCoroutines = new List<KeyValuePair<IEnumerator, int>>();

		public static void print(object message) { Debug.Log(message); }

		// Runs to the first yield now; the rest resumes on later frames.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) m_lstCoroutines.Add(new KeyValuePair<IEnumerator, int>(routine, Frame.frameCount));
		}
	}
}
