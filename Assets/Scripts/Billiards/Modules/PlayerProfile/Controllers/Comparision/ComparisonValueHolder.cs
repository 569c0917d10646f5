/*
 * Sits on a Text element and keeps the numeric value behind its displayed string, so that
 * comparison logic can compare numbers instead of text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision
{
    public class ComparisonValueHolder : MonoBehaviour
    {
        private float value;
        private Text text;

        private void Awake()
        {
            text = GetComponent<Text>();
        }

        public float Value { get { return value; } }

        public Text Text { get { return text; } }

        /// <summary>
        /// Depends on Awake having already cached the Text component; until then the text field is
        /// null.
        /// </summary>
        public void SetValue(float value, string text)
        {
            this.value = value;
            this.text.text = text;
        }
    }
}
