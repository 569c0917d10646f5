/*
 * Three observable flags for the precise-aiming control: being aimed, visible and enabled. All
 * start false; two are public fields and IsVisible is a settable property.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class PreciseAimingModel
    {
        public NotifiableValue<bool> IsBeingAimed;
        public NotifiableValue<bool> IsVisible { get; set; }
        public NotifiableValue<bool> PreciseAimingEnabled;

        public PreciseAimingModel()
        {
            IsBeingAimed = new NotifiableValue<bool>(false);
            PreciseAimingEnabled = new NotifiableValue<bool>(false);
            IsVisible = new NotifiableValue<bool>(false);
        }
    }
}
