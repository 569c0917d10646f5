/*
 * Plays a one-shot heart animation on this object's Image when matchmaking succeeds and hides it
 * when matchmaking fails. The sequence is built paused in Start and started by the success signal.
 * The fail signal kills the sequence, fades the image out and rewinds the DOTweenPath.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.Matching;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.ActionPool.Player
{
    public class AnimatePlayerHeart : StrangeBehaviour
    {
        [SerializeField] private float FadingTime;

        private Sequence AnimationSequence;

        protected override void Start()
        {
            base.Start();
            FindGameSuccessSignal.AddListener(OnFindGameSuccessSignal);
            FindGameFailSignal.AddListener(OnFindGameFailSignal);
            AnimationSequence = PrepareAnimationSequence();
        }

        protected override void OnDestroy()
        {
            this.DOKill();
            AnimationSequence.Kill();
            FindGameSuccessSignal.RemoveListener(OnFindGameSuccessSignal);
            FindGameFailSignal.RemoveListener(OnFindGameFailSignal);
            base.OnDestroy();
        }

        [Inject]
        public FindGameSuccessSignal FindGameSuccessSignal { get; set; }

        [Inject]
        public FindGameFailSignal FindGameFailSignal { get; set; }

        private Sequence PrepareAnimationSequence()
        {
            // Timeline: fade in over FadingTime, then fade out over the next FadingTime, with the
            // path started at one second. With FadingTime 0.5 the path starts as the fade-out
            // ends; with FadingTime 2 it starts in the middle of the fade-in.
            return DOTween.Sequence()
                .Append(GetComponent<Image>().DOFade(1f, FadingTime))
                .InsertCallback(1f, () => { GetComponent<DOTweenPath>().DOPlay(); })
                .Append(GetComponent<Image>().DOFade(0f, FadingTime))
                .Pause();
        }

        private void OnFindGameSuccessSignal(FindGameSuccessData data)
        {
            AnimationSequence.Play();
        }

        private void OnFindGameFailSignal()
        {
            AnimationSequence.Kill();
            // Targeting this lets DOKill in OnDestroy stop this fade too.
            GetComponent<Image>().DOFade(0f, FadingTime).SetTarget(this);
            GetComponent<DOTweenPath>().DORewind();
        }
    }
}
