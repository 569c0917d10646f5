/*
 * Stretches a child object along x with the cue force. On each Force change, its scale becomes the
 * scale captured in StartAfterPool plus Force / 1.5 on x.
 */
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.Assertions;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
	public class PowerShotCometController : StrangeBehaviour, IPoolableBehaviour
	{
		[SerializeField]
		private GameObject toStretch;
		private Vector3 baseScale;

		public void StartAfterPool () 
        {
			this.baseScale = toStretch.transform.localScale;
			cueModel.Force.ValueChanged += onForceChanged;
		}

		public void OnReturnToPool () 
        {
			cueModel.Force.ValueChanged -= onForceChanged;
        }

		[Inject]
		public GameplayCueModel cueModel {get;set;}

		private void onForceChanged ()
        {
			// Example: a base x scale of 1 and a force of 3 give an x scale of 3, while y and z
			// stay at their base values.
			this.stretchTo ((float)this.cueModel.Force/1.5f);
		}

		private void stretchTo (float value)
        {
			Vector3 newScale = this.baseScale + new Vector3(value, 0, 0);
			toStretch.transform.localScale = newScale;
		}
	}
}
