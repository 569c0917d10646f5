/*
 * Keeps the strength meter and precise-aiming controls visible exactly while table input is
 * enabled. Start applies the current state and subscribes to the enable and disable events;
 * OnDestroy unsubscribes. On every change, the spin-aim control is set visible, whether input is
 * on or off.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Common.Helpers;

namespace Scripts.Billiards.Modules.Table.StrengthMetter
{
	public class InputEnableController : StrangeBehaviour
	{
		[Inject]
		public InputEnabledModel InputEnabledModel { get; set; }

		[Inject]
		public StrengthMetterModel StrengthMetterModel { get; set; }

		[Inject]
		public PreciseAimingModel PreciseAimingModel { get; set; }

		[Inject]
		public TablePowerUpsModel PowerUpModel { get; set; }

		[Inject]
		public SpinAimModel SpinAimModel { get; set; }

		protected override void Start()
		{
			base.Start();

			InputEnabledModel.InputEnabled += OnInputEnabled;
			InputEnabledModel.InputDisabled += OnInputDisabled;

			// Applies the current state once, because the events fire only on later changes.
			PerformEnabling(InputEnabledModel.IsEnabled);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			// Without this, the model's events keep a reference to the destroyed component and
			// keep calling it.
			InputEnabledModel.InputEnabled -= OnInputEnabled;
			InputEnabledModel.InputDisabled -= OnInputDisabled;
		}

		private void OnInputDisabled(InputEnabledModel obj)
		{
			PerformEnabling(false);
		}

		private void OnInputEnabled(InputEnabledModel obj)
		{
			PerformEnabling(true);
		}

		private void PerformEnabling(bool enabled)
		{
			StrengthMetterModel.IsVisible.Value = enabled;
			PreciseAimingModel.IsVisible.Value = enabled;
			SpinAimModel.IsVisible.Value = true;
		}
	}
}
