/*
 * Fills one achievement notification with localized title and description keys and a sprite loaded
 * by name, showing a rotator until the load finishes. SetupItem builds the keys and the sprite
 * name from id and level. SetAchievementSprite runs for both a loaded sprite and a failed load,
 * fading the rotator out and the image in. OnDestroy kills both tweens so neither keeps running on
 * a destroyed object.
 */
using Assets.Scripts.Billiards.App.Components;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Preloader;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Table.AchievementNotification
{
    public class AchievementNotifItemController : StrangeBehaviour
    {
        [SerializeField]
        private VocabularyTextSetter achievementName;

        [SerializeField]
        private VocabularyTextSetter achievementDesc;

        [SerializeField]
        private Image achievementImage;

        [SerializeField]
        private GameObject rotator;

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        private Sprite backupSprite;

        protected override void OnDestroy()
        {
            achievementImage.DOKill();
            this.DOKill();

            base.OnDestroy();
        }

        internal void SetupItem(int id, int level, Sprite backupSprite)
        {
            this.backupSprite = backupSprite;

            // For id 3 and level 2, the keys are IDS_ACHIEVEMENT_3_2_TITLE and
            // IDS_ACHIEVEMENT_3_2_COLLECTED, and the sprite name is achievement_3_2.
            var nameVoc = string.Format("IDS_ACHIEVEMENT_{0}_{1}_TITLE", id, level);
            var descVoc = string.Format("IDS_ACHIEVEMENT_{0}_{1}_COLLECTED", id, level);

            achievementName.Set(nameVoc);
            achievementDesc.Set(descVoc);

            var spriteName = "achievement_" + id + "_" + level;
            // The failure callback passes null, so the backup sprite given to SetupItem is shown
            // instead.
            AssetManager.GetByNameAsync<Sprite>(spriteName, SetAchievementSprite, () => SetAchievementSprite(null));
        }

        private void SetAchievementSprite(Sprite sprite)
        {
            // SetTarget(this) ties the rotator fade to this component, so this.DOKill in OnDestroy
            // stops it.
            rotator.GetComponent<Image>().DOFade(0, 0.3f).OnComplete(() =>
            {
                rotator.SetActive(false);
            }).SetTarget(this);

            if (sprite != null)
            {
                achievementImage.sprite = sprite;
            }
            else
            {
                achievementImage.sprite = backupSprite;
            }

            achievementImage.DOFade(1, 0.3f);
        }
    }
}
