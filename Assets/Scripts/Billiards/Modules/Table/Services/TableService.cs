namespace Assets.Scripts.Billiards.Modules.Table.Services
{
    using Assets.Scripts.ActionPool.PowerUp;
    using Assets.Scripts.Billiards.App.Services;
    using Assets.Scripts.Billiards.Modules.Table.Model;
    using Assets.Scripts.Billiards.Modules.Table.PowerUp;
    using Assets.Scripts.Billiards.Modules.Table.Signals;
    using Assets.Scripts.Billiards.Modules.Table.SignalsData;
    using DG.Tweening;
    using Gamedesire.SGS.Events;
    using PoolPhysics.Balls;
    using UnityEngine;

    public class TableService : SgsService
    {
        private bool IsPhysicsInitialized = false;

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public GameplayCueModel CueModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public EndTurnSignal EndPreviousTurn { get; set; }

        [Inject]
        public StartTurnSignal PlayerTurn { get; set; }

        [Inject]
        public AfterShootSignal AfterShootSignal { get; set; }

        [Inject]
        public BallsPositionImportedSignal BallsPositionImported { get; set; }

        [Inject]
        public DragModel DragModel { get; set; }

        [Inject]
        public PositionBallSignal PositionBall { get; set; }

        [Inject]
        public UpdateBoardSignal UpdateBoardSignal { get; set; }

        [Inject]
        public LogicStatusSignal LogicStatusSignal { get; set; }

        [Inject]
        public BallsPositionSignal BallsPositionSignal { get; set; }

        [Inject]
        public PlayerProfileUpdatedSignal PlayerProfileUpdatedSignal { get; set; }

        [Inject]
        public RematchResponseSignal RematchResponseSignal { get; set; }

        [Inject]
        public ParseGameResultsSignal ParseGameResultsSignal { get; set; }

        [Inject]
        public PowerUpUsedSignal PowerUpUsedSignal { get; set; }
        [Inject]
        public PlayerConcedeSignal PlayerConcede { get; set; }
        [Inject]
        public Assets.Scripts.Billiards.App.Signals.DisplayChatMessage DisplayChatMessage { get; set; }

        public void SendCueAlpha()
        {
            JSON json = new JSON();

            json.AddField("game_id", TableModel.GameId);
            json.AddField("game_move_id", TableModel.GameMoveId);

            json.AddField("alpha", -CueModel.Alpha);
            json.AddField("force", CueModel.Force);
            json.AddField("spin_force", CueModel.Force);
            json.AddField("ang", CueModel.Angle);

            json.AddField("ball_hit_x", -CueModel.DesiredX);
            json.AddField("ball_hit_y", -CueModel.DesiredY);

            SendMessage("table_cue_move", json);
        }

        public void SendPlayerProfileUpdated()
        {
            base.SendMessage("player_profile_updated", null);
        }

        public void SendChatMessage(int sender_id, string message_id)
        {
            JSON json = new JSON();
            json.AddField("sender_id", sender_id);
            json.AddField("message_id", message_id);

            SendMessage("chat_message", json);
        }

        public void SendBallPosition(string rawPosition)
        {
            rawPosition = PhysicsEngine.AddExternalParams(rawPosition, TableModel.GameId, TableModel.GameMoveId, false);
            SendMessage("ball_position", rawPosition);
        }

        public void SendShoot(string strikeParams)
        {
            strikeParams = PhysicsEngine.AddExternalParams(strikeParams, TableModel.GameId, TableModel.GameMoveId,
                                                      true);
            SendMessage("table_cue_hit", strikeParams);
        }

        public void SendBallLogic(string descriptionJson)
        {
            descriptionJson = PhysicsEngine.AddExternalParams(descriptionJson, TableModel.GameId, TableModel.GameMoveId, false);
            SendMessage("ball_logic", descriptionJson);
        }

        public void SendTimeout()
        {
            base.SendMessage("timeout", null);
        }

        public void SendSelectHole(int pocketID)
        {
            JSON json = new JSON();

            json.AddField("game_id", TableModel.GameId);
            json.AddField("game_move_id", TableModel.GameMoveId);
            json.AddField("group", 0);
            json.AddField("answer", pocketID);
            SendMessage("answer", json);
        }

        public void SendAnswer(int group, int answer)
        {
            JSON json = new JSON();

            json.AddField("game_id", TableModel.GameId);
            json.AddField("game_move_id", TableModel.GameMoveId);
            json.AddField("group", group);
            json.AddField("answer", answer);
            SendMessage("answer", json);
        }

        public void SendPlayerConcede(int immediately)
        {
            JSON json = new JSON();
            json.AddField("immediately", immediately);
            SendMessage("surrender", json);
        }

        public void SendUsePowerUp(PowerUpType powerUpId)
        {
            JSON json = new JSON();
            json.AddField("power_up_id", (int)powerUpId);
            SendMessage("table_use_power_up", json);
        }

        protected override void HandleOnLogicMessageRecived(object sender, LogicMsgArgs e)
        {
            string messagId = e.MessageId;
            string messageParams = e.Data;
            JSON data = new JSON(messageParams);
            Debug.Log("Table: "+messagId + " : " + messageParams);
            switch (messagId)
            {
                case "ball_positions":
                    OnBallPostions(messageParams);
                    break;
                case "ball_position":
                    OnBallPosition(messageParams);
                    break;
                case "cue_position":
                    OnCuePostion(messageParams);
                    break;
                case "PowerUpUsed":
                    OnPowerUpUsed(data);
                    break;
                case "status":
                    OnStatus(data);
                    break;
                case "logic_status":
                    OnLogicStatus(data);
                    break;
                case "ball_logic":
                    OnBallLogic(data);
                    break;
                case "game_start":
                    OnGameStart(data);
                    break;
                case "player_profile_updated":
                    OnPlayerProfileUpdated(data);
                    break;
                case "chat_message":
                    OnChatMessage(data);
                    break;
                case "table_to_player_after_reconnect_data":
                    OnTableAfterReconnectMessage(data);
                    break;
                case "rematch":
                    OnRematch(data);
                    break;
                case "results":
                    OnResults(data);
                    break;
                default:
                    Debug.LogWarning("Table service not hanlded message: " + data.Print());
                    break;
            }
        }

        private void OnChatMessage(JSON data)
        {
            int sender = (int) data["sender_id"].n;
            string message = data["message_id"].str;

            DisplayChatMessage.Dispatch(sender, message);
        }

        private void OnBallPosition(string messageParams)
        {
            JSON data = new JSON(messageParams);
            if (data.HasField("Ball"))
            {
                JSON ballData = data["Ball"];
                this.DragModel.IsBallBeingDragged.Value = true;
                int ballId = (int) ballData["Id"].n;
                double x = ballData["Circle"]["Center"]["X"].n;
                double y = ballData["Circle"]["Center"]["Y"].n;
                this.PositionBall.Dispatch(ballId, new Vector2((float) x, (float) y), messageParams);
            }
        }

        private void OnPowerUpUsed(JSON data)
        {
            int playerId = (int)data["playerId"].n;
            int powerUp = (int)data["powerUpId"].n;
            bool broke = data["broke"].b;

            PowerUpUsedVO args = new PowerUpUsedVO
            {
                PlayerId = playerId,
                PowerUpId = (PowerUpType)powerUp,
                UsedBroke = broke,
            };
#if UNITY_EDITOR
            Debug.LogWarning("Power up used : " + data.Print(false));
#endif
            this.PowerUpUsedSignal.Dispatch(args);
        }

        private void OnBallPostions(string messageParams)
        {
            JSON data = new JSON(messageParams);

            BallsPositionSignal.Dispatch(messageParams);

            IsPhysicsInitialized = true;
            TableModel.GameMoveId = (int) data["game_move_id"].n;
            if (data.HasField("Board"))
            {
                PhysicsEngine.SetBallPositions(data["Board"].Print());
                UpdateBoardSignal.Dispatch(data["Board"]);
                DOVirtual.DelayedCall(0.1f, delegate
                                            {
                                                BallsPositionImported.Dispatch();
                                            });
            }
        }

        private void OnCuePostion(string messageParams)
        {
            JSON data = new JSON(messageParams);

            DragModel.IsBallBeingDragged.Value = false;

            int gameMoveId = (int) data["game_move_id"].n;
            if (data.HasField("alpha"))
            {
                CueModel.Alpha = -data.GetField("alpha").n;
            }

            if (data.HasField("spin_force"))
            {
                CueModel.Force.Value = data["spin_force"].n;
            }

            if (data.HasField("hit") && (int) data["hit"].n == 1)
            {
                PhysicsEngine.Strike(messageParams);
                AfterShootSignal.Dispatch();
            }

            if (gameMoveId == TableModel.GameMoveId)
            {
                if (data.HasField("ball_hit_x"))
                {
                    CueModel.DesiredX.Value = -data["ball_hit_x"].n;
                }

                if (data.HasField("ball_hit_y"))
                {
                    CueModel.DesiredY.Value = -data["ball_hit_y"].n;
                }
            }
        }

        private void OnStatus(JSON data)
        {
            int currentPlayer = (int) data["current_player"].n;
            MoveModes moveMode = (MoveModes) data["move_mode"].n;
            long prevStart = TableModel.LastMoveStartTime;
            long prevCurrent = TableModel.ServerCurrentTime;
            if (moveMode == MoveModes.Wait && IsPhysicsInitialized)
            {
                EndPreviousTurn.Dispatch();
            }

            TableModel.LastMoveStartTime = (long) data["last_move_start_time"].n;
            TableModel.ServerCurrentTime = (long) data["server_current_time"].n;

            Debug.Log("Last start: " + prevStart + "\nlast current server: " + prevCurrent + "\n start: " + TableModel.LastMoveStartTime + "\n current: " + TableModel.ServerCurrentTime);

            if (data.HasField("side_resigned"))
            {
                int side = (int)data["side_resigned"].n;
                TableModel.SideResigned.Value = side;
                PlayerConcede.Dispatch(TableModel.PlayerSide == side);
            }

            if (moveMode == MoveModes.Wait)
            {
#if UNITY_EDITOR
                Debug.LogWarning("Turn start"+currentPlayer+", move mode:"+data.GetField("move_mode")+", game move id: "+data.GetField("turn_nr"));
#endif
                TableModel.PlayerTurnID.Value = currentPlayer;
                if (IsPhysicsInitialized)
                {
                    PlayerTurn.Dispatch(currentPlayer);
                }
            }
            else if (moveMode == default(MoveModes))
            {
#if UNITY_EDITOR
                Debug.LogWarning("Turn continue");
#endif
                TableModel.PlayerTurnID.Value = currentPlayer;

                if (IsPhysicsInitialized)
                {
                    PlayerTurn.Dispatch(currentPlayer);
                }
            }
            else
            {
#if UNITY_EDITOR
                Debug.Log("Strange state"+moveMode);
#endif
            }
        }

        private void OnLogicStatus(JSON data)
        {
            LogicStatusSignalData signal = new LogicStatusSignalData();
            if (data.HasField("game_id"))
            {
                signal.GameId = (int) data["game_id"].n;
            }
            if (data.HasField("game_move_id"))
            {
                signal.GameMoveId = (int) data["game_move_id"].n;
            }
            if (data.HasField("round_id"))
            {
                signal.RoundId = (int) data["round_id"].n;
            }
            if (data.HasField("player_balls_0"))
            {
                BallType balls0 = (BallType) (int) data["player_balls_0"].n;
                signal.PlayerBalls0 = balls0 != BallType.None ? balls0 : BallType.Undefined;
            }
            if (data.HasField("player_balls_1"))
            {
                BallType balls1 = (BallType) (int) data["player_balls_1"].n;
                signal.PlayerBalls1 = balls1 != BallType.None ? balls1 : BallType.Undefined;
            }
            if (data.HasField("select_hole"))
            {
                signal.SelectHole = (int) data["select_hole"].n;
            }
            if (data.HasField("selected_hole_id"))
            {
                signal.SelectedHoleId = (int) data["selected_hole_id"].n;
            }
            if (data.HasField("white_in_hand"))
            {
                signal.IsWhiteInHand = ((int) data["white_in_hand"].n) > 0;
            }
            if (data.HasField("event"))
            {
                signal.EventID = (int) data["event"].n;
            }
            if (data.HasField("event_side"))
            {
                signal.EventSide = (int) data["event_side"].n;
            }
            if (data.HasField("question"))
            {
                signal.Question = (int)data["question"].n > 0;
            }
            LogicStatusSignal.Dispatch(signal);
        }

        private void OnBallLogic(JSON data)
        {
            TableModel.GameMoveId = (int) data["game_move_id"].n;
        }

        private void OnGameStart(JSON data)
        {
            TableModel.PlayerSide = (int)data["player_side"].n;
        }

        private void OnPlayerProfileUpdated(JSON data)
        {
            PlayerProfileUpdatedSignal.Dispatch();
        }

        private void OnRematch(JSON data)
        {
            string status = data["status"].str;
            RematchResponseSignal.Dispatch(status);
        }

        private void OnResults(JSON data)
        {
            ParseGameResultsSignal.Dispatch(data);
        }

        private void OnTableAfterReconnectMessage(JSON data)
        {
#if UNITY_EDITOR
            Debug.LogWarning("RESULTS: " + data.Print(false));
#endif
            TableModel.PlayerSide = (int)data["player_side"].n;
        }
        public override SgsService.SgsIdentities Identity
        {
            get
            {
                return SgsService.SgsIdentities.TableService;
            }
        }
    }
}
