/*
 * Animates a heart on the results screen. Start hides the heart and makes it fully transparent.
 * StartAnimation shows it, fades it in, then moves it up to local (0, 650, 0) while it fades out.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ResultsScreen
{
    public class AnimateResultsPlayerHeart : Common.Helpers.StrangeBehaviour
    {

        [SerializeField]
        private float HeartMoveTime;

        [SerializeField]
        private float HeartFadeInTime;

        [SerializeField]
        private float HeartFadeOutTime;

        private Image imageComponent;

        protected override void Start()
        {
            base.Start();
            imageComponent = GetComponent<Image>();
            gameObject.SetActive(false);
            // A zero duration sets the alpha to 0 at once.
            imageComponent.DOFade(0, 0);
        }
        
        public void StartAnimation()
        {
            gameObject.SetActive(true);
            transform.DOKill();
            Sequence seq = DOTween.Sequence();
            seq.Append(imageComponent.DOFade(1, HeartFadeInTime));
            seq.Append(gameObject.transform.DOLocalMove(new Vector3(0, 650, 0), HeartMoveTime));
            // Join starts the fade-out together with the move, not after it. If HeartFadeOutTime
            // is shorter than HeartMoveTime, the heart turns invisible before it stops moving.
            seq.Join(imageComponent.DOFade(0, HeartFadeOutTime));
            // Tagging the sequence with this component lets this.DOKill in OnDestroy stop it.
            seq.SetTarget(this);
            seq.Play();


        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.DOKill();
        }




    }
}
