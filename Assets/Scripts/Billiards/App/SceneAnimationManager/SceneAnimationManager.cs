/*
 * Tracks the scene on display and swaps it whenever ChangeSceneSignal fires. The first scene is
 * only recorded. Each later scene slides in while the current one slides out. When the outgoing
 * slide completes, the old scene is destroyed and the new one becomes current. Both objects must
 * carry an IAnimationBetweenScene component.
 */
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;

namespace Assets.Scripts.Billiards.App.SceneAnimationManager
{
    public class SceneAnimationManager : StrangeBehaviour
    {
        private GameObject currentScene;

        [Inject]
        public ChangeSceneSignal ChangeContent { get; set; }

        public SceneAnimationManager()
        {
        }

        protected override void Start()
        {
            base.Start();
            ChangeContent.AddListener(OnChangeContent);
            currentScene = null;
        }

        protected override void OnDestroy()
        {
            ChangeContent.RemoveListener(OnChangeContent);
            base.OnDestroy();
        }

        void OnChangeContent(GameObject newScene, bool showImmediately)
        {
            if (currentScene == null)
            {
                currentScene = newScene;
            }
            else
            {
                // showImmediately makes both slides zero-length. Otherwise they use the window
                // system's fast speed.
                var animationTime = showImmediately ? 0 : WindowAnimationModel.AnimationSpeed.Fast;

                DOVirtual.DelayedCall(0, () =>
                    {
                        newScene.GetComponent<IAnimationBetweenScene>().AnimationIn(animationTime, () =>
                        {
                        });
                        // currentScene is read when the delayed call runs. Only the completion of
                        // the outgoing slide replaces it.
                        currentScene.GetComponent<IAnimationBetweenScene>().AnimationOut(animationTime, () =>
                        {
                            UpdateCurrentContent(newScene);
                        });
                    }, true);
            }
        }

        void UpdateCurrentContent(GameObject newScene)
        {
            // When the current object is dispatched again, it is kept rather than destroyed.
            if (currentScene != newScene)
            {
                GameObject.Destroy(currentScene.gameObject);
            }
            currentScene = newScene;
        }
    }
}
