/*
 * Table variant of the slide out. It closes every window first and reports completion after a
 * fixed 0.5 seconds instead of after the slide.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.signal.impl;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.SceneAnimationManager
{
    public class MultiplayerTableAnimation : AnimationBetweenScene
    {
        [Inject]
        public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

        public override void AnimationOut(float AnimationTime, Action OnComplete)
        {
            CloseAllWindowsSignal.Dispatch();
            // A zero or negative duration turns the cameras off at once instead of after the base
            // delayed call.
            if (AnimationTime <= 0)
            {
                DisableCameras();
            }

            // The base gets an empty callback. OnComplete comes from the 0.5 second call below,
            // whatever AnimationTime is.
            base.AnimationOut(AnimationTime, () => { });

            DOVirtual.DelayedCall(0.5f, () =>
            {
                OnComplete();
            }, true);
        }
    }
}
