/*
 * Hides the power-shot ball sprites whenever the ghost ball is hidden or the ruler is disabled. It
 * shows them when both are visible and the power shot is active. Renderers are cached in
 * StartAfterPool, which must run before Update.
 */
using Assets.Scripts.Billiards.Modules.Table.Beta;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Managers;
using UnityEngine;
using UnityEngine.Assertions;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
	internal class PowerShotBallController : StrangeBehaviour, IPoolableBehaviour
	{
		private SpriteRenderer[] renderers;
	    public void StartAfterPool() 
            {
		this.renderers = GetComponentsInChildren<SpriteRenderer>();
	    }

	    public void OnReturnToPool() 
            {
	    }

		[Inject]
		public GhostBallView GhostBallView { get; set; }

		[Inject]
		public TablePowerUpsModel PowerUpModel { get; set; }

		[Inject]
		public RullerModel RullerModel { get; set; }

		public void Update()
		{
            if (GhostBallView.IsHidden || !RullerModel.IsEnabled)
            {
                SetVisibilityOn(false);
            }
            else if (PowerUpModel.PowerShotActive)
            {
                SetVisibilityOn(true);
            }
		}

		private void SetVisibilityOn(bool value)
		{
			foreach (var renderer in this.renderers)
		    {
				renderer.enabled = value;
			}
		}
	}
}
