using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.WindowManager.Controllers
{
    /// <summary>
    /// The window manager's handle on a window: its input is on only while it is the active (top) window.
    /// </summary>
    public class WindowController : StrangeBehaviour, IWindow
    {
        public virtual void Activate()
        {
            SetInteractable(true);
        }

        public virtual void Deactivate()
        {
            SetInteractable(false);
        }

        public virtual void SetWindowOrder(int order)
        {
            transform.SetSiblingIndex(order);
        }

        public virtual bool CanAnimate()
        {
            return true;
        }

        public virtual PurchasePlaces GetAnalyticsPurchasePlace()
        {
            return PurchasePlaces.Shop;
        }

        private void SetInteractable(bool interactable)
        {
            var canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup != null)
                canvasGroup.interactable = interactable;
        }
    }
}
