/*
 * Draws the cup bracket from CupModel.PlayersStatus onto three serialized lists of slot views, one
 * list per round, indexed by row. On start it disables the back button for five seconds, puts
 * every slot into a waiting state, subscribes to the status, winner and gameplay signals, and
 * redraws from the model. A status update fills in the players for each slot, then replays each
 * slot's last gameplay status and every recorded winner, so a view opened mid-cup shows the
 * current state. A winner marks its slot as ended, which stops later gameplay updates from
 * redrawing that slot's balls and turn.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Cup;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers
{
    public class CupController : EventView
    {
        /// <summary>
        /// Each entry's Content must carry a CupSlotController, and the row numbers from the model
        /// index into these lists.
        /// </summary>
        [SerializeField]
        private List<GetContent> Round0 = new List<GetContent>();

        [SerializeField]
        private List<GetContent> Round1 = new List<GetContent>();

        [SerializeField]
        private List<GetContent> Round2 = new List<GetContent>();

        [Inject]
        public PlayersStatusUpdateSignal PlayersStatusUpdateSignal { get; set; }
        
        [Inject]
        public NewWinnerInCupSignal NewWinnerInCupSignal { get; set; }

        [Inject]
        public CupGameplayUpdateSignal CupGameplayUpdateSignal { get; set; }

        [Inject]
        public CupModel CupModel { get; set; }

        [Inject]
        public SetBackButtonStateSignal SetBackButtonStateSignal { get; set; }

        [Inject]
        public AppStateModel AppStateModel {get;set;}

        protected override void Start()
        {
            base.Start();
            PlayersStatusUpdateSignal.AddListener(OnPlayersStatusUpdate);
            NewWinnerInCupSignal.AddListener(OnNewWinner);
            CupGameplayUpdateSignal.AddListener(OnCupGameplayUpdate);

            PrepareAtStart();
        }

        protected override void OnDestroy()
        {
            // Skips signal cleanup on a view that never registered with the context.
            if (registeredWithContext)
            {
                NewWinnerInCupSignal.RemoveListener(OnNewWinner);
                PlayersStatusUpdateSignal.RemoveListener(OnPlayersStatusUpdate);
                CupGameplayUpdateSignal.RemoveListener(OnCupGameplayUpdate);
            }
            base.OnDestroy();
        }

        void PrepareAtStart()
        {
            CupModel.canGoBack = false;
            SetBackButtonStateSignal.Dispatch(new ButtonStateVO() { interactable = false });
            // After 5 seconds, a DOTween delayed call re-enables the back button and sets
            // CupModel.canGoBack again.
            DOVirtual.DelayedCall(5, () =>
            {
                CupModel.canGoBack = true;
                SetBackButtonStateSignal.Dispatch(new ButtonStateVO() { interactable = true });
            });

            foreach (GetContent player in Round0)
            {
                player.Content.GetComponent<CupSlotController>().SetWaitingForStart();
            }

            foreach (GetContent player in Round1)
            {
                player.Content.GetComponent<CupSlotController>().SetWaitingForNextRound();
            }

            foreach (GetContent player in Round2)
            {
                player.Content.GetComponent<CupSlotController>().SetWaitingForNextRound();
            }

            // Draws the model's current contents right away instead of waiting for the next status
            // signal.
            OnPlayersStatusUpdate();
        }

        void OnPlayersStatusUpdate()
        {
            foreach (SlotInCup slot in CupModel.PlayersStatus.Cups)
            {
                if (slot == null) continue;

                CupSlotController cupSlotController = GetCupSlotController(slot.Round, slot.Row);

                // -1 marks an empty side. Any other id must be a key in Players, or the lookup
                // throws.
                if (slot.LeftPlayerId != -1)
                {
                    cupSlotController.SetLeftPlayer(CupModel.PlayersStatus.Players[slot.LeftPlayerId]);
                }
                else if (slot.Round == 0)
                {
                    cupSlotController.SetClearLeftPlayer();
                }

                if (slot.RightPlayerId != -1)
                {
                    cupSlotController.SetRightPlayer(CupModel.PlayersStatus.Players[slot.RightPlayerId]);
                }
                else if (slot.Round == 0)
                {
                    cupSlotController.SetClearRightPlayer();
                }

                if (slot.lastStatus != null)
                {
                    OnCupGameplayUpdate(slot.lastStatus);
                }
            }

            // Winners are applied after all gameplay replays, so a finished match ends with its
            // balls hidden and a winner mark shown.
            foreach (WinnersInCup winners in CupModel.PlayersStatus.Winners)
            {
                OnNewWinner(winners);
            }
        }

        void OnNewWinner(WinnersInCup winner)
        {
            // The slot is found by the winner's id within the given round; a winner with no
            // matching slot is ignored.
            SlotInCup slot = CupModel.PlayersStatus.GetSlotWithPlayerID(winner.Winner, winner.Round);
            if (slot == null)
            {
                return;
            }
            CupSlotController cupSlotController = GetCupSlotController(slot.Round, slot.Row);
            // Setting IsGameEnded makes OnCupGameplayUpdate skip ball and turn drawing for this
            // slot from then on.
            slot.IsGameEnded = true;

            // Any winner who is not the left player is shown as the right winner.
            if (winner.Winner == slot.LeftPlayerId)
            {
                cupSlotController.SetLeftWinner();
            }
            else
            {
                cupSlotController.SetRightWinner();
            }

            cupSlotController.HideBalls();
        }

        /// <summary>
        /// Only rounds 0 to 2 exist. Any other round returns null, and GetCupSlotController then
        /// throws when it indexes the result.
        /// </summary>
        List<GetContent> GetRound(int round)
        {
            switch (round)
            {
                case 0: return Round0;
                case 1: return Round1;
                case 2: return Round2;
            }
            return null;
        }

        CupSlotController GetCupSlotController(int round, int row)
        {
            return GetRound(round)[row].Content.GetComponent<CupSlotController>();
        }

        void OnCupGameplayUpdate(GameplayInCup status)
        {
            SlotInCup slot = CupModel.PlayersStatus.GetSlotWithPlayerID(status.CurrentId, status.Round);
            if (slot == null)
                return;

            CupSlotController cupSlotController = GetCupSlotController(slot.Round, slot.Row);

            // The start animation plays on every update while the slot is not flagged as started.
            if (!slot.IsGameStarted)
            {
                cupSlotController.StartMatchAniamtion();
            }

            if (!slot.IsGameEnded)
            {
                cupSlotController.SetBalls(slot.LeftPlayerId, status.Players, status.PlayerSides, status.Balls);
                cupSlotController.SetBallsLeft(status.Balls);

                // The turn marker goes to the left side when the current player is the left
                // player, and to the right side otherwise.
                if (status.CurrentId == slot.LeftPlayerId)
                {
                    cupSlotController.SetLeftTurn();
                }
                else
                {
                    cupSlotController.SetRightTurn();
                }
            }
        }
    }
}
