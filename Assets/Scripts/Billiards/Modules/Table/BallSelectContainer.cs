/*
 * Slides a next-ball indicator between the two players' sides of this container as the turn passes
 * between them. Init captures the indicator's authored position as the shown height and
 * current-player x, and derives a hidden height one indicator height higher. Start places it
 * hidden on the side of whoever is playing and slides it in. On each turn signal a change of
 * player slides it out, moves it sideways while hidden, then slides it back in.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class BallSelectContainer : StrangeBehaviour
    {
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set;}

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public StartTurnSignal ChangePlayerTurnSignal { get; set; }

        [SerializeField]
        private RectTransform nextBallIndicator;

        /// <summary>
        /// Authored y plus the indicator's height, so the indicator moves up by its own height to
        /// hide.
        /// </summary>
        private float hiddenPosition;
        private float shownPosition;
        /// <summary>
        /// The authored x, used on the local player's turn; the opponent's x mirrors it across the
        /// container width.
        /// </summary>
        private float currentPlayerPosition;

        private const float ANIMATION_TIME = 0.5f;

        /// <summary>
        /// Whose turn it was at the last signal, compared against the new turn to detect a change
        /// of player.
        /// </summary>
        private bool wasMyTurn;


        /// <summary>
        /// Runs after injection, so TableModel and the signal are available when positions and the
        /// first turn are read.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            ChangePlayerTurnSignal.AddListener(OnTurnChanged);

            CalculateIndicatorPositions();
            wasMyTurn = TableModel.IsMyTurn();
        }

        protected override void OnDestroy()
        {
            ChangePlayerTurnSignal.RemoveListener(OnTurnChanged);
            base.OnDestroy();
        }

        protected override void Start()
        {
            base.Start();
            // The initial placement is deferred to DOTween's next update rather than done inside
            // Start.
            DOVirtual.DelayedCall(0, () => {
                SetIndicatorInitialPosition();
                ShowBallIndicator();
            });
        }

        private void CalculateIndicatorPositions()
        {
            hiddenPosition = nextBallIndicator.anchoredPosition.y + nextBallIndicator.rect.height;
            shownPosition = nextBallIndicator.anchoredPosition.y;
            currentPlayerPosition = nextBallIndicator.anchoredPosition.x;
        }

        private void SetIndicatorInitialPosition()
        {
            Vector2 pos = nextBallIndicator.anchoredPosition;
            pos.x = GetIndicatorDesiredXPosition();
            pos.y = hiddenPosition;
            nextBallIndicator.anchoredPosition = pos;
        }

        private void OnTurnChanged(int id)
        {
            // XOR is true only when the turn moved between players; two turns in a row for the
            // same player leave the indicator where it is.
            if (wasMyTurn ^ TableModel.IsMyTurn())
            {
                HideBallIndicator();
            }

            wasMyTurn = TableModel.IsMyTurn();
        }

        private void HideBallIndicator()
        {
            // Killing the running tween also drops its OnComplete, so a second change during a
            // hide restarts the hide and only the newest completion moves and reshows the
            // indicator.
            nextBallIndicator.DOKill();
            nextBallIndicator.DOAnchorPosY(hiddenPosition, ANIMATION_TIME).OnComplete(OnHideComplete);
        }

        private void OnHideComplete()
        {
            // The side is read at completion, so it follows whoever is playing when the hide ends.
            SetIndicatorX(GetIndicatorDesiredXPosition());
            ShowBallIndicator();
        }

        private void SetIndicatorX(float x)
        {
            Vector2 pos = nextBallIndicator.anchoredPosition;
            pos.x = x;
            nextBallIndicator.anchoredPosition = pos;
        }

        private void ShowBallIndicator()
        {
            nextBallIndicator.DOKill();
            nextBallIndicator.DOAnchorPosY(shownPosition, ANIMATION_TIME);
        }

        private float GetIndicatorDesiredXPosition()
        {
            // Mirrors the authored x across the container: with a width of 800 and an authored x
            // of 100, the opponent's x is 700.
            float opponentPosition = GetComponent<RectTransform>().rect.width - currentPlayerPosition;
            return TableModel.IsMyTurn() ? currentPlayerPosition : opponentPosition;
        }
    }
}
