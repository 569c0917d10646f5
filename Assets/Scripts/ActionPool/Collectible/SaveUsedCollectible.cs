/*
 * Writes the shared seen-collectible list to PlayerPrefs when this object is destroyed, skipping
 * the save if no model was injected.
 */
using Assets.Scripts.ActionPool.Collectible.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.Collectible
{
    public class SaveUsedCollectible : StrangeBehaviour
    {
        [Inject]
        public UsedCollectibles UsedCollectibles { get; set; }

        protected override void OnDestroy()
        {
            if (UsedCollectibles != null)
            {
                UsedCollectibles.Save();
            }
            base.OnDestroy();
        }
    }
}
