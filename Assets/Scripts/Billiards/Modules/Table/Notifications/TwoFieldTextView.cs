/*
 * Sets the vocabulary keys of the main and secondary text fields. Each VocabularyTextSetter turns
 * its key into text.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    public class TwoFieldTextView : StrangeBehaviour
    {
        [SerializeField]
        private VocabularyTextSetter MainText;

        [SerializeField]
        private VocabularyTextSetter SubText;

        public void SetTexts(string mainText, string subText)
        {
            MainText.IDS = mainText;
            SubText.IDS = subText;
        }
    }
}
