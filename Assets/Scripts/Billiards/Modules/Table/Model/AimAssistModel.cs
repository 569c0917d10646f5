/*
 * Holds the player's aim-assist toggle, which starts true. Every set raises AimAssistChanged, even
 * when the value is unchanged. Reading returns false whenever a loaded table config hides the
 * ruler, whatever was stored; with no config yet, it returns the stored value.
 */
using Assets.Scripts.Common.Helpers;
using System;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class AimAssistModel
	{
		[Inject]
		public TableModel TableModel { get; set; }

		public event Action AimAssistChanged;

		private bool aimAssistIsOn;

		public bool AimAssistIsOn
		{
			get
			{
				if (TableModel.TableConfig.Value != null && !TableModel.TableConfig.Value.ShowRuler)
					return false;

				return aimAssistIsOn;
			}
			set
			{
				aimAssistIsOn = value;

				if(AimAssistChanged != null)
					AimAssistChanged();
			}
		}

		public AimAssistModel() 
		{
			aimAssistIsOn = true;
		}
	}
}
