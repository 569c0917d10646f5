using UnityEngine;
using strange.extensions.mediation.impl;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Components
{
    public class AndroidBackButtonController : EventView
    {
        [Inject]
        public AndroidBackButtonClickedSignal AndroidBackButtonClickedSignal { get; set; }

        void Update()
        {
#if UNITY_EDITOR || UNITY_ANDROID
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                AndroidBackButtonClickedSignal.Dispatch();
            }
#endif
        }
    }
}
