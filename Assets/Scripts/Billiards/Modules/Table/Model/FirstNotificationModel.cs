/*
 * Records the first notification dispatched after injection. Initialize registers a one-shot
 * listener, so only that dispatch's type, side and white-in-hand flag are stored, and later
 * notifications leave them unchanged. Before any dispatch, the properties hold their defaults.
 */
using Assets.Scripts.Billiards.Modules.Table.Notifications;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class FirstNotificationModel
	{
		[Inject]
		public NotificationSignal NotificationSignal { get; set; }

		public FirstNotificationModel()
		{
		}

		[PostConstruct]
		public void Initialize()
		{
			NotificationSignal.AddOnce(onFirstNotification);
		}

		private void onFirstNotification(NotificationTypes arg1, int arg2, bool arg3)
		{
			Notification = arg1;
			Side = arg2;
			WhiteInHand = arg3;
		}

		public NotificationTypes Notification { get; set; }
		public int Side { get; set; }
		public bool WhiteInHand { get; set; }
	}
}
