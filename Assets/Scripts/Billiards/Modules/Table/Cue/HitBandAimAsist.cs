/*
 * Places and orients a reflected-aim indicator at the ghost ball after the cue's aim ray hits a
 * surface, and switches its sprites on and off. calculateAimPosition moves the object to the ghost
 * ball's x and y while keeping its own z. It turns the object along the cue direction mirrored
 * about the hit normal, then sets the line's extension width. hide and show change the child
 * SpriteRenderers only when the cached isHide flag says the state really changes.
 */
using Assets.Scripts.Billiards.Modules.Table.Controller;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Resources;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
	public class HitBandAimAsist : StrangeBehaviour, IAimAsist
	{
		[SerializeField]
		private Scale3Component line;
		[SerializeField]
		private bool angleScale = true;
		[SerializeField]
		private float maxLineWidth;

		/// <summary>
		/// Cached visibility, starting false. Because of that, show does nothing until hide has run
		/// once.
		/// </summary>
		private bool isHide;

		[Inject]
		public TableModel TableModel { get; set; }

		[Inject]
		public GameplayCueModel CueModel { get; set; }

		public void calculateAimPosition(GhostBallView ballView, RaycastHit2D obj)
		{
			transform.position = new Vector3(ballView.transform.position.x, ballView.transform.position.y, transform.position.z);

			// Mirrors the cue's local right axis about the surface normal from the raycast hit.
			// For example, (1,0) against a normal of (-1,0) gives (-1,0); the Vector3 is reduced
			// to its x and y.
			Vector2 direction = Vector2.Reflect(TableModel.ActuallCue.transform.right, obj.normal);
			float angle = Mathf.Atan2(direction.y, direction.x);

			transform.rotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);

			// Width shrinks as the bounce direction and the hit surface normal approach 90
			// degrees apart; at 0 degrees it is maxLineWidth * RulerLenght, at 45 degrees half of
			// that.
			if(angleScale)
				line.ExtensionWidth = maxLineWidth * CueModel.RulerLenght * (90 - Vector2.Angle(direction, obj.normal)) / 90;
			else
				line.ExtensionWidth = maxLineWidth * CueModel.RulerLenght;
		}

		public void hide()
		{
			if(!isHide)
				setVisibilityOn(false);
		}

		public void show()
		{
			if(isHide)
				setVisibilityOn(true);
		}

		/// <summary>
		/// Renderers are collected again on each call, so sprites added under this object later are
		/// included.
		/// </summary>
		private void setVisibilityOn(bool visible)
		{
			var renderers = GetComponentsInChildren<SpriteRenderer>();
			foreach(var spriteRenderer in renderers)
			{
				spriteRenderer.enabled = visible;
			}

			isHide = !visible;
		}
	}
}
