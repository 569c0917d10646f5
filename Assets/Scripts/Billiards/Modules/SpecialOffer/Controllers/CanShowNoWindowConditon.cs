/*
 * A show condition that passes only while WindowManagerModel reports zero open windows;
 * ShowSpecialOfferController finds it through its ICanShow lookup.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.WindowManager;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers
{
    public class CanShowNoWindowConditon : StrangeBehaviour, ICanShow
    {
        [Inject]
        public WindowManagerModel WindowManagerModel { get; set; }
        public bool CanShow()
        {
            return WindowManagerModel.Count == 0;
        }
    }
}
