/*
 * On Start, finds the cue view whose id matches cue_ID in the injected config and builds that cue
 * through the injected factory. It then parents the cue under this object at the local origin,
 * with no rotation and a uniform scale of 250.
 */
namespace Assets.Scripts.Billiards.Modules.CueBoughtWindow
{
    using System.Linq;
    using Assets.Scripts.ActionPool.Collectible;
    using Assets.Scripts.Billiards.App.Models;
    using Assets.Scripts.Billiards.Modules.Table.Cue;
    using Common.Helpers;
    using UnityEngine;

    public class CueSpawner : StrangeBehaviour
    {
        [Inject]
        public CueFactory CueFactory { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        public string cue_ID;

        public GameObject Cue
        {
            get;
            private set;
        }

        protected override void Start()
        {
            base.Start();

            // cue_ID must match an entry in ConfigModel.CueView, because the next line reads the
            // match's id with no null check.
            var CueView = ConfigModel.CueView.FirstOrDefault(x => x.id == cue_ID);
            Cue = CueFactory.CreateCue(CueView.id);
            // Assigning parent keeps the cue's world transform, so the local position, rotation
            // and scale are overwritten right after.
            Cue.transform.parent = transform;
            Cue.transform.localPosition = new Vector3(0f, 0f, 0f);
            Cue.transform.localRotation = Quaternion.Euler(Vector3.zero);
            Cue.transform.localScale = new Vector3(250f, 250f, 250f);
        }
    }
}
