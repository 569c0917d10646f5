/*
 * Asynchronously loads the sprite for the opponent's current cue id into a given Image and also
 * sets the image color.
 */
using System;
using Assets.Scripts.ActionPool.Collectible.Models;
using Assets.Scripts.ActionPool.Player;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using Generated.Code;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Cue
{
    public class LoadOpponentCueToImage : StrangeBehaviour
    {
        [Inject]
        public BilliardsAssetManager AssetManager { set; get; }

        [Inject("OpponentPlayerInfoModel")]
        public PlayerInfoModel OpponentPlayerInfo { get; set; }

        public void LoadCue(Image CueImage)
        {
            // Unity's implicit bool test skips a missing or destroyed image; the test is made only
            // before the request, not again inside the callback.
            if (CueImage)
            {
                AssetManager.GetCueSpriteForCueIdAsync(
                    OpponentPlayerInfo.Cue.Value,
                    delegate (UnityEngine.Object sprite)
                    {
                        CueImage.color = new Color(32, 32, 32, 1);
                        CueImage.sprite = sprite as Sprite;
                    }
                );
            }
        }
    }
}
