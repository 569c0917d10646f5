/*
 * Window controller for a modal dialog whose content frame is supplied after instantiation.
 * SetDialogueWindowFrame has to run before Layout, since Layout reads the stored panel. Start
 * defers Layout with a zero-delay tween call, so Layout runs on a later tween update rather than
 * inside Start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using System;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public class ModalWindowController : WindowController
    {

        [SerializeField]
        private RectTransform DialogueWindow;


        [SerializeField]
        private float DialogueWindowFrameOffset;
        /// <summary>
        /// Frame set by SetDialogueWindowFrame; it stays null until that call.
        /// </summary>
        private RectTransform panel;

        protected override void Start()
        {
            base.Start();
            DOVirtual.DelayedCall(0, Layout);
        }

        /// <summary>
        /// Caps each LayoutElement under the panel whose preferred width exceeds the dialog width
        /// minus 200. For example, a dialog 800 wide gives a 600 cap: an element preferring 750 is
        /// set to 600, and one preferring 500 is left alone.
        /// </summary>
        private void Layout()
        {
            RectTransform rect = panel.GetComponent<RectTransform>();
            LayoutElement[] texts = rect.GetComponentsInChildren<LayoutElement>();
            float dialogWidth = DialogueWindow.rect.width - 200f;
            foreach (LayoutElement item in texts)
            {
                RectTransform rectTransform = item.GetComponent<RectTransform>();
                float preferredWidth = LayoutUtility.GetPreferredWidth(rectTransform);
                if (preferredWidth > dialogWidth)
                {
                    item.preferredWidth = dialogWidth;
                }
            }
        }

        /// <summary>
        /// Stores the frame, then reparents it under DialogueWindow with worldPositionStays false,
        /// so it keeps its local layout values.
        /// </summary>
        public void SetDialogueWindowFrame(GameObject panel)
        {
            this.panel = panel.GetComponent<RectTransform>();
            panel.transform.SetParent(DialogueWindow, false);
        }

        /// <summary>
        /// Overridden with an empty body, so the base behaviour does not run for this window.
        /// </summary>
        public override void Deactivate()
        {
        }

        /// <summary>
        /// Overridden with an empty body, so the order value is ignored for this window.
        /// </summary>
        public override void SetWindowOrder(int order)
        {
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override PurchasePlaces GetAnalyticsPurchasePlace()
        {
            throw new NotImplementedException();
        }
    }
}
