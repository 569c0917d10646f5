/*
 * Base for top bar animations. Subclasses override AnimateIn and AnimateOut and tag their tweens
 * with this component, so OnDestroy can kill them all with DOTween.Kill(this).
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations
{
	public class TopBarAnimation : StrangeBehaviour, IInOutAnimation
	{
		[SerializeField] protected GameObject animatedObject;
		/// <summary>
		/// When set, subclasses start in the hidden position or state.
		/// </summary>
		[SerializeField] protected bool SetOutState;

		protected override void OnDestroy()
		{
			DOTween.Kill(this);
			base.OnDestroy();
		}

		public virtual void AnimateIn(float duration) { }

		public virtual void AnimateOut(float duration) { }

		protected virtual void OnOutComplete()
		{
			// The default end of an out animation deactivates the animated object.
			animatedObject.SetActive(false);
		}
	}
}
