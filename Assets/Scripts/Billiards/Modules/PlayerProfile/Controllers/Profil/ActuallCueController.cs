/*
 * Holds references for showing the cue of the profile being viewed. In Start it picks up the
 * selected user's profile model from the enclosing PlayerProfileModelController, and it has a
 * helper that turns a fraction into percent text.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Storage;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Common.Helpers;
using Common.Vocabularies;
using Modules.Configuration;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
    public class ActuallCueController : StrangeBehaviour
    {
        [SerializeField] private VocabularyTextSetter CueName;
        [SerializeField] private CueChanger CueChanger;

        private NotifiableValue<PlayerProfileModel> model;

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        protected override void Start()
        {
            base.Start();
            // Needs a PlayerProfileModelController among its parents; it takes the selected user's
            // model, not the viewer's.
            model = GetComponentInParent<PlayerProfileModelController>().PlayerProfileModel;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Multiplies by 100 without rounding; for example, 0.5 becomes "50%" and 0.125 becomes
        /// "12.5%".
        /// </summary>
        private string PrepareStatisticText(double value)
        {
            return (value * 100) + "%";
        }
    }
}
