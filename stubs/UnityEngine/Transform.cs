// Stands in for the engine's Transform and RectTransform: the object hierarchy and its local and
// world pose (position, rotation, scale), and the UI rectangle of a RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each object's parent link, child list and local position, rotation and scale, and
	/// works out the world pose by stacking the local poses up the parent chain each time it is
	/// read; SetParent keeps the world pose by saving it before relinking and writing it back
	/// afterwards, and a RectTransform adds only a size and pivot on top of this.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		[System.NonSerialized] internal Transform parentTransform;
		[System.NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == parentTransform) return;
			for (Transform t = parent; t != null; t = t.parentTransform)
				if (t == this) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool before = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = parent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Engine.ActiveChanged(gameObject, before);
		}

		static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPos + localRot * Vector3.Scale(localScl, point);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			p = Quaternion.Inverse(localRot) * (p - localPos);
			return new Vector3(Div(p.x, localScl.x), Div(p.y, localScl.y), Div(p.z, localScl.z));
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude < 1e-12f) return;
			rotation = Quaternion.LookRotation(dir, Vector3.up);
		}

		// Turns about the object's own axes.
		public void Rotate(Vector3 eulers)
		{
			localRot = localRot * Quaternion.Euler(eulers);
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children)
					if (c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}

		internal virtual void CopyPose(Transform from)
		{
			localPos = from.localPos;
			localRot = from.localRot;
			localScl = from.localScl;
		}
	}

	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal,
			Vertical
		}

		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform()
		{
		}

		// Anchors are taken as one point at the parent's pivot, so this is the local x and y.
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPos.x, localPos.y); }
			set { localPos = new Vector3(value.x, value.y, localPos.z); }
		}

		// The rectangle in local space; anchors are taken as one point, so its size is sizeDelta.
		public Rect rect
		{
			get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal)
				sizeDelta = new Vector2(size, sizeDelta.y);
			else
				sizeDelta = new Vector2(sizeDelta.x, size);
		}

		internal override void CopyPose(Transform from)
		{
			base.CopyPose(from);
			RectTransform r = from as RectTransform;
			if (r == null) return;
			sizeDelta = r.sizeDelta;
			pivot = r.pivot;
		}
	}
}
