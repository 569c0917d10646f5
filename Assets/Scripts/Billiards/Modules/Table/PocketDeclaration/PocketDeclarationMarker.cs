/*
 * Shows or hides one pocket's pulsing marker by switching every child SpriteRenderer and starting
 * or stopping the Pulser. isActive makes repeated calls harmless: activating an active mark
 * restarts the pulse, and deactivating an inactive one does nothing.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PocketDeclaration
{
    internal class PocketDeclarationMarker : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField]
		private Pulser marker;

		private PocketID pocketID;
		private bool isActive;

		public void StartAfterPool()
		{
			this.DeactivateMark();
			this.SetVisibilityOn(false);
			// ID and ActiveSelectedMark read this field, so StartAfterPool must run before they
			// are used.
			pocketID = this.GetComponent<PocketID>();
		}

		public void OnReturnToPool()
		{
		}
        
        /// <summary>
        /// Active the mark.
        /// </summary>
        public void ActiveSelectMark()
        {
			if (!isActive)
			{
				isActive = true;
                this.SetVisibilityOn(true);
				marker.Play();
			}
			else
			{
				marker.Reset();
			}

        }

		public void ActiveSelectedMark(int holeID)
		{
			// Only the marker whose pocket ID matches lights up; every other marker is
			// deactivated.
			if (holeID == pocketID.Id)
			{
				ActiveSelectMark ();
			}
			else
			{
				this.DeactivateMark ();
			}
		}

        public void DeactivateMark()
        {
            if (isActive)
            {
				isActive = false;
                marker.Stop();
                this.SetVisibilityOn(false);
            }
		}

		public int ID
		{
			get { return pocketID.Id; }
		}

        private void SetVisibilityOn(bool value)
        {
            SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer renderer in spriteRenderers)
            {
                renderer.enabled = value;
            }
        }
    }
}
