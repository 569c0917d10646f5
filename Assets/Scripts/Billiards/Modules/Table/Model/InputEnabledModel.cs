/*
 * Tracks whether table input is enabled, raising InputEnabled or InputDisabled only when IsEnabled
 * actually changes. It also holds a cue-near-ball flag and an overlay-open flag. Reading
 * OverlayWindowOpened reports true whenever the window manager has any window open; otherwise it
 * returns the stored flag.
 */
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using System;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class InputEnabledModel
	{
		private bool isEnabled;

		public event Action<InputEnabledModel> InputEnabled;
		public event Action<InputEnabledModel> InputDisabled;

		public NotifiableValue<bool> IsCueNextToBall { get; private set; }
		private NotifiableValue<bool> IsOverlayWindowOpened { get; set; }

		public bool IsEnabled
		{
			get { return isEnabled; }
			set
			{
				// Equal assignments are ignored, so repeated true sets fire InputEnabled once. The
				// value starts false.
				if(isEnabled != value)
				{
					isEnabled = value;
					if(value && InputEnabled != null) {
						InputEnabled.Invoke(this);
					}
					else if(!value && InputDisabled != null) {
						InputDisabled.Invoke(this);
					}
				}
			}
		}

		[Inject]
		public WindowManagerModel WindowManagerModel { get; set; }

		public NotifiableValue<bool> OverlayWindowOpened
		{
			get
			{
				// On this path, a new value holding true is built on every read, separate from the
				// stored flag. Setting it does not change IsOverlayWindowOpened.
				if (WindowManagerModel.Count > 0)
					return new NotifiableValue<bool>(true);

				return IsOverlayWindowOpened;
			}
			set
			{
				IsOverlayWindowOpened = value;
			}
		}

		public InputEnabledModel()
		{
			isEnabled = false;
			IsOverlayWindowOpened = new NotifiableValue<bool>(false);
			IsCueNextToBall = new NotifiableValue<bool>(false);
		}
	}
}
