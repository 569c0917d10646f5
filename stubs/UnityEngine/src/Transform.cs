// Stand-in for the engine's Transform and RectTransform: the object tree and its poses.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the tree as a parent link plus child lists, and recomputes world position, rotation
	/// and scale through the parent chain on every read. Reparenting with world position kept
	/// rewrites the local pose, dividing scale axis by axis, and calls EngineLoop.ActiveChanged
	/// when activeInHierarchy changes.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parent0;
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform() { }

		internal void CopyPose(Transform src)
		{
			localPosition = src.localPosition;
			localRotation = src.localRotation;
			localScale = src.localScale;
			if (this is RectTransform r && src is RectTransform s) r.CopyRect(s);
		}

		public Transform parent { get => parent0; set => SetParent(value, true); }
		public Transform root => parent0 == null ? this : parent0.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parent0) return;
			Vector3 pos = position, scale = lossyScale;
			var rot = rotation;
			var wasActive = gameObject.activeInHierarchy;
			parent0?.children.Remove(this);
			parent0 = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (wasActive != gameObject.activeInHierarchy) EngineLoop.ActiveChanged(gameObject, !wasActive);
		}

		static float Div(float a, float b) => b == 0 ? a : a / b;

		public int GetSiblingIndex() => parent0 == null ? 0 : parent0.children.IndexOf(this);
		public void SetSiblingIndex(int index)
		{
			if (parent0 == null) return;
			parent0.children.Remove(this);
			parent0.children.Insert(System.Math.Clamp(index, 0, parent0.children.Count), this);
		}
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		public Vector3 position
		{
			get => parent0 == null ? localPosition : parent0.TransformPoint(localPosition);
			set => localPosition = parent0 == null ? value : parent0.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parent0 == null ? localRotation : parent0.rotation * localRotation;
			set => localRotation = parent0 == null ? value : Quaternion.Inverse(parent0.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parent0 == null ? localScale : Vector3.Scale(parent0.lossyScale, localScale);
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		internal Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p)
		{
			var local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parent0 == null ? local : parent0.TransformPoint(local);
		}

		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public Vector3 TransformVector(Vector3 v) => TransformPoint(v) - TransformPoint(Vector3.zero);

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parent0 != null) p = parent0.InverseTransformPoint(p);
			var v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		// Turns by Euler angles in degrees about the object's own axes.
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

		// The direct child of that name.
		public Transform FindChild(string name) => children.Find(c => c.name == name);
	}

	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

		internal RectTransform() { }

		internal void CopyRect(RectTransform s)
		{
			anchorMin = s.anchorMin;
			anchorMax = s.anchorMax;
			pivot = s.pivot;
			sizeDelta = s.sizeDelta;
		}

		Vector2 ParentSize => parent is RectTransform p ? p.rect.size : Vector2.zero;

		public Rect rect
		{
			get
			{
				var size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, ParentSize);
				return new Rect(Vector2.Scale(pivot, size) * -1f, size);
			}
		}

		// The pivot's place relative to the anchors, kept as the local position.
		public Vector2 anchoredPosition
		{
			// Read and written as the local position whatever the anchors are, whereas in Unity
			// the two differ unless the anchors' reference point sits at the parent's pivot.
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}

		// Offsets of the lower-left and upper-right corners from their anchors.
		public Vector2 offsetMin
		{
			get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
			set
			{
				var d = value - offsetMin;
				sizeDelta -= d;
				anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
			}
		}

		public Vector2 offsetMax
		{
			get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
			set
			{
				var d = value - offsetMax;
				sizeDelta += d;
				anchoredPosition += Vector2.Scale(d, pivot);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			var fromParent = (anchorMax - anchorMin)[(int)axis] * ParentSize[(int)axis];
			var s = sizeDelta;
			s[(int)axis] = size - fromParent;
			sizeDelta = s;
		}

		public void GetWorldCorners(Vector3[] corners)
		{
			var r = rect;
			corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin));
			corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
			corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax));
			corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
		}
	}
}
