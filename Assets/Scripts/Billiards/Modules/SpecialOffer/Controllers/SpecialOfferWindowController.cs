/*
 * Drives the special-offer window itself. A prepare command sets its background, click action and
 * window type through PrepareSpecialOffer, and the window's buttons call CloseWindow or OnClick.
 * After the entry animation, the offer is removed from SpecialOffersModel so the model does not
 * return it again. A click claims the promotion, closes the top window and only then runs the
 * click action.
 */
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.Model.Signals;
using UnityEngine;
using UnityEngine.Events;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Models;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers
{
    public class SpecialOfferWindowController : StrangeBehaviour, IAfterWindowAnimationIn
    {
        #pragma warning disable 0649
        [SerializeField]
        UnityEngine.UI.RawImage Background;

        [SerializeField]
        GameObject BackButton;
        #pragma warning restore 0649

        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        [Inject]
        public SpecialOffersModel SpecialOffersModel { get; set; }

        private UnityAction OnClickAction;
        private SpecialOfferData SpecialOfferData;
        private string WindowType;
        /// <summary>
        /// Must be called before the window is shown, because AfterAnimationIn and OnClick read the
        /// stored offer and action.
        /// </summary>
        public void PrepareSpecialOffer(Texture2D texture, UnityAction action, SpecialOfferData specialOffertData, string windowType)
        {
            Background.texture = texture;
            OnClickAction = action;
            WindowType = windowType;
            SpecialOfferData = specialOffertData;
        }

        /// <summary>
        /// The add-item, display-message and go-to commands call this; the buy-item and open-url
        /// commands leave the back button visible.
        /// </summary>
        public void DisableBackButton()
        {
            BackButton.SetActive(false);
        }

        public void AfterAnimationIn()
        {
            SpecialOffersModel.RemoveOffer(SpecialOfferData);
            SendAnalytics("seen");
        }

        public void CloseWindow()
        {
            SendAnalytics("close");
            CloseTopWindowSignal.Dispatch();
        }

        /// <summary>
        /// The close signal is dispatched before OnClickAction, so an action that opens the shop or
        /// a URL runs after the window has been closed.
        /// </summary>
        public void OnClick()
        {
            PlayerService.ClaimSpecialOffer(SpecialOfferData.PromotionID);
            SendAnalytics("click");
            CloseWindow();
            OnClickAction();
        }

        private void SendAnalytics(string actionType)
        {
        }
    }
}
