/*
 * Builds the app-level state machine, which starts in LOGIN and has a fixed table of allowed
 * transitions for each source state. It logs every state change and forwards it through an
 * injected signal. It also derives a few flags from the current state. The constructor subscribes
 * the handler before any transition table exists, and the signal must be injected before the first
 * transition is fired through the exposed FSM. Each flag re-reads the current state on every
 * access, so none of them can go stale.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    /// <summary>
    /// Owns the app-level state machine; only the transitions registered here are allowed from each
    /// state.
    /// </summary>
    public class AppStateModel
    {
        /// <summary>
        /// Created once in the constructor and never reassigned. Callers drive transitions on this
        /// same instance through the FSM property.
        /// </summary>
        private FSM<AppStates, AppTransitions> fsm;

        /// <summary>
        /// Each AddTransitions call registers the exits for one source state. A trigger means
        /// something only relative to the state it was registered under; for example,
        /// PROCEED_TO_MATCHING leads to MATCHING_PLAYERS from MAIN_LOBBY, TUTORIAL,
        /// CONNECTING_TO_TABLE and GAME_RESULTS.
        /// </summary>
        public AppStateModel()
        {
            // The app always starts in LOGIN.
            fsm = new FSM<AppStates, AppTransitions>(AppStates.LOGIN);
            // Every state change is logged and rebroadcast as ChangeStateSignal.
            fsm.StateChanged += OnStateChanged;

            // LOGOUT is registered from every state except MATCHING_FRIENDS, so a logout there
            // needs GO_TO_LOBBY first.
            fsm.AddTransitions(AppStates.LOGIN, new FSM<AppStates, AppTransitions>.TransitionDefinition[]
            {
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.START_TUTORIAL, AppStates.TUTORIAL),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            // The lobby is the hub, with seven exits. Friend matching and ordinary player matching
            // are separate triggers that lead to separate states.
            fsm.AddTransitions(AppStates.MAIN_LOBBY, new FSM<AppStates, AppTransitions>.TransitionDefinition[]
            {
                fsm.CreateTransition(AppTransitions.START_TUTORIAL, AppStates.TUTORIAL),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING_FRIENDS, AppStates.MATCHING_FRIENDS),
                fsm.CreateTransition(AppTransitions.CONNECT_TO_TABLE, AppStates.CONNECTING_TO_TABLE),
                fsm.CreateTransition(AppTransitions.BEGIN_TRAINING, AppStates.TRAINING),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING, AppStates.MATCHING_PLAYERS),
                fsm.CreateTransition(AppTransitions.SELECT_CUP_MODE, AppStates.CUP_TABLE_SELECT),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            // The tutorial can go straight to player matching without passing back through the
            // lobby.
            fsm.AddTransitions(AppStates.TUTORIAL, new FSM<AppStates, AppTransitions>.TransitionDefinition[]
            {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING, AppStates.MATCHING_PLAYERS)
            });

            fsm.AddTransitions(AppStates.TRAINING, new FSM<AppStates, AppTransitions>.TransitionDefinition[]
            {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.START_TUTORIAL, AppStates.TUTORIAL),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            // Cup selection has no GO_BACK. A cup player reaches the lobby via
            // MATCHING_CUP_PLAYERS, where GO_BACK and GO_TO_LOBBY both lead to MAIN_LOBBY.
            fsm.AddTransitions(AppStates.CUP_TABLE_SELECT, new FSM<AppStates, AppTransitions>.TransitionDefinition[]
            {
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING_CUP, AppStates.MATCHING_CUP_PLAYERS),
                fsm.CreateTransition(AppTransitions.START_TUTORIAL, AppStates.TUTORIAL),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            // GO_BACK and GO_TO_LOBBY share a target here, so either trigger returns to
            // MAIN_LOBBY.
            fsm.AddTransitions(AppStates.MATCHING_CUP_PLAYERS, new FSM<AppStates, AppTransitions>.TransitionDefinition[]
            {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.CONNECT_TO_TABLE, AppStates.CONNECTING_TO_TABLE),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            fsm.AddTransitions(AppStates.MATCHING_PLAYERS, new FSM<AppStates, AppTransitions>.TransitionDefinition[]
            {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.CONNECT_TO_TABLE, AppStates.CONNECTING_TO_TABLE),
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            // A failed or cancelled table connection can fall back to normal matching, cup
            // matching or the lobby.
            fsm.AddTransitions(AppStates.CONNECTING_TO_TABLE, new FSM<AppStates, AppTransitions>.TransitionDefinition[]
            {
                fsm.CreateTransition(AppTransitions.BEGIN_PLAY, AppStates.PLAYING_GAME),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING, AppStates.MATCHING_PLAYERS),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING_CUP, AppStates.MATCHING_CUP_PLAYERS),
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            // END_PLAY is the only route to GAME_RESULTS. The other exits leave the game directly
            // for the lobby or login.
            fsm.AddTransitions(AppStates.PLAYING_GAME, new FSM<AppStates, AppTransitions>.TransitionDefinition[]
            {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN),
                fsm.CreateTransition(AppTransitions.END_PLAY, AppStates.GAME_RESULTS),
            });

            // A full cup round traces CUP_TABLE_SELECT, MATCHING_CUP_PLAYERS, CONNECTING_TO_TABLE,
            // PLAYING_GAME, GAME_RESULTS, and then BACK_TO_CUP returns to MATCHING_CUP_PLAYERS.
            // PLAY_AGAIN re-enters PLAYING_GAME without passing through CONNECTING_TO_TABLE.
            fsm.AddTransitions(AppStates.GAME_RESULTS, new FSM<AppStates, AppTransitions>.TransitionDefinition[]
            {
                fsm.CreateTransition(AppTransitions.GO_BACK, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.PLAY_AGAIN, AppStates.PLAYING_GAME),
                fsm.CreateTransition(AppTransitions.PROCEED_TO_MATCHING, AppStates.MATCHING_PLAYERS),
                fsm.CreateTransition(AppTransitions.BACK_TO_CUP, AppStates.MATCHING_CUP_PLAYERS),
                fsm.CreateTransition(AppTransitions.LOGOUT, AppStates.LOGIN)
            });

            // From MATCHING_FRIENDS only the lobby or a table connection are reachable.
            fsm.AddTransitions(AppStates.MATCHING_FRIENDS, new FSM<AppStates, AppTransitions>.TransitionDefinition[]
            {
                fsm.CreateTransition(AppTransitions.GO_TO_LOBBY, AppStates.MAIN_LOBBY),
                fsm.CreateTransition(AppTransitions.CONNECT_TO_TABLE, AppStates.CONNECTING_TO_TABLE)
            });
        }

        /// <summary>
        /// Injected after construction; a state change before injection would dispatch on a null
        /// signal.
        /// </summary>
        [Inject]
        public ChangeStateSignal ChangeStateSignal { get; set; }

        /// <summary>
        /// A plain value carried alongside the state; no transition in this class sets or clears
        /// it.
        /// </summary>
        public int CurrentStake { get; set; }

        /// <summary>
        /// Exposes the live machine itself, so transitions fired and handlers added through it act
        /// on the state this model reports.
        /// </summary>
        public FSM<AppStates, AppTransitions> FSM { get { return fsm; } }

		/// <summary>
		/// True for any state other than LOGIN.
		/// </summary>
		public bool IsInPostLoginState
        {
			get 
			{ 
				// LOGOUT leads back to LOGIN from every state that registers it, so the flag turns
				// false again after a logout.
				AppStates state = fsm.CurrentState;
				if (state != AppStates.LOGIN) 
				{
					return true;
				}
				return false;
			} 
        }

        /// <summary>
        /// Cup selection and cup matching count as lobby, while ordinary player matching does not.
        /// </summary>
        public bool IsInLobby
        {
            get
            {
                // For example, PROCEED_TO_MATCHING from MAIN_LOBBY moves to MATCHING_PLAYERS, and
                // this flag changes from true to false, while PROCEED_TO_MATCHING_CUP from
                // CUP_TABLE_SELECT keeps it true.
                switch (fsm.CurrentState)
                {
                    case AppStates.MAIN_LOBBY:
                    case AppStates.CUP_TABLE_SELECT:
                    case AppStates.MATCHING_CUP_PLAYERS:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Pending achievements are only checked in the main lobby and cup table selection.
        /// </summary>
        public bool ShouldCheckForAchievementsPending
        {
            get
            {
                // This set is a subset of the IsInLobby set: MATCHING_CUP_PLAYERS counts as lobby
                // but returns false here.
                switch (fsm.CurrentState)
                {
                    case AppStates.MAIN_LOBBY:
                    case AppStates.CUP_TABLE_SELECT:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Unhooks the handler when the model is collected; this runs on the finalizer thread.
        /// </summary>
        ~AppStateModel()
        {
            // The machine's handler list references this model, so while anything still holds the
            // instance returned by FSM, this finalizer cannot run.
            fsm.StateChanged -= OnStateChanged;
        }

        private void OnStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            // A lobby-to-tutorial move logs as "AppState Changed MAIN_LOBBY ---> TUTORIAL :
            // START_TUTORIAL".
            Debug.LogFormat("AppState Changed {0} ---> {1} : {2}", e.PreviousState, e.CurrentState, e.Transition);
            // Logging comes first, so the change is recorded even if dispatch throws. The same
            // args object is passed to every signal listener.
            ChangeStateSignal.Dispatch(e);
        }
    }
}
