/*
 * Shows this object only while the currency tab is selected, following SwitchTabSignal.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.ChooseCollectible
{
    public class GachaBoxesController : StrangeBehaviour
    {
        [Inject]
        public SwitchTabSignal SwitchTabSignal { get; set; }

        // Start is called before the first frame update
        protected override void Start()
        {
            base.Start();
            // Subscribed in Start and removed only in OnDestroy, so the object keeps hearing tab
            // switches while inactive and can turn itself back on; it subscribes only if it was
            // active long enough for Start to run.
            SwitchTabSignal.AddListener(OnTabSwitched);
        }

        private void OnTabSwitched(ChooseCollectibleTab tab)
        {
            if (tab == ChooseCollectibleTab.CURRENCY)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        protected override void OnDestroy()
        {
            if (SwitchTabSignal != null)
            {
                SwitchTabSignal.RemoveListener(OnTabSwitched);
            }
            base.OnDestroy();
        }
    }
}
