/*
 * Shows whether a slot is selected: when selected, the Disable overlay is hidden and the border
 * uses the On sprite; otherwise the overlay shows and the border uses Off.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.PowerUp.Controllers
{
    public class PowerUpSlotUpdateView : StrangeBehaviour
    {
        [SerializeField]
        private Image Disable;
        [SerializeField]
        private Image Border;
        [SerializeField]
        private Sprite On;
        [SerializeField]
        private Sprite Off;

        public void UpdateView(bool enable)
        {
            Disable.enabled = !enable;
            Border.sprite = enable ? On : Off;
        }
    }
}
