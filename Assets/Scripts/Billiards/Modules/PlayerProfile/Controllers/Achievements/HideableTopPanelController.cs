/*
 * Moves a top panel vertically between its start position and one panel-height higher. It either
 * follows list scroll deltas directly or snaps with a short tween. Any direct move first kills a
 * running snap, so the two never fight over the position.
 */
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements
{
	public class HideableTopPanelController : MonoBehaviour
	{
		private RectTransform rectTransform;
		private float shownPosition;
		private float hiddenPosition;
		private float topPanelHeight;
		private Tween snapTween;

		private void Start()
		{
			rectTransform = GetComponent<RectTransform>();
			// Positions are recorded in Start, so the panel's layout must be settled by then. The
			// hidden y is the start y plus the height: a start of 0 and a height of 120 give a
			// range of 0 to 120.
			topPanelHeight = rectTransform.rect.height;
			shownPosition = rectTransform.anchoredPosition.y;
			hiddenPosition = shownPosition + topPanelHeight;
		}

		public void UpdatePosition(float listPositionDelta)
		{
			KillSnappingTween();

			var position = rectTransform.anchoredPosition;
			position.y += listPositionDelta;
			// Clamping keeps the panel between fully shown and fully hidden, however far the list
			// scrolls.
			position.y = Mathf.Clamp(position.y, shownPosition, hiddenPosition);
			rectTransform.anchoredPosition = position;
		}

		public void AutoSnap()
		{
			KillSnappingTween();

			// Example: with a shown y of 0 and a height of 120, a panel at y 70 snaps up to 120
			// and one at y 50 snaps down to 0.
			if (rectTransform.anchoredPosition.y > topPanelHeight / 2)
			{
				SnapUp();
			}
			else
			{
				SnapDown();
			}
		}

		public void SnapUp()
		{
			SnapToValue(hiddenPosition);
		}

		public void SnapDown()
		{
			SnapToValue(shownPosition);
		}

		public void KillSnappingTween()
		{
			if (snapTween != null)
			{
				snapTween.Kill();
				snapTween = null;
			}
		}

		private  void OnSnapComplete()
		{
			snapTween = null;
		}

		public void SnapToValue(float value)
		{
			var targetPosition = rectTransform.anchoredPosition;
			targetPosition.y = value;
			// A 0.1 second tween on the anchored position. OnComplete clears the reference so that
			// KillSnappingTween has nothing to kill afterwards.
			snapTween = DOTween.To(()=>rectTransform.anchoredPosition, x=> rectTransform.anchoredPosition = x,targetPosition,0.1f);
			snapTween.OnComplete(OnSnapComplete);
		}

		public void SetPosition(float value)
		{
			KillSnappingTween();

			var tempRectPosition = rectTransform.anchoredPosition;
			tempRectPosition.y = value;
			rectTransform.anchoredPosition = tempRectPosition;
		}
	}
}
