/*
 * Exposes whether the ruller is usable. The value is read live from the injected input model's
 * cue-next-to-ball flag on every access.
 */
using Assets.Scripts.Billiards.Modules.Ruller;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class RullerModel
    {
        public RullerModel ()
        {
        }
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        public bool IsEnabled { get { return InputEnabledModel.IsCueNextToBall; } }
    }
}
