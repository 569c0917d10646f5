/*
 * Blocks UI raycasts on a CanvasGroup while the shared WindowAnimationModel reports that an
 * animation is playing. It applies the current value at Start, then follows ValueChanged until it
 * is destroyed.
 */
using Assets.Scripts.Billiards.Modules.Settings.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.WindowManager.Controllers
{
    public class InputWindowController : StrangeBehaviour
    {
        [SerializeField]
        private CanvasGroup CanvasGroup;

        public InputWindowController()
        {
        }

        [Inject]
        public WindowAnimationModel WindowAnimationModel { get; set; }

        protected override void Start()
        {
            base.Start();
            WindowAnimationModel.IsAnimationPlay.ValueChanged += OnAnimationPlay;
            // Applied once here because ValueChanged fires only on later changes, and the initial
            // state would otherwise be left unset.
            OnAnimationPlay();
        }

        protected override void OnDestroy()
        {
            // Guarded because the model may not have been injected when the object is destroyed.
            if (WindowAnimationModel != null)
            {
                WindowAnimationModel.IsAnimationPlay.ValueChanged -= OnAnimationPlay;
            }
            base.OnDestroy();
        }

        private void OnAnimationPlay()
        {
            // Input is allowed only while no animation is playing: true blocks raycasts off, false
            // turns them on.
            CanvasGroup.blocksRaycasts = !WindowAnimationModel.IsAnimationPlay.Value;
        }
    }
}
