/*
 * Each frame, shows this object's child sprites only while the ruler model is enabled and the
 * laser-sight power-up state matches needsPowerUp. Otherwise all the child sprites are turned off.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PowerUp;
using Assets.Scripts.Common.DependencyInjection;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
	public class RullerController : StrangeBehaviour
	{
		[SerializeField]
		private bool needsPowerUp;
		[Inject]
		public TablePowerUpsModel PowersModel { get; set; }

		[Inject]
		public RullerModel RullerModel { get; set; }

		public void Update()
		{
			// This is an equality test, not a plain flag check. With needsPowerUp false, the
			// sprites show only while LaserSightActive is false.
			if(RullerModel.IsEnabled && needsPowerUp == PowersModel.LaserSightActive)
				setVisibilityOn(true);
			else
				setVisibilityOn(false);
		}

		private void setVisibilityOn(bool value)
		{
			var renderers = GetComponentsInChildren<SpriteRenderer>();
			foreach(var spriteRenderer in renderers)
				spriteRenderer.enabled = value;
		}
	}
}
