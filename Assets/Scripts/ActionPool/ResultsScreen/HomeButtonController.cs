/*
 * Makes the results screen's Home button act like a back press by dispatching
 * BackButtonPressedSignal on click.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ResultsScreen
{
    public class HomeButtonController : StrangeBehaviour
    {
        private Button button;

        [Inject]
        public BackButtonPressedSignal BackButtonPressedSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            button = GetComponent<Button>();
            // The listener is added in Start, so clicks before Start do nothing here.
            button.onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            BackButtonPressedSignal.Dispatch();
        }
    }
}
