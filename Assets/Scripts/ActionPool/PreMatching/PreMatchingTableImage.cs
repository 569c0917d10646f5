/*
 * Shows the picture for the currently chosen level. The level's enum value is used as an index
 * into Images, so level value 2 shows Images[2].
 */
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.PreMatching
{
    public class PreMatchingTableImage : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject]
        public ChooseLevelModel ChooseLevelModel { get; set; }

        [SerializeField]
        private List<Sprite> Images;

        [SerializeField]
        private Image ImagePlaceHolder;

        public void StartAfterPool()
        {
            LoadImage((int)ChooseLevelModel.ActualLevel);
        }

        public void OnReturnToPool()
        {
            
        }

        public void LoadImage(int LevelType)
        {
            // A null entry keeps the previous sprite. An index past the end of the list throws
            // instead.
            if (Images[LevelType] != null)
            {
                ImagePlaceHolder.sprite = Images[LevelType];
            }
        }
    }
}
