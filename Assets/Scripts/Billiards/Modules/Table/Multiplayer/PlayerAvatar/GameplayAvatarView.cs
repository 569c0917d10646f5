/*
 * Draws an avatar picture and a radial turn timer. SetTimer loads the time left, and Update counts
 * it down by real elapsed milliseconds, filling the timer image and tinting it from a gradient
 * built in Awake. When the time runs out, Reset clears the fill and any scale tween. TurnTime must
 * be set before SetTimer or Update use it, because both divide by it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar
{
    public class GameplayAvatarView : MonoBehaviour
    {
        public float TurnTime { set { turnTime = value; } }
        [SerializeField] private AvatarRawImage avatar;
        [SerializeField] private Image timer;

        private float actuallTime;
        private float turnTime;
        private DateTime lastTime;
        private Gradient gradient;
        private Texture emptyTexture;
        private Tweener scaleAnimation;

        private void Awake()
        {
            // The texture assigned in the scene is kept as the picture to show for a null avatar.
            emptyTexture = avatar.texture;

            // Six colour and alpha keys sit at 0, 0.22, 0.44, 0.66, 0.88 and 1 of the elapsed
            // share of the turn, with alpha falling from 0.7 to 0.5.
            gradient = new Gradient();
            var colorKeys = new GradientColorKey[6];
            var alphaKeys = new GradientAlphaKey[6];

            colorKeys[0].color = new Color(0.09019608f, 0.627451f, 0);
            colorKeys[0].time = 0;
            colorKeys[1].color = new Color(0, 1f, 0);
            colorKeys[1].time = 0.22f;
            colorKeys[2].color = new Color(1f, 1f, 0);
            colorKeys[2].time = 0.44f;
            colorKeys[3].color = new Color(1f, 0.5019608f, 0);
            colorKeys[3].time = 0.66f;
            colorKeys[4].color = new Color(1f, 0, 0);
            colorKeys[4].time = 0.88f;
            colorKeys[5].color = new Color(0.43529412f, 0, 0.21568628f);
            colorKeys[5].time = 1f;

            alphaKeys[0].alpha = 0.7f;
            alphaKeys[0].time = 0f;
            alphaKeys[1].alpha = 0.65f;
            alphaKeys[1].time = 0.22f;
            alphaKeys[2].alpha = 0.6f;
            alphaKeys[2].time = 0.44f;
            alphaKeys[3].alpha = 0.55f;
            alphaKeys[3].time = 0.66f;
            alphaKeys[4].alpha = 0.5f;
            alphaKeys[4].time = 0.88f;
            alphaKeys[5].alpha = 0.5f;
            alphaKeys[5].time = 1f;

            gradient.SetKeys(colorKeys, alphaKeys);
            Reset();
        }

        public void SetAvatar(Texture texture)
        {
            if (texture != null)
                avatar.SetCenterTexture(texture);
            else
                avatar.texture = emptyTexture;
        }

        void Update()
        {
            if (actuallTime > 0)
            {
                TimeSpan ts = DateTime.Now - lastTime;
                actuallTime -= (float)ts.TotalMilliseconds;
                if (actuallTime > 0)
                {
                    // Elapsed share of the turn. With turnTime 30000 and 12000 ms left, the fill
                    // is 0.6 and the colour is read at 0.6.
                    float fillAmount = 1 - actuallTime / turnTime;
                    timer.fillAmount = fillAmount;
                    timer.color = gradient.Evaluate(fillAmount);
                }
                else
                {
                    Reset();
                }
            }
            // Refreshed every frame, so the next countdown step measures one frame only.
            lastTime = DateTime.Now;
        }

        private void StartScalingAnimation()
        {
            // Kills any other tween on this transform, then starts an endless yoyo between the
            // current scale and 1.1 every 0.5 s.
            transform.DOKill();
            scaleAnimation = transform.DOScale(1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }

        public void SetTimer(float time)
        {
            lastTime = DateTime.Now;
            actuallTime = time;
            // Zero or negative time clears the timer instead of drawing it.
            if (time > 0)
            {
                timer.fillAmount = time / turnTime;
                timer.color = gradient.Evaluate(0);
            }
            else
            {
                Reset();
            }
        }

        private void Reset()
        {
            // The tween is stopped before the scale is reset, so it cannot write the scale again
            // afterwards.
            if (scaleAnimation != null)
            {
                scaleAnimation.Kill(false);
                scaleAnimation = null;
            }
            transform.localScale = new Vector3(1f, 1f, 1f);
            timer.fillAmount = 0;
        }

        public void ShowConcedeMark()
        {
        }

        public void HideConcedeMark()
        {
        }
    }
}
