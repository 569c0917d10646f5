/*
 * Drives the rosette on a pooled daily bonus ticket. Setup resets it and shows it only on the
 * active day, and only when that day is normal, subscribing it to the grow and hide signals.
 * Returning to the pool stops its tweens and unsubscribes it.
 */
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Billiards.App.WindowManager;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	public class DailyBonusTicketRosetteController : StrangeBehaviour, IPoolableBehaviour
	{
		[SerializeField]
		GameObject rosette;

		#region external dependencies

		[Inject]
		public PlayNormalDailyBonusRewardSignal PlayNormalDailyBonusRewardSignal { get; set; }

		[Inject]
		public HideDailyBonusTicketsSignal HideDailyBonusTicketsSignal { get; set; }

		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		#endregion

		#region IPoolableBehaviour
		public void StartAfterPool ()
		{			
		}
		#endregion

		#region Public API

		public void Setup (int day)
		{
			bool isDayNormal = DailyBonusModel.DailyBonusDays[DailyBonusModel.ActiveDay].Type == DailyBonusDayType.NORMAL;
			bool isActiveDay = DailyBonusModel.ActiveDay == day;

			ResetRosette();

			if (isActiveDay && isDayNormal)
			{
				PlayNormalDailyBonusRewardSignal.AddListener(PlayGrowAnimation);
				HideDailyBonusTicketsSignal.AddListener(HideRosette);
				rosette.SetActive(true);
			} else
			{
				rosette.SetActive(false);	
			}
		}

		#endregion

		#region IPoolableBehaviour

		public void OnReturnToPool ()
		{
			// Tweens are tagged with this component as their target, so this stops the grow and
			// fade tweens where they are without jumping to their end.
			DOTween.Kill(this, false);
			HideDailyBonusTicketsSignal.RemoveListener(HideRosette);
			PlayNormalDailyBonusRewardSignal.RemoveListener(PlayGrowAnimation);
		}
		#endregion

		#region implementation

		void PlayGrowAnimation ()
		{
			// Grows from the zero scale set by ResetRosette to 1 on x and y over 0.6 s,
			// overshooting slightly with OutBack; z keeps its current value.
			rosette.transform.DOScale(new Vector3(1f, 1f, rosette.transform.localScale.z), 0.6f)
					.SetEase(Ease.OutBack)
					.SetTarget(this);
		}

		void HideRosette ()
		{
			SpriteRenderer[] sprites = rosette.GetComponentsInChildren<SpriteRenderer>();

			foreach (var sprite in sprites)
			{
				sprite.DOFade(0.0f, 0.5f).SetTarget(this);
			}
		}

		void ResetRosette ()
		{
			// Undoes an earlier use of this pooled object: zero scale hides the rosette until the
			// grow tween, and full alpha undoes an earlier fade.
			rosette.transform.localScale = new Vector3(0f, 0f, 0f);

			SpriteRenderer[] sprites = rosette.GetComponentsInChildren<SpriteRenderer>();
			
			foreach (SpriteRenderer sprite in sprites)
			{
				Color newColor = sprite.color;
				newColor.a = 1.0f;
				sprite.color = newColor;
			}
		}

		#endregion
	}
}
