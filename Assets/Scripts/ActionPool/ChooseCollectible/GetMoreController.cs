/*
 * Shows this object on every tab except currency, the reverse of GachaBoxesController, and gives
 * its label background a fixed color when it starts.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Assets.Scripts.ActionPool.ChooseCollectible
{
    public class GetMoreController : StrangeBehaviour
    {

        #region Serialized
        
        [SerializeField]
        private Graphic LabelBackground;

        #endregion

        #region Injected Properties

        [Inject]
        public SwitchTabSignal SwitchTabSignal { get; set; }
        
        #endregion

        // Start is called before the first frame update
        protected override void Start()
        {
            base.Start();
            // The listener stays attached while the object is inactive, so it can reappear on the
            // next non-currency tab; it is removed only in OnDestroy.
            SwitchTabSignal.AddListener(OnTabSwitched);

            // The color is parsed from the hex string on each Start and overrides whatever the
            // inspector set on LabelBackground.
            Color color = HexRGB.HexToColor("7DFF00FF");
            LabelBackground.color = color;
        }
        
        //----------------------------------------------------------------

        private void OnTabSwitched(ChooseCollectibleTab tab)
        {
            if (tab == ChooseCollectibleTab.CURRENCY)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }

        //----------------------------------------------------------------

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
