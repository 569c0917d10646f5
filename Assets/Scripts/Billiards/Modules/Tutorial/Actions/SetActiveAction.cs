/*
 * Assigns one boolean to every given NotifiableValue, then finishes at once; with no values
 * passed, it only finishes.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class SetActiveAction : ATutorialAction
    {
        private NotifiableValue<bool>[] valuesToSet;
        private bool value;

        public SetActiveAction(bool targetValue, params NotifiableValue<bool>[] objectsToSet)
        {
            valuesToSet = objectsToSet;
            value = targetValue;
        }

        public override void Perform()
        {
            for (int i = 0; i < valuesToSet.Length; ++i)
                valuesToSet[i].Value = value;

            Finished(this);
        }
    }
}
