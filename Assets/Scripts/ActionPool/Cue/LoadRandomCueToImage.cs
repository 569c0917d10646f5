/*
 * Shows a randomly chosen cue that has an asset in a given image; LoadOpponentCue uses it while
 * the opponent's cue is unknown.
 */
using System;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using Generated.Code;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Cue
{
    public class LoadRandomCueToImage : StrangeBehaviour
    {
        [Inject]
        public BilliardsAssetManager AssetManager { set; get; }

        private int CueMaxNumber = 111;

        public void LoadCue(Image CueImage)
        {
            AssetManager.GetCueSpriteForCueIdAsync(
                GetRandomCue(),
                delegate (UnityEngine.Object sprite)
                {
                    // The image may be destroyed before the async load finishes, so it is checked
                    // inside the callback.
                    if (CueImage)
                    {
                        CueImage.color = new Color(32, 32, 32, 1);
                        CueImage.sprite = sprite as Sprite;
                    }
                }
            );
        }

        string GetRandomCue()
        {
            // Random.Range with int bounds excludes the maximum, so numbers run from 1 to 110; for
            // example, 42 gives CUE_42, and a name without an asset triggers another draw.
            int cueNumber = UnityEngine.Random.Range(1, CueMaxNumber);
            string cue = "CUE_" + cueNumber;
            if (AssetManager.ContainsCueAsset(cue))
            {
                return cue;
            }

            return GetRandomCue();
        }
    }
}
