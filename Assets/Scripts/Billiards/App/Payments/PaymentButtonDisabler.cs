/*
 * Blocks repeated payment clicks. A click while the button is active records the time and this
 * button's lock duration in the injected PaymentButtonsModel. Every frame, each button stays
 * inactive until lastClickTime plus duration has passed, so buttons sharing one model lock
 * together. Example: a click at 10 s with duration 2 keeps them inactive until Time.time exceeds
 * 12.
 */
using UnityEngine;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Payments
{
	public class PaymentButtonDisabler : StrangeBehaviour, IButtonActive
	{
		public float timeToDisableAfterClick;
		
		private float lastClickTime;
		
		[Inject]
		public PaymentButtonsModel PaymentButtonsModel { get; set; }
		public NotifiableValue<bool> IsActive { get; set; }
		
		private Button button;

		protected override void Awake()
		{
			base.Awake();
			IsActive = new NotifiableValue<bool> (true);
			button = GetComponent<Button>();
			// Paired with the removal in OnDestroy.
			button.onClick.AddListener(onButtonClick);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			button.onClick.RemoveListener(onButtonClick);
		}

		public void onButtonClick()
		{
			if(IsActive.Value == true)
			{
				PaymentButtonsModel.lastClickTime = Time.time;
				PaymentButtonsModel.duration = timeToDisableAfterClick;
				
				// Set at once so a second click before the next Update is ignored.
				IsActive.Value = false;
			}
		}

		private void Update()
		{
			if(PaymentButtonsModel.lastClickTime + PaymentButtonsModel.duration < Time.time)
			{
				IsActive.Value = true;
			}
			else
			{
				IsActive.Value = false;
			}
		}
	}
}
