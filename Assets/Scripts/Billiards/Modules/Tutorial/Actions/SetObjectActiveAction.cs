/*
 * Sets a GameObject's active state to the given status and raises Finished immediately inside
 * Perform.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class SetObjectActiveAction : ATutorialAction
    {
        private GameObject targetObject;
        private bool targetStatus;

        public SetObjectActiveAction(GameObject objectToActivate, bool status)
        {
            targetObject = objectToActivate;
            targetStatus = status;
        }

        public override void Perform()
        {
            targetObject.SetActive(targetStatus);
            Finished(this);
        }
    }
}
