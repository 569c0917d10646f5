using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Cup
{
    /// <summary>
    /// The cup connector: connects the cup service to the tournament's location, handles its
    /// messages each frame, and disconnects once the player is back in the main lobby.
    /// </summary>
    public class CupConnectionController : StrangeBehaviour
    {
        private const int CUP_GAME_ID = 2;

        [Inject]
        public CupService CupService { get; set; }

        [Inject]
        public CupModel CupModel { get; set; }

        [Inject]
        public GamestateConnectionModel ConnectionModel { get; set; }

        [Inject]
        public PlayerGamestateModel GamestateModel { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        /// <summary>
        /// Set right after the connector is created, before its Start.
        /// </summary>
        public string LocationID { get; set; }

        protected override void Start()
        {
            base.Start();
            CupModel.PlayersStatus = new CupPlayersStatus();
            CupService.Connect(ConnectionModel.host, ConnectionModel.ports, GamestateModel.PlayerSocialModel.ID, LocationID, ConnectionModel.sid, CUP_GAME_ID);
            AppStateModel.FSM.StateChanged += OnStateChanged;
        }

        private void Update()
        {
            CupService.PollMessages();
        }

        private void OnStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            if (e.CurrentState == AppStates.MAIN_LOBBY)
            {
                Destroy(gameObject);
            }
        }

        protected override void OnDestroy()
        {
            AppStateModel.FSM.StateChanged -= OnStateChanged;
            CupService.Disconnect();
            CupService.PollMessages();
            base.OnDestroy();
        }
    }
}
