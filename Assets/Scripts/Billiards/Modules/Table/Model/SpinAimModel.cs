/*
 * Holds one observable visibility flag for the spin aiming control, starting hidden (false).
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class SpinAimModel
    {
        public SpinAimModel()
        {
            IsVisible = new NotifiableValue<bool>(false);
        }

        public NotifiableValue<bool> IsVisible { get; set; }
    }
}
