/*
 * Forwards drag begin and end events from the scroll area to the content view's IsDragging flag,
 * which decides whether the top panel follows the list.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements
{
	public class AchievementsScrollEventHandler : MonoBehaviour, IBeginDragHandler, IEndDragHandler
	{
		[SerializeField] private AchievementsContentView contentView;

		public void OnBeginDrag(PointerEventData eventData)
		{
			contentView.IsDragging = true;
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			contentView.IsDragging = false;
		}
	}
}
