// Replacement of the tween library's path component, for running the scripts outside the engine.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	// A path set up on the object (its waypoints and timing are scene data); DOPlay runs it, DORewind puts it back.
	public class DOTweenPath : MonoBehaviour
	{
		public float duration = 1;
		public Ease easeType = Ease.OutQuad;
		public PathType pathType = PathType.CatmullRom;
		public List<Vector3> wps = new List<Vector3>();
		Tween tween;

		public void DOPlay()
		{
			if (tween == null || !tween.active) tween = transform.DOPath(wps.ToArray(), duration, pathType).SetEase(easeType).SetAutoKill(false).SetTarget(this);
			else tween.Play();
		}

		public void DORewind() => tween?.Rewind(false, true);
	}
}
