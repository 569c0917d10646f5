/*
 * UI button that buys the gacha box with boxId, either at once or after an ad finishes. A press
 * disables the button until BuyGachaBoxCompleteSignal fires. For a direct purchase, it registers
 * one one-shot listener on OnLoadPlayerInfoSignal for each child not-enough-currency handler. If
 * the reply message contains "error", each handler starts its animation and stops it on the next
 * StopNotEnoughCurrencyAnimationSignal. The next press dispatches that signal first.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Services.VirtualPayment;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.ActionPool.ChooseCollectible;
using Assets.Scripts.Billiards.App.Analytics.Helper;

namespace Assets.Scripts.ActionPool.Gacha {
	public class BuyGachaBoxButton : StrangeBehaviour {
		[Inject]
		public BuyGachaBoxCompleteSignal BuyGachaBoxCompleteSignal { get; set; }

		[Inject]
		public IVirtualPaymentService VirtualPaymentService { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public AdsService AdsService { get; set; }

        [Inject]
        public StopNotEnoughCurrencyAnimationSignal StopNotEnoughCurrencyAnimationSignal { get; set; }

        [Inject]
        public OnLoadPlayerInfoSignal OnLoadPlayerInfoSignal { get; set; }

        [SerializeField] private int boxId;
		[SerializeField] private bool purchasableWithAd = false;

		private Button button;

	    protected override void Start() {
	        base.Start();
            button = GetComponent<Button>();
			BuyGachaBoxCompleteSignal.AddListener(OnBuyGachaBoxComplete);
		}

	    protected override void OnDestroy()
	    {
			if(BuyGachaBoxCompleteSignal != null)
                BuyGachaBoxCompleteSignal.RemoveListener(OnBuyGachaBoxComplete);
			base.OnDestroy();
		}

		public void ButtonPressed() {
			// The button stays disabled until BuyGachaBoxCompleteSignal arrives;
			// BuyGachaResponseCommand dispatches it for both error and success replies.
			button.interactable = false;

            // Ends any animation left from an earlier failed purchase by firing the one-shot stop
            // listeners that SetHandling registered.
            StopNotEnoughCurrencyAnimationSignal.Dispatch();

			//If it can be purchased with ads, that should be displayed to the user
		    if (purchasableWithAd)
		    {
		        // The purchase runs only in the ad success callback; the other callback just logs
		        // the result. No not-enough handlers are registered on this path.
		        AdsService.ShowAd(() => { VirtualPaymentService.BuyGachaBox(boxId, PurchasePlaces.Shop); }, (result) => { Debug.Log(result); });
            }
            else
            {
                VirtualPaymentService.BuyGachaBox(boxId, PurchasePlaces.Shop);
                INotEnoughCurrencyAnimationHandler[] notEnoughHandlers = GetComponentsInChildren<INotEnoughCurrencyAnimationHandler>();
                for (int i = 0; i < notEnoughHandlers.Length; i++)
                {
                    INotEnoughCurrencyAnimationHandler handler = notEnoughHandlers[i];
                    // AddOnce means each handler reacts only to the next OnLoadPlayerInfoSignal,
                    // which BuyGachaResponseCommand dispatches only for an error reply. The
                    // per-iteration local handler keeps each lambda bound to its own handler.
                    OnLoadPlayerInfoSignal.AddOnce(
                        msg => {
                            SetHandling(msg, handler);
                        }
                    );
                }
		    }
		}

        private void SetHandling(string msg, INotEnoughCurrencyAnimationHandler handler)
        {
          // A plain substring test on the whole raw message, so "error" appearing anywhere in it
          // counts.
          if (msg.Contains("error"))
            {
                handler.StartNotEnoughAnimation();
                StopNotEnoughCurrencyAnimationSignal.AddOnce(() =>
                {
                    handler.StopNotEnoughAnimation();
                });
            } }

	    private void OnBuyGachaBoxComplete() {
	        button.interactable = true;
		}
	}
}
