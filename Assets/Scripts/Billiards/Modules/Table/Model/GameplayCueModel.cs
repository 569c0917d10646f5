/*
 * Holds the cue's aim and strike parameters. Angle is clamped to 0..π/4 and Alpha is wrapped into
 * -π..π, and each setter raises its event on every assignment. Changing DesiredX, DesiredY or
 * MinHitY recomputes HitX and HitY, so the hit point follows the desired point with y held at or
 * above MinHitY.
 */
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Common.Helpers;
using System;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class GameplayCueModel
	{
		private const double MAX_ANGLE = Math.PI / 4;

		public event Action AngleChanged;
		private double angle;
		public double Angle
		{
			get { return angle; }
			set
			{
				// Setting 1.0 stores π/4 (about 0.785), and -0.2 stores 0.
				if(value < 0) // minimum 0
					angle = 0;
				else if(value > MAX_ANGLE) // maksimum
					angle = MAX_ANGLE;
				else
					angle = value;

				if(AngleChanged != null)
					AngleChanged();
			}
		}

		public event Action AlphaChanged;
		private double alpha;
		public double Alpha
		{
			get { return alpha; }
			set
			{
				alpha = value;
				// Wraps by whole turns: 4.0 becomes 4.0 - 2π, about -2.283. Exactly π and -π are
				// kept as they are.
				while(alpha > Math.PI)
					alpha -= 2.0 * Math.PI;
				while(alpha < -Math.PI)
					alpha += 2.0 * Math.PI;

				if(AlphaChanged != null)
					AlphaChanged();
			}
		}

		[Inject]
		public TablePowerUpsModel PowerUpModel { get; set; }

		public NotifiableValue<double> Force { get; set; }
		private const float MAX_SPIN_NORMAL = 0.5f;
		private const float MAX_SPIN_EXTRA = 0.8f;
		public NotifiableValue<double> DesiredX { get; set; }
		public NotifiableValue<double> DesiredY { get; set; }

		public NotifiableValue<double> HitX { get; set; }
		public NotifiableValue<double> HitY { get; set; }
		public NotifiableValue<double> MinHitY { get; set; }
		public NotifiableValue<double> RestrictDesiredDistance { get; set; }
		public GameplayCueModel()
		{
			Alpha = 0;
			Angle = 0;
			HitX = new NotifiableValue<double>(0);
			HitY = new NotifiableValue<double>(0);
			DesiredX = new NotifiableValue<double>(0);
			DesiredY = new NotifiableValue<double>(0);
			MinHitY = new NotifiableValue<double>(0);
			// Subscribed only after all the values exist, because the handler writes HitX and
			// HitY.
			DesiredX.ValueChanged += onDesiredChanged;
			DesiredY.ValueChanged += onDesiredChanged;
			MinHitY.ValueChanged += onDesiredChanged;

			Force = new NotifiableValue<double>(0);
		}

		private void onDesiredChanged()
		{
			HitX.Value = DesiredX.Value;
			// MinHitY is passed as the notifiable value itself and converted to double. For
			// example, desired y -0.3 with MinHitY 0 gives HitY 0.
			HitY.Value = Math.Max(DesiredY.Value, MinHitY);
		}
		public float GetRestrictDesiredDistance => MAX_SPIN_EXTRA;

		private const float RULER_LENGHT_NORMAL = 1.0f;

		public float RulerLenght => RULER_LENGHT_NORMAL;

		private const float MAX_FORCE_NORMAL = 0.3f;
		private const float MAX_FORCE_EXTRA = 0.45f;


	}
}
