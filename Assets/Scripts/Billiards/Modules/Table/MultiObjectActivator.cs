/*
 * Toggles a serialized list of behaviours from the camera activator signal. The listener is added
 * in Start and removed in OnDestroy, so the list only reacts while this object lives.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.WindowManager;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class MultiObjectActivator : StrangeBehaviour
    {
        [SerializeField] private List<MonoBehaviour> objectsToActivate;

        [Inject]
        public CameraActivatorChangeValueSignal CameraActivatorChangeValue { get; set; }

        protected override void Start()
        {
            base.Start();
            CameraActivatorChangeValue.AddListener(onChangeValue);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            CameraActivatorChangeValue.RemoveListener(onChangeValue);
        }

        private void onChangeValue(bool value)
        {
            // The flag is inverted: true disables every listed behaviour, and false enables them
            // all again.
            foreach (MonoBehaviour go in objectsToActivate)
                go.enabled = !value;
        }
    }
}
