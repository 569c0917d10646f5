/*
 * Copies the alpha of the nearest parent CanvasGroup onto every child SpriteRenderer each frame,
 * so sprites fade along with the UI that a CanvasGroup fades.
 */
using System.Collections.Generic;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.MyCues
{
    public class CueAlpher : StrangeBehaviour
    {
        private IEnumerable<SpriteRenderer> renderers;
        private CanvasGroup canvasGroup;

        protected override void Start()
        {
            base.Start();

            canvasGroup = GetComponentInParent<CanvasGroup>();
        }

        /// <summary>
        /// The renderer list is gathered lazily once on the first Update; children added later are
        /// not included. When there is no parent CanvasGroup, sprite colours are left alone.
        /// </summary>
        private void Update()
        {
            if (renderers == null)
            {
                renderers = GetComponentsInChildren<SpriteRenderer>();
            }

            if (canvasGroup != null)
            {
                foreach (var renderer in renderers)
                {
                    // Only alpha is replaced; the red, green and blue channels of each sprite are
                    // kept.
                    renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, canvasGroup.alpha);
                }
            }
        }
    }
}
