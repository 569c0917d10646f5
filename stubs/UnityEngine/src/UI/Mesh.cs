// Stand-in for the engine's UI mesh types and layout/rect helpers, for running the scripts outside the engine.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector2 uv1;
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
			cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = rect.InverseTransformPoint(cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint));
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	// A graphic's vertices; the stand-in builds no mesh, so it holds none.
	public class VertexHelper
	{
		readonly List<UIVertex> vertices = new List<UIVertex>();
		public void SetUIVertex(UIVertex vertex, int i) => vertices[i] = vertex;
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			stream.AddRange(vertices);
		}
	}

	public abstract class BaseMeshEffect : UIBehaviour { }

	public static class LayoutUtility
	{
		public static float GetPreferredWidth(RectTransform rect)
		{
			var element = rect.GetComponent<LayoutElement>();
			if (element != null && element.preferredWidth >= 0) return element.preferredWidth;
			var text = rect.GetComponent<Text>();
			return text != null ? text.preferredWidth : rect.rect.width;
		}
	}
}

// The scripts import the namespace and call nothing in it.
namespace UnityEngine.Assertions
{
	public static class Assert { }
}
