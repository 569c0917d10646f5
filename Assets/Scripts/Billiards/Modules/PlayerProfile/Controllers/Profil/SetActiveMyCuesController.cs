/*
 * Switches on the Toggle on this object whenever OpenMyCuesInPlayerProfileSignal is dispatched, so
 * the cues tab is selected through the toggle's usual handlers.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Profil
{
    public class SetActiveMyCuesController : StrangeBehaviour
    {
        private Toggle Toggle;

        protected override void Start()
        {
            base.Start();
            // The Toggle must be on the same GameObject, otherwise OnOpenMyCues fails when the
            // signal arrives.
            Toggle = GetComponent<Toggle>();

            OpenMyCuesInPlayerProfileSignal.AddListener(OnOpenMyCues);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            OpenMyCuesInPlayerProfileSignal.RemoveListener(OnOpenMyCues);
        }

        [Inject]
        public OpenMyCuesInPlayerProfileSignal OpenMyCuesInPlayerProfileSignal { get; set; }

        private void OnOpenMyCues()
        {
            Toggle.isOn = true;
        }
    }
}
