/*
 * Queues notifications and releases them one at a time, only while the app state machine is in the
 * main lobby and no window is open. Enqueueing, each state change and the all-windows-closed
 * signal all call TryShowingNotification. When the conditions hold, it starts a delayed call. When
 * that delay ends, the conditions are checked again before the oldest notification is dequeued and
 * dispatched as an opponent invite. The pending tween acts as a lock, so only one delayed call is
 * outstanding at a time.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using DG.Tweening;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.Modules.Notifications
{
	public class LobbyNotificationManagerModel
	{
		[Inject]
		public WindowManagerModel WindowManagerModel { get; set; }
		
		[Inject]
		public AppStateModel AppStateModel { get; set; }
		
		[Inject]
		public AllWindowClosedSignal WindowDeactivatedSignal { get; set; }
		
		public int Count { get { return notifications.Count; } }

		private Queue<INotification> notifications = new Queue<INotification>();
		/// <summary>
		/// Seconds between meeting the show conditions and dispatching.
		/// </summary>
		private float notificationShowDelay = 5f;
		/// <summary>
		/// Non-null while a delayed show is pending; CanShowNotification refuses to schedule
		/// another until it clears.
		/// </summary>
		private Tween showNotificationTween;

		[Inject]
		public NewNotificationSignal<InviteFromOponentNotification> NewNotification { get; set;} 

		[PostConstruct]
		public void Init ()
		{
			AppStateModel.FSM.StateChanged += HandleStateChanged;
			WindowDeactivatedSignal.AddListener (TryShowingNotification);
		}

		~LobbyNotificationManagerModel()
		{
			AppStateModel.FSM.StateChanged -= HandleStateChanged;
			WindowDeactivatedSignal.RemoveListener (TryShowingNotification);
			if (showNotificationTween != null)
			{
				showNotificationTween.Kill ();
			}
		}

		public void EnqueueNotification(INotification newNotification)
		{
			notifications.Enqueue (newNotification);
			TryShowingNotification ();
		}

		private void HandleStateChanged (object sender, Common.Helpers.FSMStateChangedArgs<AppStates, AppTransitions> e)
		{
			TryShowingNotification ();
		}

		private void TryShowingNotification ()
		{
			if(ShouldShowNotification())
			{
				showNotificationTween = DOVirtual.DelayedCall (notificationShowDelay, DequeueAndShowNotification);
			}
		}

		private bool IsInProperState()
		{
			AppStates state = AppStateModel.FSM.CurrentState;
			switch (state)
			{
				case AppStates.MAIN_LOBBY:
					break;

				default:
					return false;
			}
			
			return true;
		}
		
		private bool CanShowNotification()
		{
			return showNotificationTween == null && Count > 0;
		}
		
		private bool ShouldShowNotification()
		{
			return IsInProperState () && CanShowNotification () && WindowManagerModel.Count == 0;
		}
		
		private void DequeueAndShowNotification()
		{
			// Cleared first so that a failed check below leaves scheduling open for the next
			// trigger.
			showNotificationTween = null;
			if (!ShouldShowNotification ())
			{
				return;
			}
			
			var nextNotification = notifications.Dequeue ();
			// The cast requires every queued item to be an InviteFromOponentNotification; any
			// other type throws InvalidCastException.
			NewNotification.Dispatch ((InviteFromOponentNotification)nextNotification);
		}
	}
}
