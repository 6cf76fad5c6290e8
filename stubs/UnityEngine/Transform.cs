// Stand-in for Unity's Transform: local position, rotation and scale in a parent chain; Find on a
// placeholder creates the missing objects of the path.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform m_Parent;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_Parent)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_Parent != null) m_Parent.children.Remove(this);
			m_Parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				rotation = rot;
				position = pos;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			EngineHost.RefreshActivation(gameObject);
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Vector3 lossyScale
		{
			// Scales multiply per axis with no regard to rotation; Unity's lossyScale also folds
			// in rotated, non-uniformly scaled parents.
			get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		// Children as a path names them: a field placeholder's own parent (a holder) is looked through.
		internal IEnumerable<Transform> Visible()
		{
			foreach (Transform c in children)
				if (c.gameObject.holder) foreach (Transform d in c.Visible()) yield return d;
				else yield return c;
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				// Objects marked destroyed are skipped at once, whereas in Unity an object passed
				// to Destroy stays findable until the frame ends.
				Transform next = t.Visible().FirstOrDefault(c => c.gameObject.name == part && !c.gameObject.destroyed);
				if (next == null)
				{
					if (!t.gameObject.placeholder || t.gameObject.destroyed) return null;
					next = EngineHost.NewPlaceholder(part, t).transform;
				}
				t = next;
			}
			return t;
		}
	}
}
