/*
 * Builds tooltip GameObjects from prefabs loaded through Resources. CreateTextForTooltip makes the
 * text child and gives it localization ids. CreateTooltip instantiates the frame, parents the
 * content into it, applies the anchor and position, and sizes the background from the content. The
 * two calls are made in that order, with the text object passed as content.
 */
using System;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Services.Localization;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Tooltip
{
    public class TooltipFactory
    {
        /// <summary>
        /// Added to the content size: content of 200x40 gives a background of 260x100.
        /// </summary>
        private Vector2 BackgroundPadding = new Vector2(60, 60);
        /// <summary>
        /// Offset applied to the content's anchoredPosition within the frame.
        /// </summary>
        private Vector2 ContentCenter = new Vector2(-15, 5);

        public TooltipFactory()
        {
        }

        public GameObject CreateTooltip(Anchor anchore, Vector2 pos, GameObject content)
        {
            // The path must exist under a Resources folder; otherwise Load returns null and
            // Instantiate fails.
            GameObject obj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Tooltip/TooltipView"));
            content.transform.SetParent(obj.transform);
            RectTransform objRect = obj.GetComponent<RectTransform>();
            anchore.ChangeAnchoreInRecTransform(objRect);
            objRect.anchoredPosition = pos;
            TooltipController controller = obj.GetComponent<TooltipController>();
            // Read from the content's current sizeDelta, so the content must already have its
            // final size when passed in.
            Vector2 objSize = content.GetComponent<RectTransform>().sizeDelta + BackgroundPadding;
            content.GetComponent<RectTransform>().anchoredPosition = ContentCenter;
            controller.SetRectTransformToBackground(objSize, anchore);
            return obj;
        }

        public GameObject CreateTextForTooltip(string text)
        {
            GameObject textGameObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Tooltip/TooltipText"));
            textGameObject.GetComponent<VocabularyTextSetter>().IDS = text;
            return textGameObject;
        }
    }
}
