/*
 * Fills this object's Text with the localized description of the chosen level. The vocabulary key
 * is built from the level number, so level 1 reads "IDS_PREMATCHING_TABLE_1", with a leading line
 * break.
 */
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using UnityEngine;


namespace Assets.Scripts.ActionPool.PreMatching
{
    public class PreMatchingTableInfoText : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject]
        public IVocabularyService Vocabulary { get; set; }

        [Inject]
        public ChooseLevelModel ChooseLevelModel { get; set; }


        public void StartAfterPool()
        {
            InitTableInfoText((int)ChooseLevelModel.ActualLevel);
        }

        public void OnReturnToPool()
        {

        }

        private void InitTableInfoText(int LevelType)
        {
            string InfoText = "\n" + Vocabulary.GetIDS("IDS_PREMATCHING_TABLE_" + LevelType);
            Text TableInfo = GetComponent<Text>();
            // With no Text component on the object, nothing is written.
            if (TableInfo != null)
            {
                TableInfo.text = InfoText;
            }
        }
    }
}
