/*
 * Shared state of one table match: ids, turn owner, side, ranked flag, cue ids, config, timing and
 * which ball group each side owns. Most values are NotifiableValue so views can listen to them.
 * StartGame hooks ball counting to the physics engine's elimination event and to changes of
 * PlayerBalls, which keeps BallsLeftPlayer and BallsLeftOpponent current. ResetValuesOnRematch
 * returns the state and ball-group values to their starting values. The injected PhysicsEngine and
 * PlayerGamestateModel must be set before StartGame, IsMyTurn or CountBallsByType are used.
 */
using Assets.Scripts.Common.Helpers;
using PoolPhysics;
using PoolPhysics.Balls;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
    public class TableModel
    {
        public NotifiableValue<int> SideResigned; // -1 if not resigned
        public TableStates TableState;

        public int GameId = 1;
        public int RoundId;
        public int GameMoveId;
        public NotifiableValue<int> PlayerTurnID;
        public int PlayerSide;
        public GameObject ActuallCue;

        public bool IsRankedGame;
        public string PlayerCueID;
        public string OpponentCueID;

        public NotifiableValue<TableConfigData> TableConfig;

        public NotifiableValue<bool> IsBetweenGames;
        public long LastMoveStartTime;
        public long ServerCurrentTime;

        public NotifiableValue<BallType> PlayerBalls;
        public NotifiableValue<BallType> OpponentBalls;

        public NotifiableValue<int> BallsLeftPlayer;
        public NotifiableValue<int> BallsLeftOpponent;

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }
        
        public TableModel()
        {
            SideResigned = new NotifiableValue<int>(-1);
            TableConfig = new NotifiableValue<TableConfigData>(null);
            IsBetweenGames = new NotifiableValue<bool>(false);
            PlayerTurnID = new NotifiableValue<int>(0);

            TableState = TableStates.Move;

            PlayerBalls = new NotifiableValue<BallType>(BallType.NotSet);
            OpponentBalls = new NotifiableValue<BallType>(BallType.NotSet);

            BallsLeftPlayer = new NotifiableValue<int>(0);
            BallsLeftOpponent = new NotifiableValue<int>(0);
        }

        /// <summary>
        /// Leaves the ids, PlayerTurnID, SideResigned, IsBetweenGames and TableConfig untouched.
        /// Only the state and ball-group values go back to their constructor values.
        /// </summary>
        public void ResetValuesOnRematch()
        {
            TableState = TableStates.Move;
            PlayerBalls.Value = BallType.NotSet;
            OpponentBalls.Value = BallType.NotSet;
            BallsLeftPlayer.Value = 0;
            BallsLeftOpponent.Value = 0;
        }

        /// <summary>
        /// Sets PlayerSide to 0 and subscribes CountBalls to two events. No handler is removed
        /// anywhere in this class.
        /// </summary>
        public void StartGame()
        {
            PlayerSide = 0;
            PhysicsEngine.OnBallElimination += CountBalls;
            PlayerBalls.ValueChanged += CountBalls;
        }

        /// <summary>
        /// A side's counter is recomputed only once its ball group is set; a side still NotSet
        /// keeps its last count.
        /// </summary>
        private void CountBalls()
        {
            if (PlayerBalls.Value != BallType.NotSet)
                BallsLeftPlayer.Value = CountBallsByType(PlayerBalls.Value);

            if (OpponentBalls.Value != BallType.NotSet)
                BallsLeftOpponent.Value = CountBallsByType(OpponentBalls.Value);
        }

        public bool IsMyTurn()
        {
            return PlayerGamestateModel.PlayerSocialModel.ID == PlayerTurnID ? true : false;
        }

        /// <summary>
        /// Counts balls of the given type that are still on the table. For example, seven balls of
        /// that type with two under the table gives 5.
        /// </summary>
        public int CountBallsByType(BallType BallType)
        {
            int BallsCounter=0;
            foreach (BallModel ball in PhysicsEngine.Balls)
                if (ball.BallType == BallType && !ball.IsUnderTable)
                    BallsCounter++;
            return BallsCounter;

        }
    }

}
