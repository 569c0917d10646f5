/*
 * Swaps the visible cue model: SetCue destroys every child under GraphicsContainer, then asks
 * CueFactory for the new cue and parents it there, keeping the cue's local transform.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Helpers.ExtensionMethods;
using Assets.Scripts.Common.MVCS;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class CueChanger : StrangeBehaviour
    {
        [SerializeField]
        private GameObject GraphicsContainer = null;

        [Inject]
        public CueFactory CueFactory { get; set; }

        public void SetCue(string cueId)
        {
            foreach (Transform child in GraphicsContainer.transform)
            {
                // Unity defers Destroy to the end of the frame, so destroying children while
                // iterating them does not disturb the loop.
                Destroy(child.gameObject);
            }

            var newCue = CueFactory.CreateCue(cueId);
            newCue.transform.SetParent(GraphicsContainer.transform, false);
        }
    }
}
