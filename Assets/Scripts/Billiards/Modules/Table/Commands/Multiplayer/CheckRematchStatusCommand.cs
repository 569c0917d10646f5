/*
 * Maps the injected status string onto one of three signals: a completed rematch, a rematch
 * request from the opponent, or the opponent leaving. Matching is exact and case-sensitive, so any
 * other string, including null, dispatches nothing.
 */
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    /// <summary>
    /// Turns the server's rematch status into the signal for it; other statuses change nothing.
    /// </summary>
    public class CheckRematchStatusCommand : Command
    {
        /// <summary>
        /// These are the status strings the server sends. A new status needs both a constant here
        /// and a case in the switch below.
        /// </summary>
        public const string SUCCESS = "success";
        public const string REQUESTED = "requested";
        public const string LEFT = "left";

        [Inject]
        public string Status { get; set; }

        [Inject]
        public RematchSuccededSignal RematchSucceded { get; set; }

        [Inject]
        public OpponentRequestedRematchSignal OpponentRequestedRematch { get; set; }

        [Inject]
        public OpponentLeftTableSignal OpponentLeftTable { get; set; }

        public override void Execute()
        {
            switch (Status)
            {
                case SUCCESS:
                    RematchSucceded.Dispatch();
                    break;
                case REQUESTED:
                    OpponentRequestedRematch.Dispatch();
                    break;
                case LEFT:
                    OpponentLeftTable.Dispatch();
                    break;
            }
        }
    }
}
