using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Components
{
    /// <summary>
    /// Shows the vocabulary text of IDS (formatted) in the Text beside it, again on each language change.
    /// An IDS that the vocabulary lacks is shown as it is.
    /// </summary>
    public class VocabularyTextSetter : StrangeBehaviour
    {
        [SerializeField] private string ids;
        private ITextFormater formater;
        private object[] parameters;

        [Inject]
        public IVocabularyService VocabularyService { get; set; }

        public string IDS
        {
            get { return ids; }
            set { Set(value); }
        }

        public void Set(string ids, ITextFormater formater = null, params object[] parameters)
        {
            this.ids = ids;
            this.formater = formater;
            this.parameters = parameters;
            UpdateText();
        }

        protected override void Start()
        {
            base.Start();
            VocabularyService.LanguageChanged += OnLanguageChanged;
            UpdateText();
        }

        protected override void OnDestroy()
        {
            if (VocabularyService != null)
                VocabularyService.LanguageChanged -= OnLanguageChanged;
            base.OnDestroy();
        }

        private void OnLanguageChanged(string language)
        {
            UpdateText();
        }

        /// <summary>
        /// Waits for the injection (done by Start at the latest) and does nothing while disabled.
        /// </summary>
        private void UpdateText()
        {
            var label = GetComponent<Text>();
            if (!enabled || VocabularyService == null || label == null || ids == null)
                return;
            var text = VocabularyService.GetIDS(ids);
            if (formater != null)
                text = formater.Format(text);
            if (parameters != null && parameters.Length > 0)
                text = string.Format(text, parameters);
            label.text = text;
            foreach (var afterUpdateText in GetComponents<IAfterUpdateText>())
                afterUpdateText.AfterUpdateText();
        }
    }
}
