/*
 * Each public method sets one aspect of the bracket slot. The left and right halves share one
 * PlayerSlot layout, so every per-side helper takes the slot it changes. Winner and turn markers
 * are set in pairs, so after such a call exactly one side shows the marker. Avatars load through
 * the asset manager's coroutine run on this component. The start pulse is targeted at this
 * component, so OnDestroy can kill it.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers
{
    /// <summary>
    /// One match of the cup bracket: its two players, whose turn it is, their ball sides, the
    /// balls left, and the winner.
    /// </summary>
    public class CupSlotController : StrangeBehaviour
    {
        /// <summary>
        /// Holds the UI pieces of one side of the match; left and right each have their own
        /// instance.
        /// </summary>
        [Serializable]
        public class PlayerSlot
        {
            public Text Name;
            public RawImage Avatar;
            public GameObject Winner;
            public GameObject Turn;
            public Image BallSide;
        }

        [SerializeField] private PlayerSlot left;
        [SerializeField] private PlayerSlot right;
        [SerializeField] private GameObject waitingForStart;
        [SerializeField] private GameObject waitingForNextRound;
        [SerializeField] private BallsLeftOnMatchController ballsLeft;
        /// <summary>
        /// This list is indexed by the side numbers in playerSides, so it needs an entry for every
        /// side value received.
        /// </summary>
        [SerializeField] private List<Sprite> ballSideSprites;

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        protected override void OnDestroy()
        {
            DOTween.Kill(this);
            base.OnDestroy();
        }

        public void SetWaitingForStart()
        {
            SetWaiting(true, false);
        }

        public void SetWaitingForNextRound()
        {
            SetWaiting(false, true);
        }

        public void SetLeftPlayer(PlayerInCup player)
        {
            SetPlayer(left, player);
        }

        public void SetRightPlayer(PlayerInCup player)
        {
            SetPlayer(right, player);
        }

        public void SetClearLeftPlayer()
        {
            SetPlayer(left, null);
        }

        public void SetClearRightPlayer()
        {
            SetPlayer(right, null);
        }

        public void SetLeftWinner()
        {
            SetWinner(true);
        }

        public void SetRightWinner()
        {
            SetWinner(false);
        }

        public void SetLeftTurn()
        {
            SetTurn(true);
        }

        public void SetRightTurn()
        {
            SetTurn(false);
        }

        /// <summary>
        /// Hides the waiting text and pulses the slot once as its match begins.
        /// </summary>
        public void StartMatchAniamtion()
        {
            SetWaiting(false, false);
            // The slot scales to 1.1 over 0.2 s, then the second yoyo loop brings it back to its
            // starting scale over another 0.2 s.
            transform.DOScale(1.1f, 0.2f).SetLoops(2, LoopType.Yoyo).SetTarget(this);
        }

        /// <summary>
        /// Shows each player's ball side; the sides follow the order of the players.
        /// </summary>
        public void SetBalls(int leftPlayerId, int[] players, int[] playerSides, int[] balls)
        {
            // players and playerSides are parallel arrays of the match's two players. The left
            // player's index picks its side, and 1 − index picks the other. Example: players {7,
            // 9}, sides {0, 1}, left 9 gives index 1, so left gets side 0+1 = 1 and right gets
            // side 0. leftPlayerId must be in players.
            int leftIndex = Array.IndexOf(players, leftPlayerId);
            SetBallSide(left, playerSides[leftIndex]);
            SetBallSide(right, playerSides[1 - leftIndex]);
        }

        public void SetBallsLeft(int[] balls)
        {
            ballsLeft.SetBallsLeft(balls);
        }

        public void HideBalls()
        {
            // SetBalls shows the side icons again, and SetLeftTurn or SetRightTurn shows one turn
            // marker.
            ballsLeft.gameObject.SetActive(false);
            left.BallSide.gameObject.SetActive(false);
            right.BallSide.gameObject.SetActive(false);
            left.Turn.SetActive(false);
            right.Turn.SetActive(false);
        }

        private void SetWaiting(bool forStart, bool forNextRound)
        {
            waitingForStart.SetActive(forStart);
            waitingForNextRound.SetActive(forNextRound);
        }

        private void SetPlayer(PlayerSlot slot, PlayerInCup player)
        {
            slot.Name.text = player == null ? string.Empty : player.UserName;
            // The old avatar is cleared first, so the slot shows none while the new one loads; a
            // cleared player keeps none.
            slot.Avatar.texture = null;
            if (player != null)
            {
                // The callback sets this side's image when the asset manager delivers the texture.
                StartCoroutine(AssetManager.GetAvatar(player.UserId, player.ImgUrl, texture => slot.Avatar.texture = texture));
            }
        }

        private void SetWinner(bool leftWon)
        {
            left.Winner.SetActive(leftWon);
            right.Winner.SetActive(!leftWon);
        }

        private void SetTurn(bool leftTurn)
        {
            left.Turn.SetActive(leftTurn);
            right.Turn.SetActive(!leftTurn);
        }

        private void SetBallSide(PlayerSlot slot, int side)
        {
            slot.BallSide.sprite = ballSideSprites[side];
            slot.BallSide.gameObject.SetActive(true);
        }
    }
}
