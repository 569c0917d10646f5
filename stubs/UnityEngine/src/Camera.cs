// Stand-in for the engine's Camera and Screen, for running the scripts outside the engine (a fixed screen, orthographic view).
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public static Camera main => Object.FindObjectOfType<Camera>();
		public float orthographicSize { get; set; } = 5f;
		public CameraClearFlags clearFlags { get; set; }
		public int cullingMask { get; set; } = -1;
		public float depth { get; set; }
		float? aspectSet;
		/// The screen's aspect until one is set.
		public float aspect { get => aspectSet ?? (float)Screen.width / Screen.height; set => aspectSet = value; }
		public RenderTexture targetTexture { get; set; }
		/// <summary>
		/// Draws nothing here, unlike Unity, which renders the camera's view into its target.
		/// </summary>
		public void Render() { }
		public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = ScreenToWorldPoint(p), direction = transform.forward };

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var unit = 2f * orthographicSize / Screen.height;
			return transform.TransformPoint(new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z));
		}

		internal Vector3 WorldToScreenPoint(Vector3 p)
		{
			var unit = 2f * orthographicSize / Screen.height;
			var local = transform.InverseTransformPoint(p);
			return new Vector3(local.x / unit + Screen.width / 2f, local.y / unit + Screen.height / 2f, local.z);
		}
	}

	public enum CameraClearFlags { }

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		/// <summary>
		/// A fixed 96 here, where Unity reports the device's own value.
		/// </summary>
		public static float dpi => 96f;
		public static int sleepTimeout { get; set; }
		public static Resolution currentResolution => new Resolution { width = width, height = height };
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
