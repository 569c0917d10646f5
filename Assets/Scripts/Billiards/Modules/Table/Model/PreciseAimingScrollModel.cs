/*
 * Holds one observable flag for the precise-aiming scroll control. Unlike the other aiming flags,
 * it starts active (true).
 */
using Assets.Scripts.Billiards.App.Scroll;
using Assets.Scripts.Common.Helpers;
using PoolPhysics;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class PreciseAimingScrollModel
    {
        public NotifiableValue<bool> IsActive;

        public PreciseAimingScrollModel()
        {
            IsActive = new NotifiableValue<bool>(true);
        }
    }


}
