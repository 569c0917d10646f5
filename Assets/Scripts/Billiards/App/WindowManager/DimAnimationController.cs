/*
 * Fades a dim overlay image for window transitions. AnimationIn tweens its alpha to FadeIn over
 * Duration seconds, AnimationOut tweens it back to zero, and OnDestroy stops any fade still
 * running.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.WindowManager
{
	public class DimAnimationController : MonoBehaviour, IWindowAnimationIn, IWindowAnimationOut
	{
		/* Private Variables */

		[SerializeField]
		private Image Dim;

		[SerializeField]
		private float Duration = 0.2f;

		/// <summary>
		/// Target alpha for the dim, in the range 0 to 1, so 0.5 is half opaque.
		/// </summary>
		[SerializeField]
		private float FadeIn = 0.5f;

		/* Awake */

		public void Awake()
		{
			// A zero duration sets the alpha at once, so the dim starts invisible before the first
			// AnimationIn.
			Dim.DOFade(0, 0);
		}

		/* IWindowAnimationIn Implementation */

		public DG.Tweening.Tweener AnimationIn()
		{
			return Dim.DOFade(FadeIn, Duration);
		}

		/* IWindowAnimationOut Implementation */

		public DG.Tweening.Tweener AnimationOut()
		{
			return Dim.DOFade(0f, Duration);
		}

		/* WindowBehavior Callbacks */

		private void OnDestroy()
		{
			// Passing false kills the tweens without completing them, so the alpha stays wherever
			// it was.
			Dim.DOKill(false);
		}
	}
}
