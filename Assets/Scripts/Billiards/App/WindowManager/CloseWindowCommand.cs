/*
 * Closes a window already removed from the model and stops tweens that target its VO. Its
 * out-animations are played, then the object is destroyed or deactivated and the one-shot close
 * callback is run. The camera activator and all-closed signals are checked right away, without
 * waiting for those animations. IsAnimationPlay is set while an out-animation runs.
 */
using UnityEngine;
using DG.Tweening;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.WindowManager
{
    public class CloseWindowCommand : Command
    {
        [Inject]
        public WindowContentVO removedWindowVO { get; set; }

        [Inject]
        public WindowManagerModel WindowManagerModel { get; set; }

        [Inject]
        public CameraActivatorChangeValueSignal CameraActivatorChangeValue { get; set; }

        [Inject]
        public AllWindowClosedSignal WindowDeactivatedSignal { get; set; }

        [Inject]
        public WindowAnimationModel WindowAnimationModel { get; set; }

        public override void Execute()
        {
            DOTween.Kill(removedWindowVO);
            
            if (removedWindowVO != null)
            {
                HandleAnimation(removedWindowVO.GameObject, removedWindowVO.Destroyable);
            }
            // These checks read the model at once, so they reflect its state after removal, not
            // after the animation.
            if (WindowManagerModel.HaveFullScreenWindow == false) 
            {
                CameraActivatorChangeValue.Dispatch(false);
            }
            if (WindowManagerModel.Count == 0)
            {
                WindowDeactivatedSignal.Dispatch();
            }
        }

        void HandleAnimation(GameObject windowObject, bool destroyOnComplete)
        {
            if (windowObject != null)
            {
                var animations = windowObject.GetComponents<IWindowAnimationOut>();
                // A window without IWindowAnimationOut components is finished immediately; a null
                // window is left as is and its callback is not run.
                if (animations != null && animations.Length > 0)
                {
                    foreach (var animation in animations)
                    {
                        animation
                            .AnimationOut()
                            .OnStart(()=>
                            {
                                StartAnimation();
                            })
                            .OnComplete(() =>
                            {
                                FinishAnimation(windowObject, destroyOnComplete);
                                EndAnimation(); 
                            })
                            .OnKill(() => EndAnimation());
                    }
                }
                else
                {
                    FinishAnimation(windowObject, destroyOnComplete);
                    EndAnimation();
                }
            }
        }

        void FinishAnimation(GameObject windowObject, bool destroyOnComplete)
        {
            if (destroyOnComplete)
            {
                GameObject.Destroy(windowObject);
            }
            else
            {
                // Non-destroyable windows are only deactivated, so the same object stays
                // available.
                windowObject.SetActive(false);
            }
            // Clearing the callback after invoking it means that, when several out-animations
            // complete, it still runs once.
            if (removedWindowVO.OnWindowClosed != null) 
            {
                removedWindowVO.OnWindowClosed();    
                removedWindowVO.OnWindowClosed = null;
            } 
        }

        void StartAnimation()
        {
            WindowAnimationModel.IsAnimationPlay.Value = true;
        }

        void EndAnimation()
        {
            WindowAnimationModel.IsAnimationPlay.Value = false;
        }
    }
}
