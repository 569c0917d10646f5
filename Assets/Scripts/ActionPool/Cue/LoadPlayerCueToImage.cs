/*
 * On start, requests the sprite for the player's active cue id and shows it in CueImage once
 * loaded. The id is read only once, so a later cue change does not update the image.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using Generated.Code;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.Cue
{
    public class LoadPlayerCueToImage : StrangeBehaviour
    {
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { set; get; }

        [Inject]
        public BilliardsAssetManager AssetManager { set; get; }

        [SerializeField]
        private Image CueImage;

        protected override void Start()
        {
            base.Start();
            AssetManager.GetCueSpriteForCueIdAsync((string) PlayerGamestateModel.ActiveCollectible.ActiveCue, delegate(Object sprite)
            {
                CueImage.color = new Color(32, 32, 32, 1);
                CueImage.sprite = sprite as Sprite;
            });
        }
    }
}
