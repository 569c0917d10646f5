/*
 * Switches the serialized camera off when CameraActivatorChangeValueSignal carries true, and on
 * when it carries false.
 */
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class CameraActivator : StrangeBehaviour
	{
        [SerializeField] Camera Camera;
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

        void onChangeValue(bool value)
        {
            // A missing or destroyed camera is skipped, because Unity objects compare as false in
            // that case.
            if (Camera)
            {
				Camera.enabled = !value;
            }
        }

	}
}
