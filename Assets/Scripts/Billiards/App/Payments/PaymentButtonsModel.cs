/*
 * Holds the last payment click time and the lock duration that PaymentButtonDisabler reads to
 * decide when buttons re-enable.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Payments
{
    public class PaymentButtonsModel
    {
		public float lastClickTime;
		public float duration;
	}
}
