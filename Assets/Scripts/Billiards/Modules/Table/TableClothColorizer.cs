/*
 * When a pooled table starts in the tutorial state, tints every cloth sprite with the tutorial
 * color, and restores the remembered base color when the table goes back to the pool.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class TableClothColorizer : StrangeBehaviour, IPoolableBehaviour
    {
        private Color BaseColor;

        [SerializeField] private Color TutorialColor;
        [SerializeField] private List<SpriteRenderer> renderers;

        [Inject] public AppStateModel AppStateModel { get; set; }

        public void OnReturnToPool()
        {
            ColorizeCloth(BaseColor);
        }

        public void StartAfterPool()
        {
            // The base color is read from the first renderer before any tinting, so the list must
            // be non-empty and StartAfterPool must run before OnReturnToPool, or the default
            // transparent black is restored.
            BaseColor = renderers[0].color;

            if (AppStateModel.FSM.CurrentState == AppStates.TUTORIAL)
                ColorizeCloth(TutorialColor);
        }

        private void ColorizeCloth(Color color)
        {
            foreach (var spriteRenderer in renderers)
                spriteRenderer.color = color;
        }
    }
}
