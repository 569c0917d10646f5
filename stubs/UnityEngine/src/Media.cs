// Stand-in for the engine's audio, animation, particles and other media: they keep their settings and
// play nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float panStereo { get; set; }
		public bool bypassEffects { get; set; }
		public bool bypassListenerEffects { get; set; }
		public bool bypassReverbZones { get; set; }
		public void Play() { }
		public void Stop() { }
	}

	public enum WrapMode { Once = 1, Loop = 2 }
	public enum AnimationPlayMode { Queue = 1 }

	public sealed class AnimationClip : Object { }

	public sealed class Animation : Behaviour
	{
		[SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationClip GetClip(string name) => clips.FirstOrDefault(c => c != null && c.name == name) ?? (clip != null && clip.name == name ? clip : null);
		public bool Play(string animation) => GetClip(animation) != null;
		public bool Play(string animation, AnimationPlayMode mode) => Play(animation);
		public void CrossFade(string animation, float fadeLength) { }
	}

	public sealed class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
		public void Clear() { }
		public void Emit(int count) { }
	}

	public sealed class ParticleSystemRenderer : Renderer { }
	public sealed class LineRenderer : Renderer { }

	public struct GradientColorKey
	{
		public Color color;
		public float time;
	}

	public struct GradientAlphaKey
	{
		public float alpha, time;
	}

	public class Gradient
	{
		GradientColorKey[] colors = { new GradientColorKey { color = Color.white } };
		GradientAlphaKey[] alphas = { new GradientAlphaKey { alpha = 1f } };

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			colors = colorKeys.OrderBy(k => k.time).ToArray();
			alphas = alphaKeys.OrderBy(k => k.time).ToArray();
		}

		public Color Evaluate(float time)
		{
			var c = Lerp(colors.Select(k => (k.time, new Vector4(k.color.r, k.color.g, k.color.b, 0))).ToArray(), time);
			var a = Lerp(alphas.Select(k => (k.time, new Vector4(k.alpha, 0, 0, 0))).ToArray(), time);
			return new Color(c.x, c.y, c.z, a.x);
		}

		static Vector4 Lerp((float time, Vector4 v)[] keys, float t)
		{
			if (t <= keys[0].time) return keys[0].v;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
				{
					var f = Mathf.InverseLerp(keys[i - 1].time, keys[i].time, t);
					Vector4 a = keys[i - 1].v, b = keys[i].v;
					return new Vector4(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f, a.w + (b.w - a.w) * f);
				}
			return keys[keys.Length - 1].v;
		}
	}

	public struct Matrix4x4
	{
		// The rotation part; the rest of the matrix is not used by the scripts.
		public float m00, m10, m20, m01, m11, m21, m02, m12, m22;

		public Vector4 GetColumn(int i) => i == 0 ? new Vector4(m00, m10, m20, 0) : i == 1 ? new Vector4(m01, m11, m21, 0) : new Vector4(m02, m12, m22, 0);
	}

	public sealed class RenderTexture : Texture
	{
		/// <summary>
		/// The depth argument is ignored here; Unity uses it as the bit count of the depth buffer.
		/// </summary>
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}
}
