/*
 * Finishes when the player presses and releases on one specific TapIndicator. Touch down records
 * whether the press hit the indicator, and touch up finishes only if the press and the release
 * both did. Stop detaches the listeners, and Reset detaches and then reattaches them.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class TapAction : ATutorialAction
    {
        private Signal touchUpSignal;
        private Signal touchDownSignal;
        private TapIndicator indicator;
        private bool tapBegun;

        public TapAction(Signal onTouchUpSignal, Signal onTouchDownSignal, TapIndicator tapIndicator)
        {
            touchUpSignal = onTouchUpSignal;
            touchDownSignal = onTouchDownSignal;
            indicator = tapIndicator;
        }

        public override void Perform()
        {
            touchUpSignal.AddListener(OnTouchUp);
            touchDownSignal.AddListener(OnTouchDown);
        }

        public void Reset()
        {
            Stop();
            Perform();
        }

        public void Stop()
        {
            touchUpSignal.RemoveListener(OnTouchUp);
            touchDownSignal.RemoveListener(OnTouchDown);
        }

        private void OnTouchUp()
        {
            if (tapBegun && IsTouchingIndicator())
            {
                Stop();
                Finished(this);
            }
            // Cleared after every release, so a press off the indicator cannot pair with a later
            // release on it.
            tapBegun = false;
        }

        private void OnTouchDown()
        {
            tapBegun = IsTouchingIndicator();
        }

        private bool IsTouchingIndicator()
        {
            if (Camera.main == null)
                return false;

            Ray inputRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // Casts a 3D physics ray from the main camera through the mouse position, so the
            // indicator needs a 3D collider to be hit.
            return Physics.Raycast(inputRay, out hit) && hit.collider.gameObject.GetComponent<TapIndicator>() == indicator ? true : false;
        }
    }
}
