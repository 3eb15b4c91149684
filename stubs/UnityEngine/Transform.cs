// Stand-in for the Unity engine's Transform: a local pose under an optional parent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		private Vector3 m_vecLocalPosition = Vector3.zero;
		private Quaternion m_qLocalRotation = Quaternion.identity;
		private Transform m_Parent;
		internal readonly List<Transform> m_lstChildren = new List<Transform>();

		internal Transform() { }

		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localPosition { get { return m_vecLocalPosition; } set { m_vecLocalPosition = value; } }
		public Quaternion localRotation { get { return m_qLocalRotation; } set { m_qLocalRotation = value; } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_vecLocalPosition : m_Parent.TransformPoint(m_vecLocalPosition); }
			set { m_vecLocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_qLocalRotation : m_Parent.rotation * m_qLocalRotation; }
			set { m_qLocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 vecPos = position;
				Quaternion qRot = rotation;
				if (m_Parent != null) m_Parent.m_lstChildren.Remove(this);
				m_Parent = value;
				if (value != null) value.m_lstChildren.Add(this);
				position = vecPos;
				rotation = qRot;
			}
		}

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return m_lstChildren.Count; } }
		public Transform GetChild(int nIndex) { return m_lstChildren[nIndex]; }
		/// <summary>
		/// Matches only a direct child by its exact name, unlike Unity, which also takes a path
		/// such as a/b to look deeper.
		/// </summary>
		public Transform Find(string name) { return m_lstChildren.FirstOrDefault(t => t && t.name == name); }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		public void Translate(Vector3 v) { position += rotation * v; }
		public void Rotate(Vector3 eulers) { m_qLocalRotation = m_qLocalRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.magnitude > 1e-5f) rotation = Quaternion.LookRotation(dir);
		}
	}
}
