/*
 * Makes the hideable top panel track the vertical scrolling of the achievements list. Drag begin
 * and end set IsDragging. Each frame, the list's movement since the last frame is passed to the
 * panel while dragging, or while inertia continues and the list is within the panel's height or
 * the drag ended there. Ending a drag further down snaps the panel instead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements
{
	public class AchievementsContentView : MonoBehaviour
	{
		[SerializeField]
		private RectTransform list;

		[SerializeField]
		private HideableTopPanelController topPanelController;

		private ScrollRect scrollRect;
		private float lastPosition;
		private bool isDragging;
		private RectTransform topPanelRect;
		private bool isDeaccelerating;
		private bool deaccelerationStartedOnTop;

		public bool IsDragging
		{
			set
			{
				isDragging = value;
				if (isDragging)
				{
					isDeaccelerating = false;
				}
				else
				{
					isDeaccelerating = true;
					if (!EmptyAchievementItemIsVisible())
					{
						deaccelerationStartedOnTop = false;
						topPanelController.AutoSnap();
					}
					else
					{
						deaccelerationStartedOnTop = true;
					}
				}
			}
		}

		private void Awake()
		{
			scrollRect = GetComponentInChildren<ScrollRect>();
			lastPosition = list.anchoredPosition.y;
			topPanelRect = topPanelController.GetComponent<RectTransform>();
		}

		private void Update()
		{
			var positionY = list.anchoredPosition.y;

			// Deceleration counts as over once the vertical scroll velocity reaches zero.
			isDeaccelerating = isDeaccelerating && scrollRect.velocity.y != 0;

			if (TopPanelShouldFollowList())
			{
				var distanceMoved = positionY - lastPosition;
				topPanelController.UpdatePosition(distanceMoved);
			}

			// Stored every frame, even when the panel is not following, so the next delta covers
			// only one frame of motion.
			lastPosition = positionY;
		}

		private bool TopPanelShouldFollowList()
		{
			return isDragging || isDeaccelerating && (EmptyAchievementItemIsVisible() || deaccelerationStartedOnTop);
		}

		private bool EmptyAchievementItemIsVisible()
		{
			// True while the list's vertical offset is less than the top panel's height.
			return list.anchoredPosition.y < topPanelRect.rect.height;
		}
	}
}
