/*
 * Turns game-event notifications into on-table message panels. StartAfterPool subscribes to four
 * signals and, 1.5 seconds later, passes the notification stored in FirstNotificationModel through
 * OnNotification; OnReturnToPool removes the same listeners. OnNotification picks a vocabulary key
 * for the event, builds a panel from a serialized prefab and gives it to OnTableNotificationsView
 * for five seconds. An answer, a timeout or the end of the game hides the current panel. The last
 * move ID, event type and turn player are kept between calls, so a repeated event within one move
 * is ignored.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    public class OnTableNotificationsController : StrangeBehaviour, IPoolableBehaviour {

		[Inject]
		public FirstNotificationModel NotificationModel { get; set;}

		[Inject]
		public PlayerGamestateModel GamestateModel { get; set;}

		[Inject]
		public TableModel TableModel { get; set;}

		[Inject]
		public AnsweredSignal AnsweredSignal { get; set;}

		[Inject]
		public TimeoutSignal TimeoutSignal { get; set;}

        [Inject]
        public IVocabularyService Vocabulary { get; set; }

		[Inject]
		public IInjector Injector { get; set;}

		[Inject]
		public NotificationSignal NotificationSignal { get; set;}

		[Inject]
		public OnGameEndedSignal OnGameEndedSignal { get; set;}

		/// <summary>
		/// These hold the turn player, event type and move ID from the last accepted notification,
		/// and are compared on the next one. lastEventID starts null, so the first notification
		/// always passes the repeat filter.
		/// </summary>
		private int lastEventPlayerID;
		private NotificationTypes? lastEventID;
		private int lastGameMoveID;

		/// <summary>
		/// breakMessageShown lets the break message appear once for this instance, because nothing
		/// here sets it back to false. yourTurnMessageShown marks that the move prompt was shown
		/// during the current own turn.
		/// </summary>
		private bool breakMessageShown = false;
		private bool yourTurnMessageShown = false;

		[SerializeField]
		private GameObject afterPushoutPrefab;
		[SerializeField]
		private GameObject pushoutPrefab;
		[SerializeField]
		private GameObject simpleNotificationPrefab;
		[SerializeField]
		private GameObject twoTextNotificationPrefab;

        [SerializeField]
        private GameObject blackBallColorNotification;

        [SerializeField]
        private GameObject dynamicNotification;

        [SerializeField]
		private OnTableNotificationsView notificationView;

		public void StartAfterPool()
		{
			NotificationSignal.AddListener (OnNotification);
			AnsweredSignal.AddListener (OnAnswered);
			TimeoutSignal.AddListener (OnTimeoutSignal);
			OnGameEndedSignal.AddListener (OnGameEnded);
			// The stored first notification comes from the model, not the signal. It takes the
			// same path as live notifications, including the repeat filter.
			DOVirtual.DelayedCall (1.5f, ()=> {
				OnNotification(NotificationModel.Notification,NotificationModel.Side,NotificationModel.WhiteInHand);
			});
		}

		public void OnReturnToPool()
		{
			NotificationSignal.RemoveListener (OnNotification);
			AnsweredSignal.RemoveListener (OnAnswered);
			TimeoutSignal.RemoveListener (OnTimeoutSignal);
			OnGameEndedSignal.RemoveListener (OnGameEnded);
		}

		private void OnGameEnded(string obj)
		{
			notificationView.Hide ();
		}

		private void OnTimeoutSignal()
		{
			notificationView.Hide ();
		}

		private void OnAnswered(GameLogicAnswers arg1, int arg2)
		{
			notificationView.Hide ();
		}

		private void OnNotification(NotificationTypes notification, int side, bool whiteInHand)
		{
			// Leaving the own turn clears the flag, so the next own turn can show the move prompt
			// again.
			if (!TableModel.IsMyTurn ()) 
			{
				yourTurnMessageShown = false;
			}

			// A notification is handled only if the move ID changed or the event type differs from
			// the last one. Example: two B_EVENT_NONE events in move 7 give at most one panel,
			// while B_CALL_POCKET followed by B_EVENT_NONE in move 7 both pass.
			if (TableModel.GameMoveId != lastGameMoveID || 
                !lastEventID.HasValue || 
                lastEventID.Value != notification) 
            {
				GameObject notificationContent = null;
				string IDS = GetNotificationIDS (notification,side);
				switch (notification) 
                {
				    case NotificationTypes.B_EVENT_START:
					    // The first B_EVENT_START shows the event's own message. A later one shows
					    // the GAMEPLAY_MOVE prompt only if the turn player changed since the last
					    // accepted notification; otherwise it shows nothing.
					    if (!breakMessageShown) 
                        {
						    notificationContent = createSimpleNotification (IDS);
						    breakMessageShown = true;
					    } 
                        else if (lastEventPlayerID != (int)TableModel.PlayerTurnID) 
                        {
						    notificationContent = createSimpleNotification (GetNotificationIDS("GAMEPLAY_MOVE", side));
						    yourTurnMessageShown = true;
					    }
					    break;
				    case NotificationTypes.B_EVENT_NONE:
					    // The move prompt appears in two cases. One is after a B_CALL_POCKET event
					    // on this player's turn, if the prompt has not been shown yet this turn.
					    // The other is whenever the turn player changed.
					    if ((lastEventID == NotificationTypes.B_CALL_POCKET 
                            && lastEventID != null 
                            && TableModel.IsMyTurn()
                            && yourTurnMessageShown == false) 
                                || lastEventPlayerID != (int)TableModel.PlayerTurnID) 
                        {
						    notificationContent = createSimpleNotification (GetNotificationIDS("GAMEPLAY_MOVE", side));
						    yourTurnMessageShown = true;
					    }
					    break;
				    case NotificationTypes.B8_EVENT_TABLE_CLOSE:
					    // The key depends on the player's ball group. If the group is neither
					    // SOLIDS nor STRIPES, no panel is made.
					    if (TableModel.PlayerBalls == PoolPhysics.Balls.BallType.SOLIDS) 
                        {
						    notificationContent = createSimpleNotification ("IDS_B8_EVENT_TABLE_CLOSE_SOLIDS");
					    }
					    if (TableModel.PlayerBalls == PoolPhysics.Balls.BallType.STRIPES) {
						    notificationContent = createSimpleNotification ("IDS_B8_EVENT_TABLE_CLOSE_STRIPES");
					    }
					    break;
				    case NotificationTypes.B8UK_EVENT_TABLE_CLOSE:
					    // SOLIDS maps to the RED key and STRIPES to the YELLOW key.
					    if (TableModel.PlayerBalls == PoolPhysics.Balls.BallType.SOLIDS) 
                        {
						    notificationContent = createSimpleNotification ("IDS_B8UK_EVENT_TABLE_CLOSE_RED");
                        }
					    if (TableModel.PlayerBalls == PoolPhysics.Balls.BallType.STRIPES) 
                        {
						    notificationContent = createSimpleNotification ("IDS_B8UK_EVENT_TABLE_CLOSE_YELLOW");
					    }
					    break;
				    default:
					    // With the cue ball in hand, a second line uses the sided
					    // B8_EVENT_WHITE_IN_HAND key.
					    if (whiteInHand) 
                        {
						    string secondField = GetNotificationIDS (NotificationTypes.B8_EVENT_WHITE_IN_HAND, side);
						    notificationContent = createTwoTextFieldNotification (IDS, secondField);

					    } 
                        else 
                        {
						    notificationContent = createSimpleNotification (IDS);
					    }
					break;
				}
				// Null content means the event shows nothing. The tracking fields below are still
				// updated, so the repeat filter covers this event too.
				if (notificationContent != null) 
                {
					notificationView.Show (notificationContent,5f);
				}
				lastGameMoveID = TableModel.GameMoveId;
				lastEventID = notification;
				lastEventPlayerID = (int)TableModel.PlayerTurnID;
			}
		}
		private GameObject createPushoutNotification()
		{
			GameObject notificationContent = GameObjectHelper.InstantiateWithSubPrefabs (pushoutPrefab, Injector);
			return notificationContent;
		}
		private GameObject createAfterPushoutNotification()
		{
			GameObject notificationContent = GameObjectHelper.InstantiateWithSubPrefabs (afterPushoutPrefab, Injector);
			return notificationContent;
		}
		/// <summary>
		/// The key goes to the first VocabularyTextSetter found in the instantiated prefab's
		/// children.
		/// </summary>
		private GameObject createSimpleNotification(string text)
		{
			GameObject notificationContent = GameObjectHelper.InstantiateWithSubPrefabs (simpleNotificationPrefab, Injector);
			notificationContent.GetComponentInChildren<App.Components.VocabularyTextSetter> ().IDS = text;
			return notificationContent;
		}
		/// <summary>
		/// Both arguments are vocabulary keys, not display text. The prefab root must carry a
		/// TwoFieldTextView.
		/// </summary>
		private GameObject createTwoTextFieldNotification(string mainText, string subText)
		{
			GameObject notificationContent = GameObjectHelper.InstantiateWithSubPrefabs (twoTextNotificationPrefab, Injector);
			notificationContent.GetComponent<TwoFieldTextView> ().SetTexts (mainText, subText);
			return notificationContent;
		}

        private GameObject createBlackBallPickColorNotification() {
		    GameObject notificationContent = GameObjectHelper.InstantiateWithSubPrefabs (blackBallColorNotification, Injector);
		    return notificationContent;
        }

        private GameObject createDecisionNotification(string mainText, string subText) {
            GameObject notificationContent = GameObjectHelper.InstantiateWithSubPrefabs(dynamicNotification, Injector);
            notificationContent.GetComponent<TwoFieldTextView>().SetTexts(mainText, subText);
            var ingameNotifyController = notificationContent.GetComponent<InGameNotificationController>();
            ingameNotifyController.ContinueButton.enabled = true;
            ingameNotifyController.NominateButton.enabled = true;
            ingameNotifyController.PassButton.enabled = true;
            ingameNotifyController.RepeatButton.enabled = true;
            return notificationContent;
        }

        private GameObject createLongNominateNotification(string mainText, string subText) {
            GameObject notificationContent = GameObjectHelper.InstantiateWithSubPrefabs(dynamicNotification, Injector);
            notificationContent.GetComponent<TwoFieldTextView>().SetTexts(mainText, subText);
		    InGameNotificationController ingameNotifyController = notificationContent.GetComponent<InGameNotificationController>();
            ingameNotifyController.ContinueButton.enabled = true;
            ingameNotifyController.NominateButton.enabled = true;
            ingameNotifyController.PassButton.enabled = true;
            ingameNotifyController.RepeatButton.enabled = true;
            return notificationContent;
        }

		/// <summary>
		/// Tries the sided key first and falls back to the plain IDS_ key when the vocabulary lacks
		/// it. Example: GAMEPLAY_MOVE with side -1 on this player's turn tries
		/// IDS_GAMEPLAY_MOVE_YS, then IDS_GAMEPLAY_MOVE.
		/// </summary>
		private string GetNotificationIDS(string notification, int side)
		{
			string notificationIDS = GetSidedNotificationIDS(notification,side);
			if (Vocabulary.HasIDS(notificationIDS))
			{
				return notificationIDS;
			}

			return "IDS_" + notification;
		}

		private string GetNotificationIDS(NotificationTypes notification, int side)
		{
            return GetNotificationIDS(notification.MessageIDS(), side);
        }

        private string GetSidedNotificationIDS(string notification, int side)
		{
			// With side -1, the suffix is _YS when the turn player is this player and _OS
			// otherwise. Any other side gives _YS when it differs from TableModel.PlayerSide and
			// _OS when it matches.
			if (side == -1)
			{
				return (int)TableModel.PlayerTurnID == GamestateModel.PlayerSocialModel.ID ? "IDS_" + notification + "_YS": "IDS_" + notification + "_OS";
			}
			return TableModel.PlayerSide != side ? "IDS_" + notification + "_YS": "IDS_" + notification + "_OS";
		}
	}
}
