/*
 * Holds a prepared offer window back until its show condition allows it, then activates it and
 * hands it to the window manager through ShowWindowSignal. PrepareWindow reads an optional
 * ICanShow component from the helper's own object. If the check fails, each CloseTopWindowSignal
 * triggers a deferred recheck. Once the window is shown, the listener is removed and the helper
 * object is destroyed.
 */
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Billiards.Model.Signals;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.View.Components;
using Assets.Scripts.Billiards.App.WindowManager;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers
{
    public class ShowSpecialOfferController : StrangeBehaviour
    {
        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        [Inject]
        public strange.extensions.injector.api.IInjector Injector { get; set; }

        private GameObject WindowObject;

        /// <summary>
        /// Null when no condition component is attached, in which case CanShow returns true.
        /// </summary>
        private ICanShow Condition;

        public void PrepareWindow(GameObject window)
        {
            WindowObject = window;
            WindowObject.SetActive(false);

            Condition = GetComponent<ICanShow>();
            if (CanShow())
            {
                ShowWindow();
            } else
            {
                CloseTopWindowSignal.AddListener(TryShowWindow);
            }
        }

        /// <summary>
        /// The recheck runs on a zero-delay DOTween call, so it happens on a later tween update
        /// rather than inside the signal dispatch; a failed check keeps the listener for the next
        /// close.
        /// </summary>
        private void TryShowWindow()
        {
            DG.Tweening.DOVirtual.DelayedCall(0, () =>
            {
                if (CanShow())
                {                    
                    ShowWindow();
                }
            });
        }

        private bool CanShow()
        {
            if(Condition != null)
            {
                return Condition.CanShow();
            }

            return true;
        }

        private void ShowWindow()
        {
            // Removing the listener here covers both paths, so a window shown directly or after a
            // close is never shown twice by later signals.
            CloseTopWindowSignal.RemoveListener(TryShowWindow);

            DG.Tweening.DOVirtual.DelayedCall(0, () =>
            {
                WindowObject.SetActive(true);
                ShowWindowSignal.Dispatch(new WindowContentVO(WindowObject, true, Window.OTHER, true));
            });

            GameObject.Destroy(gameObject);
        }
    }
}
